/*
 * Holds one captured page image from creation to deletion. Initialize names a set of working files
 * under a root directory from a fresh GUID. The view methods load one of those files into
 * main-view and thumbnail bitmaps, adding brightness, colour and clip-mask overlays. Save renders
 * the processed file to an output path with trimming, tilt, shrinking, quarter-turn rotation and
 * optional ImageLib post-processing. The user settings held here are clamped in their setters, and
 * changing brightness, colour or rotation clears IsSaved, which Save sets again from its outcome.
 * Initialize must run before the point setters and the file-based methods, because the constructor
 * leaves the point arrays unallocated and the paths empty.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;

using System.Windows.Media.Imaging;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace SWANApplication
{
    //==================
    // 撮影結果
    //==================
    public class PhotographResult : INotifyPropertyChanged
    {
        #region 定数宣言
        /// <summary>
        /// 削除するファイルにつけるプレフィックス
        /// </summary>
        public const string DELETEMARK_PREFIX = "__DELETE__";

        /// <summary>
        /// ファイル名：オリジナルファイルにつけるプレフィックス
        /// </summary>
        public const string ORGFILE_PREFIX = "ORG";

        /// <summary>
        /// ファイル名：加工後ファイルにつけるプレフィックス
        /// </summary>
        public const string PROCFILE_PREFIX = "PROC";

        /// <summary>
        /// ファイル名：加工後ファイルに副資料同時処理時につけるプレフィックス
        /// </summary>
        public const string PROCSUBFILE_PREFIX = "SUB";

        /// <summary>
        /// ファイル名：トリミング済みファイルにつけるプレフィックス
        /// </summary>
        public const string TRIMFILE_PREFIX = "TRIM";

        /// <summary>
        /// ファイル名：クリッピングマスクファイルにつけるプレフィックス
        /// </summary>
        public const string CLIPFILE_PREFIX = "CLIP";

        /// <summary>
        /// メインビュー横幅(pixel単位)
        /// </summary>
        public const int MAINVIEW_WIDTH = 3264;

        /// <summary>
        /// メインビュー高さ(pixel単位)
        /// </summary>
        public const int MAINVIEW_HEIGHT = 2448;

        /// <summary>
        /// 縮小サイズ最大横幅(dpi200)
        /// </summary>
        public const int SHRINK_WIDTH_MAX = 1280;

        /// <summary>
        /// 縮小サイズ最大高さ(dpi200)
        /// </summary>
        public const int SHRINK_HEIGHT_MAX = 960;

        /// <summary>
        /// サムネイルビュー横幅(pixel単位)
        /// </summary>
        public const int THUMBNAIL_WIDTH = 105;

        /// <summary>
        /// サムネイルビュー縦幅(pixel単位)
        /// </summary>
        public const int THUMBNAIL_HEIGHT = 149;

        /// <summary>
        /// 明るさ/暗さ(コントラスト)最小値
        /// </summary>
        public const int CONTRAST_MIN = -3;

        /// <summary>
        /// 明るさ/暗さ(コントラスト)最大値
        /// </summary>
        public const int CONTRAST_MAX = 3;

        /// <summary>
        /// 回転補正(まっすぐに)角度：最小値
        /// </summary>
        public const double ANGLE_MIN = -360;

        /// <summary>
        /// 回転補正(まっすぐに)角度：最大値
        /// </summary>
        public const double ANGLE_MAX = 360;

        /// <summary>
        /// ズーム倍率：最小値
        /// </summary>
        public const double ZOOM_MIN = 1.0;

        /// <summary>
        /// ズーム倍率：最大値
        /// </summary>
        public const double ZOOM_MAX = 5.0;

        /// <summary>
        /// JPEG変換品質:高品質(jpeg)
        /// </summary>
        public const int JPEG_QUALITY_HIGH = 95;

        /// <summary>
        /// JPEG変換品質:低品質(jpeg)
        /// </summary>
        public const int JPEG_QUALITY_LOW = 80;

        #endregion 定数宣言

        #region 定義型

        //--------------------
        // カラー/モノクロ
        //--------------------
        public enum ColorType
        {
            /// <summary>
            /// Only Mono makes the view methods and Save run createGrayscaleBitmap on the image.
            /// </summary>
            Mono,
            /// <summary>
            /// Default from both the field initializer and the constructor; the pixels stay as
            /// loaded.
            /// </summary>
            Color,
        };

        //--------------------
        // 保存形式
        //--------------------
        public enum FileFormat
        {
            /// <summary>
            /// Default Format after construction; Save writes BMP encoding for it.
            /// </summary>
            Bitmap,       // bmp形式
            /// <summary>
            /// With Jpeg, Save skips the pixel shrink and instead drops quality to JPEG_QUALITY_LOW
            /// when shrink is requested.
            /// </summary>
            Jpeg,         // jpeg形式
            /// <summary>
            /// With Png, Save leaves the mask out of the trimming step and instead merges the
            /// clip-mask file while writing, if that file loads.
            /// </summary>
            Png,          // png形式
            /// <summary>
            /// Save writes the same BMP encoding to the path for Pdf as it does for Bitmap.
            /// </summary>
            Pdf,          // pdf形式
        };

        //--------------------
        // 画像種類
        //--------------------
        public enum ImageType
        {
            /// <summary>
            /// Selects OriginalFilePath in CreateViewBitmap, getImageSize and
            /// adjustBrightnessContrastViewBitmap.
            /// </summary>
            Original,           // オリジナル画像
            /// <summary>
            /// Selects ProcessingFilePath, which is also the file Save reads in every case except
            /// Marker mode with a ToolManager.
            /// </summary>
            Processing,			// 保存時にファイル名に_PROCが付与される
            /// <summary>
            /// Selects ProcessingSubFilePath, the file Save reads in Marker mode when a ToolManager
            /// is set.
            /// </summary>
            ProcessingSub,      // 保存時にファイル名に_SUBが付与される(加工済みで白紙とみなされ、副資料または過去のコモン資料を同時に撮った画像)
            /// <summary>
            /// Selects TrimmedFilePath, not ClipMaskFilePath, despite the value's name.
            /// </summary>
            Clipping,           // 保存時にファイル名に_TRIMが付与される
            /// <summary>
            /// Only adjustBrightnessContrastViewBitmap accepts this value, by cloning
            /// LoadedMemoryBitmap; in the other type switches it reaches Trace.Assert(false).
            /// </summary>
            Memory,             // 撮影結果内に一時保持されているメモリ空間ロード済みのデータ
        };

        #endregion 定義型



        // フィールドですがプロパティとして扱います
        int index_;                   // 撮影結果付き図書・雑誌におけるインデックス番号
        /// <summary>
        /// Written only through BrightnessContrast, which clamps it to CONTRAST_MIN..CONTRAST_MAX.
        /// </summary>
        int brightnessContrast_;      // 明るさ・暗さ調整値 -3 ～ 3
        /// <summary>
        /// Stored as an int, so fractional angles passed to Angle are truncated; Save reduces it
        /// with (angle_ + 360) % 360 to pick a quarter turn.
        /// </summary>
        int angle_;                   // 角度：回転
        /// <summary>
        /// Save uses this as a rotation in degrees about the centre of the processed bitmap, and
        /// only when a ToolManager is set.
        /// </summary>
        Double angleAdj_;             // 角度：傾き補正：[-45,45]、加算補正値

        // 切り抜き補正:ドラックで設定される値
        ImageLib.CvPoint[] lastDetectedSquarePoints_;
        /// <summary>
        /// Initialize allocates each corner array with four points. The setters copy into these
        /// arrays rather than replacing them, so the arrays must exist first.
        /// </summary>
        ImageLib.CvPoint[] currentSquarePoints_;
        /// <summary>
        /// Initialize allocates each book-shape array with 222 elements, and the setters overwrite
        /// them element by element.
        /// </summary>
        ImageLib.CvPoint2D32f[] lastDetectedBookShapePoints_;
        /// <summary>
        /// Stays -1 until a caller assigns a page type; nothing in this class interprets the value.
        /// </summary>
        int lastDetectedBookShapePageType = -1;
        ImageLib.CvPoint2D32f[] currentBookShapePoints_;
        int currentBookShapePageType = -1;

        /// <summary>
        /// Stored and returned by CurrentBookShapeView only; no other member here reads it.
        /// </summary>
        PreviewBothBookShape viewBothBookShape_;

        /// <summary>
        /// レタッチ加工（後加工）が適用されているか.
        /// true：適用されている, false：適用されていない
        /// </summary>
        bool isAppliedPostProcess_;

        // データバインディング用
        BitmapSource thumbnailBitmap_; // サムネイルビューのビットマップソース

        // プロパティ
        // ------------------------------------------------------------------
        // モード
        // ------------------------------------------------------------------
        public Model.PhotoMode Mode { get; set; }

        // ------------------------------------------------------------------
        // カラー/モノクロ
        // ------------------------------------------------------------------
        ColorType colorType_ = ColorType.Color;

        // ------------------------------------------------------------------
        // ズーム倍率
        // ------------------------------------------------------------------
        Double zoom_ = 1.0;
        /// <summary>
        /// Captured once when the object is constructed; CreationTime exposes it read-only and
        /// Initialize does not reset it.
        /// </summary>
        System.DateTime creationTime_ = System.DateTime.Now;

        // ------------------------------------------------------------------
        // コンストラクタ
        // ------------------------------------------------------------------
        public PhotographResult()
        {
            // Every path starts empty and the point arrays stay null, and Initialize fills both. A
            // default-constructed instance is therefore not ready for the file or point members.
            Guid = "";
            Index = -1;
            RootPath = "";
            OriginalFilePath = "";
            ProcessingFilePath = "";
            ProcessingSubFilePath = "";
            ClipMaskFilePath = "";
            TrimmedFilePath = "";
            TempPostProcessFilePath = "";
            MainViewBitmap = null;
            Mode = Model.PhotoMode.OnePage;
            // The Color setter also clears IsSaved, which the IsSaved = false below repeats.
            Color = PhotographResult.ColorType.Color;
            BrightnessContrast = 0;
            // Writes the field directly, so no Angle change notification is raised during
            // construction.
            angle_ = 0;
            // Goes through the Zoom clamp, which leaves 1.0 unchanged.
            Zoom = 1.0;
            Format = FileFormat.Bitmap;
            IsSaved = false;
            IsDetected = false;
            ToolManager = null;
            IsFoundClipMaskByImageLib = false;
        }

        // ------------------------------------------------------------------
        // Disposeメソッド
        // ------------------------------------------------------------------
        public void Dispose()
        {
            // リソース － ディスクファイル・メモリの解放
            DeleteFiles();             // 管理ファイルを削除
            // DeleteFiles touches only disk files; the two releases that follow dispose the
            // in-memory images, and each one skips a bitmap that is already null.
            DeleteViewBitmap();        // ビューのビットマップ解放
            DeleteLoadedMemoryBitmap();  // メモリロードされたビットマップ解放
        }


        /// <summary>
        /// 撮影結果固有ID(GUID)
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// 撮影結果付き図書・雑誌におけるインデックス番号
        /// </summary>
        public int Index
        {
            get { return index_; }
            set
            {
                index_ = value;
                // Index is one of only three properties that raise PropertyChanged; the paths,
                // flags and other settings change without notifying.
                OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// 撮影結果の格納されたディレクトリパス
        /// </summary>
        public string RootPath { get; set; }

        /// <summary>
        /// オリジナルファイルパス
        /// </summary>
        public string OriginalFilePath { get; set; }

        /// <summary>
        /// 加工後ファイルパス
        /// </summary>
        public string ProcessingFilePath { get; set; }

        /// <summary>
        /// 副資料を加工後ファイルを切り取ったものファイルパス
        /// </summary>
        public string ProcessingSubFilePath { get; set; }

        /// <summary>
        /// 切り抜きマスクファイルパス
        /// </summary>
        public string ClipMaskFilePath { get; set; }

        /// <summary>
        /// トリミングファイルパス
        /// </summary>
        public string TrimmedFilePath { get; set; }

        /// <summary>
        /// 後加工向けの一時ファイルパス
        /// </summary>
        public string TempPostProcessFilePath { get; set; }

        /// <summary>
        /// ファイルから読み込まれたビットマップ
        /// </summary>
        public Bitmap LoadedMemoryBitmap { get; set; }

        /// <summary>
        /// メインビューロードされたビットマップ
        /// </summary>
        public Bitmap MainViewBitmap { get; set; }

        /// <summary>
        /// サムネイルビューロードされたビットマップ
        /// </summary>
        public BitmapSource ThumbnailViewBitmapSource
        {
            get { return thumbnailBitmap_; }
            set
            {
                thumbnailBitmap_ = value;
                // Raising this lets a bound thumbnail view refresh. Setting null, as
                // UpdateThumbnail and DeleteViewBitmap do, clears the displayed image.
                OnPropertyChanged("ThumbnailViewBitmapSource");
            }
        }

        // ------------------------------------------------------------------
        // カラー／モノクロ
        // ------------------------------------------------------------------
        public ColorType Color
        {
            get { return colorType_; }
            set
            {
                colorType_ = value;
                // Any colour change marks the result unsaved so the next Save applies it.
                IsSaved = false;
            }
        }


        // ------------------------------------------------------------------
        // 明るさ／暗さ
        // ------------------------------------------------------------------
        public int BrightnessContrast
        {
            get { return brightnessContrast_; }
            set
            {
                // Out-of-range values are clamped rather than rejected: 5 becomes 3, and -7
                // becomes -3.
                if (value < CONTRAST_MIN)
                {
                    value = CONTRAST_MIN;
                }

                if (value > CONTRAST_MAX)
                {
                    value = CONTRAST_MAX;
                }

                brightnessContrast_ = value;
                IsSaved = false;
            }
        }


        // ------------------------------------------------------------------
        // 角度
        // ------------------------------------------------------------------
        public double Angle
        {
            get { return angle_; }
            set
            {
                // Values at or beyond ±360 are reset to 0 rather than wrapped. For example, 360
                // and 450 both become 0, while -90 passes through unchanged.
                if (value <= ANGLE_MIN)
                {
                    value = 0;    // 万一、-360以下の値が入ったら強制的にゼロに・・・
                }
                if (value >= ANGLE_MAX)
                {
                    value = 0;
                }

                // The cast truncates toward zero, so 89.9 is stored as 89, which the quarter-turn
                // switches in UpdateThumbnail and Save do not match.
                angle_ = (int)value;
                IsSaved = false;

                OnPropertyChanged("Angle");
            }
        }



        // ------------------------------------------------------------------
        // 角度(調整値)
        // ------------------------------------------------------------------
        public double AngleAdj
        {
            get { return angleAdj_; }
            set
            {
                // Clamped to [-45, 45]: 60 becomes 45, and -50 becomes -45. Unlike Angle, this
                // setter neither clears IsSaved nor raises a notification.
                if (value > 45.0)
                {
                    value = 45.0;
                }
                else if (value < -45.0)
                {
                    value = -45.0;
                }
                angleAdj_ = value;
            }
        }


        // ------------------------------------------------------------------
        // ズーム倍率
        // ------------------------------------------------------------------
        public double Zoom
        {
            get { return zoom_; }
            set
            {
                // [1.0, 5.0]の範囲に収まるように制限を付与
                if (value < 1.0) value = 1.0;
                // Both ends use the same bounds as ZOOM_MIN and ZOOM_MAX, so 7.5 becomes 5.0 and
                // 0.5 becomes 1.0; nothing else in this class reads Zoom.
                if (value > 5.0) value = 5.0;

                zoom_ = value;
            }
        }


        // ------------------------------------------------------------------
        // ファイル形式
        // ------------------------------------------------------------------
        public FileFormat Format { get; set; }


        // ------------------------------------------------------------------
        // 保存の有無
        // ------------------------------------------------------------------
        public bool IsSaved { get; set; }


        /// <summary>
        /// The setter copies value.Length points into the array Initialize allocated. Initialize
        /// must have run, and value must not be longer than four points; a shorter value updates
        /// only the leading points. The getter hands out the internal array itself.
        /// </summary>
        public ImageLib.CvPoint[] LastDetectedSquarePoints
        {
            get { return lastDetectedSquarePoints_; }
            set
            {
                //変更がある場合は上書き保存
                for (int i = 0; i < value.Length; i++)
                {
                    lastDetectedSquarePoints_[i].x = value[i].x;
                    lastDetectedSquarePoints_[i].y = value[i].y;

                }

            }
        }

        /// <summary>
        /// Follows the same copy-in rule as LastDetectedSquarePoints: call Initialize first, pass
        /// at most four points, and note that the getter exposes the live array.
        /// </summary>
        public ImageLib.CvPoint[] CurrentSquarePoints
        {
            get { return currentSquarePoints_; }
            set
            {
                //変更がある場合は上書き保存
                for (int i = 0; i < value.Length; i++)
                {
                    currentSquarePoints_[i].x = value[i].x;
                    currentSquarePoints_[i].y = value[i].y;

                }

            }
        }

        /// <summary>
        /// Copies into the 222-element array from Initialize; value may be shorter than that but
        /// not longer, and it must not be null.
        /// </summary>
        public ImageLib.CvPoint2D32f[] LastDetectedBookShapePoints
        {
            get { return lastDetectedBookShapePoints_; }
            set
            {
                //変更がある場合は上書き保存
                for (int i = 0; i < value.Length; i++)
                {
                    lastDetectedBookShapePoints_[i].x = value[i].x;
                    lastDetectedBookShapePoints_[i].y = value[i].y;
                }

            }
        }

        /// <summary>
        /// Plain accessor over the field, which starts at -1.
        /// </summary>
        public int LastDetectedBookShapePageType
        {
            get { return lastDetectedBookShapePageType; }
            set { lastDetectedBookShapePageType = value; }
        }

        /// <summary>
        /// Same element-wise copy as LastDetectedBookShapePoints, into the separate current-edit
        /// array.
        /// </summary>
        public ImageLib.CvPoint2D32f[] CurrentBookShapePoints
        {
            get { return currentBookShapePoints_; }
            set
            {
                //変更がある場合は上書き保存
                for (int i = 0; i < value.Length; i++)
                {
                    currentBookShapePoints_[i].x = value[i].x;
                    currentBookShapePoints_[i].y = value[i].y;

                }

            }
        }

        public int CurrentBookShapePageType
        {
            get { return currentBookShapePageType; }
            set { currentBookShapePageType = value; }
        }

        /// <summary>
        /// Holds whatever preview object a caller assigns; this class only stores it.
        /// </summary>
        public PreviewBothBookShape CurrentBookShapeView
        {
            get { return viewBothBookShape_; }
            set { viewBothBookShape_ = value; }
        }

        // ------------------------------------------------------------------
        // 切り抜き検出状態
        // ------------------------------------------------------------------
        public bool IsDetected { get; set; }


        // ------------------------------------------------------------------
        // 推奨補正特性を格納するクラス
        // ------------------------------------------------------------------
        public RectangleListManeger ToolManager { get; set; }


        // ------------------------------------------------------------------
        // 作成時間
        // ------------------------------------------------------------------
        public System.DateTime CreationTime
        {
            // There is no setter, so the value stays the construction time for the object's whole
            // life.
            get { return creationTime_; }
        }


        /// <summary>
        /// レタッチ加工（後加工）が適用されているか.
        /// true：適用されている, false：適用されていない
        /// </summary>
        public bool IsAppliedPostProcess
        {
            // Save reads this to decide in which modes the ImageLib post-process step runs.
            get { return isAppliedPostProcess_; }
            set { isAppliedPostProcess_ = value; }
        }

        /// <summary>
        /// ImageLibによるクリッピングマスクの作成に成功した場合true.
        /// trueの場合はトリミングをクリッピングマスクと一致させる.
        /// </summary>
        public bool IsFoundClipMaskByImageLib { get; set; }



        // ------------------------------------------------------------------
        // 撮影結果オブジェクトの初期化
        // ------------------------------------------------------------------
        public bool Initialize(int index, Model.PhotoMode mode, string rootPath)
        {
            // rootPath must be non-empty. Because it is joined to file names by plain
            // concatenation below, it must also end with a directory separator.
            Trace.Assert(rootPath != null && !rootPath.Equals(""));

            // GUID の決定
            Guid guid = System.Guid.NewGuid();
            // Format "N" gives 32 hex digits without hyphens, so the GUID can go straight into
            // file names.
            Guid = guid.ToString("N");

            Index = index;
            RootPath = rootPath;
            // Names follow root + guid + "_" + prefix + extension, so for root "work\" the
            // original becomes "work\" + guid + "_ORG.jpg". Only the clip mask uses .png.
            OriginalFilePath = rootPath + Guid + "_" + ORGFILE_PREFIX + ".jpg";
            ProcessingFilePath = rootPath + Guid + "_" + PROCFILE_PREFIX + ".jpg";
            ProcessingSubFilePath = rootPath + Guid + "_" + PROCSUBFILE_PREFIX + ".jpg";
            ClipMaskFilePath = rootPath + Guid + "_" + CLIPFILE_PREFIX + ".png";
            TrimmedFilePath = rootPath + Guid + "_" + TRIMFILE_PREFIX + ".jpg";
            Mode = mode;

            // Four zeroed corner points; the point setters copy into these allocations.
            lastDetectedSquarePoints_ = new ImageLib.CvPoint[4];
            for (int i = 0; i < lastDetectedSquarePoints_.Length; i++)
            {
                lastDetectedSquarePoints_[i].x = 0;
                lastDetectedSquarePoints_[i].y = 0;
            }

            currentSquarePoints_ = new ImageLib.CvPoint[4];
            for (int i = 0; i < currentSquarePoints_.Length; i++)
            {
                currentSquarePoints_[i].x = 0;
                currentSquarePoints_[i].y = 0;
            }

            // Each book-shape array gets 222 zeroed float points.
            lastDetectedBookShapePoints_ = new ImageLib.CvPoint2D32f[222];
            for (int i = 0; i < lastDetectedBookShapePoints_.Length; i++)
            {
                lastDetectedBookShapePoints_[i].x = 0.0f;
                lastDetectedBookShapePoints_[i].y = 0.0f;
            }

            currentBookShapePoints_ = new ImageLib.CvPoint2D32f[222];
            for (int i = 0; i < currentBookShapePoints_.Length; i++)
            {
                currentBookShapePoints_[i].x = 0.0f;
                currentBookShapePoints_[i].y = 0.0f;
            }

            // 切り抜き検出を初期化
            IsDetected = false;
            // A null ToolManager means no trimming: the view methods skip the mask overlay (unless
            // ImageLib found one), and Save skips the crop and tilt step.
            ToolManager = null;

            IsSaved = false;
            return true;
        }


        /// <summary>
        /// Sets Format from a file extension, compared after ToLower, and returns the canonical
        /// dotted extension. For example, ".JPEG" sets Jpeg and returns ".jpg". An unknown
        /// extension such as ".tif" leaves Format as it was but still returns ".bmp". extension
        /// must not be null.
        /// </summary>
        public string SetFormatFromExtension(string extension)
        {
            string extensionWithDot = ".bmp";
            extension = extension.ToLower();
            if (extension.Equals(".bmp"))
            {
                Format = FileFormat.Bitmap;
            }
            else if (extension.Equals(".png"))
            {
                Format = FileFormat.Png;
                extensionWithDot = ".png";
            }
            else if (extension.Equals(".jpg") || extension.Equals(".jpeg"))
            {
                Format = FileFormat.Jpeg;
                extensionWithDot = ".jpg";
            }
            else if (extension.Equals(".pdf"))
            {
                Format = FileFormat.Pdf;
                extensionWithDot = ".pdf";
            }

            return extensionWithDot;
        }



        // ------------------------------------------------------------------
        // 保存ボタンの押下後に削除印を付ける
        // ------------------------------------------------------------------
        public void SetFileDeleteMark()
        {
            // Renames each working file that exists to a name in RootPath that carries
            // DELETEMARK_PREFIX, and updates the matching path property to the new name. For
            // example, guid + "_PROC.jpg" becomes "__DELETE__" + guid + "_PROC.jpg". Files that do
            // not exist are skipped and their paths left unchanged.
            string deleteSign = "";
            if (File.Exists(OriginalFilePath))
            {
                deleteSign = RootPath + DELETEMARK_PREFIX + Guid + "_" + ORGFILE_PREFIX + ".jpg";

                IOHelper.safeFileMove(OriginalFilePath, deleteSign);
                OriginalFilePath = deleteSign;
            }

            if (File.Exists(ProcessingFilePath))
            {
                deleteSign = RootPath + DELETEMARK_PREFIX + Guid + "_" + PROCFILE_PREFIX + ".jpg";

                IOHelper.safeFileMove(ProcessingFilePath, deleteSign);
                ProcessingFilePath = deleteSign;
            }

            if (File.Exists(ProcessingSubFilePath))
            {
                deleteSign = RootPath + DELETEMARK_PREFIX + Guid + "_" + PROCSUBFILE_PREFIX + ".jpg";

                IOHelper.safeFileMove(ProcessingSubFilePath, deleteSign);
                ProcessingSubFilePath = deleteSign;
            }

            if (File.Exists(ClipMaskFilePath))
            {
                deleteSign = RootPath + DELETEMARK_PREFIX + Guid + "_" + CLIPFILE_PREFIX + ".jpg";

                IOHelper.safeFileMove(ClipMaskFilePath, deleteSign);
                ClipMaskFilePath = deleteSign;
            }

            if (File.Exists(TrimmedFilePath))
            {
                deleteSign = RootPath + DELETEMARK_PREFIX + Guid + "_" + TRIMFILE_PREFIX + ".jpg";

                IOHelper.safeFileMove(TrimmedFilePath, deleteSign);
                TrimmedFilePath = deleteSign;
            }
        }

        // ------------------------------------------------------------------
        // 撮影結果に関連付けられたファイルの削除
        // ------------------------------------------------------------------
        public void DeleteFiles()
        {
            // 削除前に削除印を付ける
            SetFileDeleteMark();

            // Deletion works on the renamed paths that SetFileDeleteMark just set, skipping any
            // file that does not exist.
            if (File.Exists(OriginalFilePath))
            {
                IOHelper.safeFileDelete(OriginalFilePath);
            }

            if (File.Exists(ProcessingFilePath))
            {
                IOHelper.safeFileDelete(ProcessingFilePath);
            }

            if (File.Exists(ClipMaskFilePath))
            {
                IOHelper.safeFileDelete(ClipMaskFilePath);
            }

            if (File.Exists(TrimmedFilePath))
            {
                IOHelper.safeFileDelete(TrimmedFilePath);
            }
        }


        // ------------------------------------------------------------------
        // ビューアウインドウ用のビットマップオブジェクトを作成する
        // ------------------------------------------------------------------
        public void CreateViewBitmap(ImageType type)
        {
            // Releases the current view and loaded bitmaps, reloads the file for type, caps its
            // size at the main-view bounds and overlays the clip mask when ToolManager is set. It
            // then sets MainViewBitmap, the thumbnail and a separate LoadedMemoryBitmap copy.
            // Every exception is swallowed, so a failure can leave the view without bitmaps and
            // gives the caller no signal.
            try
            {
                // 既存のビューのビットマップを解放
                DeleteViewBitmap();

                // ロードしたビットマップを解放
                DeleteLoadedMemoryBitmap();


                //------------------------------
                // ビットマップのファイル名を指定
                //------------------------------
                string path = OriginalFilePath; // オリジナル画像
                // Memory is not a file type here; it reaches the assert, and path stays
                // OriginalFilePath.
                switch (type)
                {
                    case ImageType.Original:           // オリジナル画像
                        path = OriginalFilePath;
                        break;

                    case ImageType.Processing:         // 保存時にファイル名に_PROCが付与される
                        path = ProcessingFilePath;
                        break;

                    case ImageType.ProcessingSub:      // 保存時にファイル名に_SUBが付与される
                        path = ProcessingSubFilePath;
                        break;

                    case ImageType.Clipping:           // 保存時にファイル名に_TRIMが付与される
                        path = TrimmedFilePath;
                        break;

                    default:      // Memory種別を適用した使い方はできない
                        Trace.Assert(false);
                        break;
                }

                Bitmap orgBitmap = ImageHelper.createBitmapFromFile(path);
                if (orgBitmap == null)
                {
                    // A null load is turned into an exception so the catch below handles both
                    // kinds of failure the same way.
                    throw new Exception();
                }


                //------------------------------
                // 撮影結果内部用ビットマップを作成
                //------------------------------
                Bitmap innerProcBitmap = null;

                // Both dimensions must exceed the bound. A 4000x3000 image is scaled
                // proportionally to fit 3264x2448, but 4000x2000 stays full size because its
                // height is under 2448.
                if (orgBitmap.Width > MAINVIEW_WIDTH && orgBitmap.Height > MAINVIEW_HEIGHT)
                {
                    // 撮影結果内部用にメインビューサイズに縮小したビットマップを作る
                    SizeF originalSize = new SizeF((float)orgBitmap.Width, (float)orgBitmap.Height);
                    SizeF maxSize = new SizeF(MAINVIEW_WIDTH, MAINVIEW_HEIGHT);
                    SizeF scaledSize = ImageHelper.getScalingSizeProportionally(originalSize, maxSize);

                    innerProcBitmap = ImageHelper.createThumbnailBitmap(orgBitmap, (int)scaledSize.Width, (int)scaledSize.Height);
                }
                else
                {
                    // The clone keeps innerProcBitmap independent of orgBitmap, which is disposed
                    // next.
                    innerProcBitmap = (Bitmap)orgBitmap.Clone();
                }
                orgBitmap.Dispose();


                //------------------------------
                // クリッピングをビットマップ合成
                //  - 本当にビットマップを合成している。
                //  - クリッピングマスクを切り抜いたデータは作らないので、回復メニューが有効になる。
                //------------------------------
                if (ToolManager != null)
                {
                    // The mask image is stretched over the whole bitmap, so it must cover the same
                    // frame as the loaded image. Only ToolManager is checked here, unlike the
                    // overlay in adjustBrightnessContrastViewBitmap.
                    using (Bitmap clipMaskBitmap = ImageHelper.createBitmapFromFile(ClipMaskFilePath))
                    {
                        using (Graphics g = Graphics.FromImage(innerProcBitmap))
                        {
                            g.DrawImage(clipMaskBitmap, 0, 0, innerProcBitmap.Width, innerProcBitmap.Height);
                        }
                    }
                }

                //------------------------------
                // ビューアウインドウ用に変換
                //------------------------------
                MainViewBitmap = innerProcBitmap;

                // サムネイル版を作成
                UpdateThumbnail();

                // ロードビットマップを新規に作成
                LoadedMemoryBitmap = (Bitmap)MainViewBitmap.Clone();
            }
            catch (Exception)
            {
            }
        }


        // ------------------------------------------------------------------
        // サムネイル版を作成
        // ------------------------------------------------------------------
        public void UpdateThumbnail()
        {
            // MainViewBitmap must already be set, by CreateViewBitmap or
            // adjustBrightnessContrastViewBitmap.
            Trace.Assert(MainViewBitmap != null);

            ThumbnailViewBitmapSource = null;

            // サムネイルサイズに縮小したビットマップを作る
            SizeF originalSize = new SizeF(MainViewBitmap.Width, MainViewBitmap.Height);
            SizeF maxSize = new SizeF(THUMBNAIL_WIDTH, THUMBNAIL_HEIGHT);
            // The thumbnail is bounded by 105x149, using the same proportional scaling helper as
            // the main view.
            SizeF scaledSize = ImageHelper.getScalingSizeProportionally(originalSize, maxSize);

            Bitmap thumbnailBitmap = ImageHelper.createThumbnailBitmap(MainViewBitmap, (int)scaledSize.Width, (int)scaledSize.Height);
            if (thumbnailBitmap != null)
            {
                // サムネイルビューは画像回転に追従させるため、回転済みビットマップに変換する
                RotateFlipType type = RotateFlipType.RotateNoneFlipNone;
                // Only the seven quarter-turn values from -270 to 270 are handled, and the two
                // signs of the same turn share a flip (-90 and 270, for example). Any other Angle,
                // such as a truncated 89, asserts and leaves the thumbnail unrotated.
                switch ((int)Angle)
                {
                    case 0:
                        type = RotateFlipType.RotateNoneFlipNone;
                        break;

                    case 90:
                    case -270:
                        type = RotateFlipType.Rotate90FlipNone;
                        break;

                    case 180:
                    case -180:
                        type = RotateFlipType.Rotate180FlipNone;
                        break;

                    case 270:
                    case -90:
                        type = RotateFlipType.Rotate270FlipNone;
                        break;

                    default:
                        Trace.Assert(false);
                        break;
                }
                thumbnailBitmap.RotateFlip(type);

                // BitmapSourceに変換
                ThumbnailViewBitmapSource = ImageHelper.createBitmapSourceFromBitmap(thumbnailBitmap, RotateFlipType.RotateNoneFlipNone);

                // 実体をDispose
                thumbnailBitmap.Dispose();
            }
        }

        // ------------------------------------------------------------------
        // サムネイル版の回転を行う
        // ------------------------------------------------------------------
        public void RotateThumbnail(double nextAngle)
        {
            // Rotates the thumbnail to the absolute angle nextAngle and records it in Angle. If a
            // thumbnail exists, it is converted back to a Bitmap and the current Angle is undone
            // first, so the new turn starts from upright. Otherwise a fresh thumbnail is built
            // from MainViewBitmap.
            Bitmap thumbnailBitmap = null;
            // 既に回転済みのサムネイル版画像がある場合（もう一度ローテートボタンが押された場合）
            if (ThumbnailViewBitmapSource != null)
            {
                try
                {
                    thumbnailBitmap = ImageHelper.ConvertBitmapSourceToBitmap(ThumbnailViewBitmapSource);
                    if (thumbnailBitmap != null)
                    {
                        // 現在の Angle の値の回転を元に戻す
                        RotateFlipType type = RotateFlipType.RotateNoneFlipNone;
                        // Each case applies the inverse quarter turn: a thumbnail shown at 90 is
                        // turned by 270 to get back upright, and 180 is its own inverse.
                        switch ((int)Angle)
                        {
                            case 0:
                                type = RotateFlipType.RotateNoneFlipNone;
                                break;

                            case 90:
                            case -270:
                                type = RotateFlipType.Rotate270FlipNone;
                                break;

                            case 180:
                            case -180:
                                type = RotateFlipType.Rotate180FlipNone;
                                break;

                            case 270:
                            case -90:
                                type = RotateFlipType.Rotate90FlipNone;
                                break;

                            default:
                                Trace.Assert(false);
                                break;
                        }

                        thumbnailBitmap.RotateFlip(type);
                    }
                    ThumbnailViewBitmapSource = null;
                }
                catch (System.Exception)
                {
                    // A failed conversion leaves thumbnailBitmap null, so the rotation below is
                    // skipped and Angle is not updated.
                    thumbnailBitmap = null;
                }
            }
            // まだ回転処理を初めて行う場合など
            else
            {
                // This branch needs MainViewBitmap to be set.
                SizeF originalSize = new SizeF(MainViewBitmap.Width, MainViewBitmap.Height);
                SizeF maxSize = new SizeF(THUMBNAIL_WIDTH, THUMBNAIL_HEIGHT);
                SizeF scaledSize = ImageHelper.getScalingSizeProportionally(originalSize, maxSize);

                thumbnailBitmap = ImageHelper.createThumbnailBitmap(MainViewBitmap, (int)scaledSize.Width, (int)scaledSize.Height);
            }

            if (thumbnailBitmap != null)
            {
                // 指定された回転を実施する
                RotateFlipType type = RotateFlipType.RotateNoneFlipNone;
                // Same reset as the Angle setter: values at or beyond ±360 become 0.
                if (nextAngle <= ANGLE_MIN)
                {
                    nextAngle = 0;    // 万一、-360以下の値が入ったら強制的にゼロに・・・
                }
                if (nextAngle >= ANGLE_MAX)
                {
                    nextAngle = 0;
                }
                // The target turn is applied from upright. Moving from 90 to 180 undoes 90 above
                // and then turns 180, rather than adding 180 to the old 90.
                switch ((int)nextAngle)
                {
                    case 0:
                        type = RotateFlipType.RotateNoneFlipNone;
                        break;

                    case 90:
                    case -270:
                        type = RotateFlipType.Rotate90FlipNone;
                        break;

                    case 180:
                    case -180:
                        type = RotateFlipType.Rotate180FlipNone;
                        break;

                    case 270:
                    case -90:
                        type = RotateFlipType.Rotate270FlipNone;
                        break;

                    default:
                        Trace.Assert(false);
                        break;
                }

                thumbnailBitmap.RotateFlip(type);
                // The bitmap is already rotated, so the conversion is told to add no rotation.
                // Angle is updated only after the new thumbnail source exists.
                ThumbnailViewBitmapSource = ImageHelper.createBitmapSourceFromBitmap(thumbnailBitmap, RotateFlipType.RotateNoneFlipNone);

                // 一時ファイルを解放
                thumbnailBitmap.Dispose();

                // 回転情報を覚える
                Angle = nextAngle;
            }
        }

        // ------------------------------------------------------------------
        // ビューアウインドウ用のビットマップオブジェクトを解放する
        // ------------------------------------------------------------------
        public void DeleteViewBitmap()
        {
            // Disposes the main view bitmap and clears the thumbnail source; repeated calls find
            // null and do nothing further.
            if (MainViewBitmap != null)
            {
                MainViewBitmap.Dispose();
                MainViewBitmap = null;
            }
            ThumbnailViewBitmapSource = null;
        }

        // ------------------------------------------------------------------
        // ロードしたビットマップオブジェクトを解放する
        // ------------------------------------------------------------------
        public void DeleteLoadedMemoryBitmap()
        {
            // The Memory image type clones LoadedMemoryBitmap, so after this call Memory cannot be
            // used until CreateViewBitmap runs again.
            if (LoadedMemoryBitmap != null)
            {
                LoadedMemoryBitmap.Dispose();
                LoadedMemoryBitmap = null;
            }
        }

        // ------------------------------------------------------------------
        // トリミングに関する過去データを削除 - 「印刷の目的による加工」等で使う想定
        // ------------------------------------------------------------------
        public bool ResetTrimmingData()
        {
            // Only pages other than None and Marker are expected. When ToolManager is already null
            // nothing is touched and true is returned. Otherwise the tilt is cleared and the
            // trimmed file is overwritten with a copy of the processing file and the clip mask the
            // trimming page wrote is deleted, so a PNG save merges none; the result tells
            // whether that copy appeared within 30 seconds.
            Trace.Assert(Mode != Model.PhotoMode.None && Mode != Model.PhotoMode.Marker);

            bool result = true;
            try
            {
                if (ToolManager != null)
                {
                    // ToolManagerをもつのはOnePage, TwoPageのみ
                    ToolManager = null;
                    // Goes through the AngleAdj clamp; 0 leaves no tilt for the next Save.
                    AngleAdj = 0.0;

                    // The overwrite flag replaces any earlier trimmed file.
                    File.Copy(ProcessingFilePath, TrimmedFilePath, true);
                    IOHelper.safeFileDelete(ClipMaskFilePath);

                    // タイムアウト付で完了を待つ.
                    result = IOHelper.isFileExistWithTimeout(TrimmedFilePath, 30000);
                }
            }
            catch (Exception)
            {
                // Any exception, such as a failed copy, returns false, and ToolManager may already
                // be cleared by then.
                result = false;
            }

            return result;
        }

        // ------------------------------------------------------------------
        // 撮影結果の画像サイズを返す
        // ------------------------------------------------------------------
        public void getImageSize(ImageType type, ref double width, ref double height)
        {
            // Memory asserts and leaves path empty, so the load fails and zero sizes are returned.
            string path = string.Empty;
            switch (type)
            {
                case ImageType.Original:           // オリジナル画像
                    path = OriginalFilePath;
                    break;

                case ImageType.Processing:         // ビューワで表示する用
                    path = ProcessingFilePath;
                    break;

                case ImageType.ProcessingSub:      // 副資料・白紙画像
                    path = ProcessingSubFilePath;
                    break;

                case ImageType.Clipping:           // 保存する用
                    path = TrimmedFilePath;
                    break;

                default:      // Memory種別を適用した使い方はできない
                    Trace.Assert(false);
                    break;
            }

            // 取得できなかった場合はゼロを返す
            width = 0.0;
            height = 0.0;

            Bitmap orgBitmap = null;
            try
            {
                orgBitmap = ImageHelper.createBitmapFromFile(path);
                if (orgBitmap == null)
                {
                    // Routes a null load into the empty catch, which keeps the zeros.
                    throw new Exception();
                }


                width = orgBitmap.Width;
                height = orgBitmap.Height;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (orgBitmap != null)
                {
                    orgBitmap.Dispose();
                }
            }
        }

        // ------------------------------------------------------------------
        // 明るさ／暗さを調整したビューアウインドウ用のビットマップを作成する
        // キャッシュを作る場合（サムネイルを作成する場合）はdoTrimming引数をfalseにして作る
        // - クリップマスクをビットマップ合成している
        // ------------------------------------------------------------------
        public bool adjustBrightnessContrastViewBitmap(ImageType type, bool isDoTrimming = true)
        {
            // Rebuilds MainViewBitmap and the thumbnail from the chosen source, applying
            // brightness/contrast, grayscale and, when isDoTrimming is true, the clip-mask
            // overlay. It returns false if a load or filter step returns null. The view was
            // released at the start, so a false result leaves no main view bitmap.
            bool result = true;

            // ビットマップデータ変数を初期化
            Bitmap orgBitmap = null;
            Bitmap viewBitmap = null;
            Bitmap toBitmap = null;

            // 既存のビットマップを解放
            DeleteViewBitmap();

            //------------------------------
            // 対象のビットマップをロードして色補正を適用・・・
            //------------------------------
            if (type != ImageType.Memory)
            {
                string path = OriginalFilePath;
                switch (type)
                {
                    case ImageType.Original:
                        path = OriginalFilePath;
                        break;

                    case ImageType.Processing:
                        path = ProcessingFilePath;
                        break;

                    case ImageType.ProcessingSub:
                        path = ProcessingSubFilePath;
                        break;

                    case ImageType.Clipping:
                        path = TrimmedFilePath;
                        break;

                    default:
                        Trace.Assert(false);
                        break;
                }

                // ファイルをロードする
                orgBitmap = ImageHelper.createBitmapFromFile(path);
                if (orgBitmap == null)
                {
                    result = false;
                    goto ERROR;
                }
            }
            else
            {
                // LoadedMemoryBitmap must already be set, by CreateViewBitmap, before Memory is
                // requested.
                orgBitmap = (Bitmap)LoadedMemoryBitmap.Clone();
                if (orgBitmap == null)
                {
                    result = false;
                    goto ERROR;
                }
            }


            //------------------------------
            // 編集用処理ビットマップを作成
            //------------------------------
            if (orgBitmap.Width > MAINVIEW_WIDTH && orgBitmap.Height > MAINVIEW_HEIGHT)
            {
                // メインビューサイズに縮小したビットマップを作る
                SizeF originalSize = new SizeF((float)orgBitmap.Width, (float)orgBitmap.Height);
                SizeF maxSize = new SizeF(MAINVIEW_WIDTH, MAINVIEW_HEIGHT);
                SizeF scaledSize = ImageHelper.getScalingSizeProportionally(originalSize, maxSize);

                // Uses the same both-dimensions test as CreateViewBitmap: only images wider than
                // 3264 and taller than 2448 are scaled down.
                viewBitmap = ImageHelper.createThumbnailBitmap(orgBitmap, (int)scaledSize.Width, (int)scaledSize.Height);
            }
            else
            {
                viewBitmap = (Bitmap)orgBitmap.Clone();
            }
            if (viewBitmap == null)
            {
                result = false;
                goto ERROR;
            }


            //------------------------------
            // 明るさ／暗さ 加工
            //------------------------------
            if (BrightnessContrast != 0)
            {
                // The single clamped setting is passed as both the brightness and the contrast
                // argument, so a value of 2 adjusts both by 2.
                toBitmap = ImageHelper.adjustBrightnessContrastBitmap(viewBitmap, BrightnessContrast, BrightnessContrast);
                if (toBitmap == null)
                {
                    result = false;
                    goto ERROR;
                }
                // Each stage is disposed only after the next one exists. On a null result,
                // viewBitmap still holds the previous stage, and the ERROR block disposes it.
                viewBitmap.Dispose();
                viewBitmap = toBitmap;
            }


            //------------------------------
            // カラー／モノクロ 加工
            //------------------------------
            if (Color == ColorType.Mono)
            {
                toBitmap = ImageHelper.createGrayscaleBitmap(viewBitmap);
                if (toBitmap == null)
                {
                    result = false;
                    goto ERROR;
                }
                viewBitmap.Dispose();
                viewBitmap = toBitmap;
            }


            //------------------------------
            // トリミングで切り抜きをビットマップ合成
            //  - 本当にビットマップを合成している。
            //  - クリッピングマスクを切り抜いたデータは作らないので、回復メニューが有効になる。
            //------------------------------
            if (isDoTrimming)
            {
                // Unlike CreateViewBitmap, a mask found by ImageLib is overlaid even without a
                // ToolManager. Load or draw failures are ignored, leaving the adjusted image
                // unmasked.
                if (ToolManager != null || IsFoundClipMaskByImageLib)
                {
                    try
                    {
                        using (Bitmap clipMaskBitmap = ImageHelper.createBitmapFromFile(ClipMaskFilePath))
                        {
                            using (Graphics g = Graphics.FromImage(viewBitmap))
                            {
                                g.DrawImage(clipMaskBitmap, 0, 0, viewBitmap.Width, viewBitmap.Height);
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }

            //------------------------------
            // ビューアウインドウ用のビットマップに処理済みのデータをコピー
            //------------------------------
            MainViewBitmap = (Bitmap)viewBitmap.Clone();

            // サムネイル版を作成
            UpdateThumbnail();

        // Reached both on success and after a failure. MainViewBitmap is a separate clone, so
        // disposing viewBitmap and orgBitmap here does not affect the view.
        ERROR:
            // 変数を解放
            if (viewBitmap != null) viewBitmap.Dispose();
            if (orgBitmap != null) orgBitmap.Dispose();

            return result;
        }


        // ------------------------------------------------------------------
        // 撮影結果のファイル保存
        // ------------------------------------------------------------------
        public bool Save(string path, bool shrink = false, bool nonproc = false)
        {
            // Renders the processed image to path in this order: load, brightness and grayscale
            // unless nonproc, trimming and tilt when ToolManager is set, optional shrink,
            // quarter-turn rotation, optional ImageLib post-process through a temporary BMP, 200
            // dpi, then write by Format. Any failure jumps to ERROR, and IsSaved is set to the
            // returned result either way.
            bool result = true;

            // ビットマップデータ変数を初期化
            Bitmap orgBitmap = null;
            Bitmap processingBitmap = null;

            //
            // 保存の最初は処理済み画像を対象とする(明るさ・カラー調整を含めて)
            //

            // 1. ファイルロード
            if (Mode == Model.PhotoMode.Marker && ToolManager != null)
            {
                // 副資料処理済み画像を取得
                orgBitmap = ImageHelper.createBitmapFromFile(ProcessingSubFilePath);
                // Marker mode with a ToolManager reads the sub-material file; every other case
                // reads ProcessingFilePath, so the original file is never the source here.
                if (orgBitmap == null)
                {
                    result = false;
                    goto ERROR;
                }
            }
            else
            {
                // 処理済み画像を取得
                orgBitmap = ImageHelper.createBitmapFromFile(ProcessingFilePath);
                if (orgBitmap == null)
                {
                    result = false;
                    goto ERROR;
                }
            }

            // 2. 処理用ビットマップとして複製
            processingBitmap = (Bitmap)orgBitmap.Clone();
            if (processingBitmap == null)
            {
                result = false;
                goto ERROR;
            }



            // 明るさ・カラー調整
            if (!nonproc)
            {
                // 明るさ、暗さ
                if (BrightnessContrast != 0)
                {
                    // Same paired brightness/contrast call as the view path, but applied to the
                    // full-size image rather than a main-view-sized copy.
                    Bitmap toBitmap = ImageHelper.adjustBrightnessContrastBitmap(processingBitmap, BrightnessContrast, BrightnessContrast);
                    if (toBitmap == null)
                    {
                        result = false;
                        goto ERROR;
                    }
                    processingBitmap.Dispose();
                    processingBitmap = toBitmap;
                }

                // カラー／モノクロ
                if (Color == ColorType.Mono)
                {
                    Bitmap toBitmap = ImageHelper.createGrayscaleBitmap(processingBitmap);
                    if (toBitmap == null)
                    {
                        result = false;
                        goto ERROR;
                    }
                    processingBitmap.Dispose();
                    processingBitmap = toBitmap;
                }
            }



            //
            // クリッピングが存在する場合は、切り抜き済みのビットマップを作る
            //  - ファイルを分ける分けではなく、撮影結果のファイル保存時に切り抜きを行う
            //  - それらを切り出して置き替えて、以後の回転と保存処理を行う
            //
            Rectangle clipRect = Rectangle.Empty;

            // Builds a new bitmap the size of the trimming rectangle (or of the whole image if the
            // rectangle is empty) and draws the tilted source into it.
            if (ToolManager != null)
            {
                // 1. 対象となる画像の元のビットマップを取得
                Size originalSize = new Size(processingBitmap.Width, processingBitmap.Height);

                // 2. 切り抜き枠を取得する (クリッピングは空データになっているものを含めて取得しない)
                clipRect = ToolManager.getScaledTrimmingRect(originalSize.Width, originalSize.Height);

                if (!clipRect.IsEmpty)
                {
                    // An empty rectangle keeps the full size, so a ToolManager without a trimming
                    // frame still gets the white background and the tilt.
                    originalSize = clipRect.Size;
                }

                // 3. 差込ビットマップを作る
                Bitmap insertedBitmap = new Bitmap(originalSize.Width, originalSize.Height, processingBitmap.PixelFormat);

                // 4. 差込ビットマップ内の白を塗りつぶす	
                using (Matrix tr = new Matrix())
                using (Graphics g = Graphics.FromImage(insertedBitmap))
                {
                    // The white fill shows wherever the tilted or offset source does not cover the
                    // target.
                    g.Clear(System.Drawing.Color.White);
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                    // 5. 元のビットマップから切出す部分に画像座標を移動させて、元画像を描画する
                    if (!clipRect.IsEmpty)
                    {
                        // Moves the clip corner to the origin: with clipRect at (100, 50) and no
                        // tilt, source pixel (100, 50) lands at (0, 0).
                        tr.Translate(-clipRect.Left, -clipRect.Top);
                    }
                    
                    // 画像回転補正がある場合、回転させる
                    if (angleAdj_ != 0.0)
                    {
                        // Matrix methods prepend by default, so the tilt about the source centre
                        // is applied to source points before the clip translation.
                        tr.RotateAt((float)angleAdj_, new PointF(processingBitmap.Width / 2f, processingBitmap.Height / 2f));
                    }

                    g.Transform = tr;
                    g.DrawImageUnscaled(processingBitmap, 0, 0);
                }

                // 6. クリッピングマスクをビットマップ合成
                if (nonproc == false && Format != FileFormat.Png) // PNGの場合は背透過処理を行う
                {
                    // The mask is composited here only when adjustments are on and the output is
                    // not PNG. PNG output merges the mask file at the save step instead. The mask
                    // is built at the full source size and cut to the same clip rectangle, so it
                    // is drawn unscaled from the target's origin.
                    using (Bitmap maskBitmap = ToolManager.createClipMask(processingBitmap.Width, processingBitmap.Height))
                    {
                        using (Graphics g = Graphics.FromImage(insertedBitmap))
                        {
                            g.DrawImageUnscaled(maskBitmap, 0, 0);
                        }
                    }
                }

                // 処理用ビットマップと内部使用用のビットマップを置き換えて、以後処理
                processingBitmap.Dispose();
                // The trimmed bitmap replaces the working bitmap for every later step.
                processingBitmap = insertedBitmap;


            }

            //
            // 縮小処理を行う
            //
            SizeF destSize = new SizeF(processingBitmap.Width, processingBitmap.Height);

            // JPEG output is not resized here; a shrink request lowers its quality instead.
            // destSize keeps the pre-shrink size for the PNG mask step below.
            if (shrink && Format != FileFormat.Jpeg)
            {
                // Either dimension over its limit triggers scaling: 2000x900 is wider than 1280,
                // so it is scaled proportionally to fit 1280x960.
                if (processingBitmap.Width > SHRINK_WIDTH_MAX || processingBitmap.Height > SHRINK_HEIGHT_MAX)
                {
                    SizeF scaledImageSize = ImageHelper.getScalingSizeProportionally(new SizeF(processingBitmap.Width, processingBitmap.Height), new SizeF(SHRINK_WIDTH_MAX, SHRINK_HEIGHT_MAX));

                    // This Bitmap constructor produces a resampled copy, so the old bitmap can be
                    // disposed right after.
                    Bitmap thumbnailBitmap = new Bitmap(processingBitmap, (int)scaledImageSize.Width, (int)scaledImageSize.Height);

                    processingBitmap.Dispose();
                    processingBitmap = thumbnailBitmap;
                }
            }



            // ------------------------------------------------------------------
            // 撮影結果の回転状態に合わせて画像を回転する
            // ------------------------------------------------------------------
            // 調整した回転情報を与える
            switch ((angle_ + 360) % 360)
            {
                // angle_ lies in (-360, 360), so adding 360 keeps the remainder non-negative: -90
                // gives 270 and a 270-degree turn. Remainders that are not quarter turns, such as
                // 45, leave the bitmap unrotated.
                case 90:
                    processingBitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;

                case 180:
                    processingBitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;

                case 270:
                    processingBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }


            //------------------------------
            // ビットマップを保存
            //------------------------------
            bool chcekSelectPartError = false;
            // Post-processing runs in two cases, both needing a non-empty trimming rectangle,
            // which only exists when ToolManager was set. Without earlier post-processing, any
            // mode except None qualifies; after it, only Marker mode does.
            if (!IsAppliedPostProcess)
            {
                // レタッチ加工（後加工）未適用の場合

                // アプリ上での切り抜き処理が行われている場合 -> エラー検出が有効
                if (Mode != Model.PhotoMode.None && !clipRect.IsEmpty)
                {
                    chcekSelectPartError = true;
                }
            }
            else
            {
                // レタッチ加工（後加工）適用済みの場合
                // 副資料画像が適切に切り抜かれるようにする。
                if (Mode == Model.PhotoMode.Marker && !clipRect.IsEmpty)
                {
                    chcekSelectPartError = true;
                }
            }
            if (chcekSelectPartError == true)
            {
                // 一時ファイルに保存する
                IOHelper.safeFileDelete(TempPostProcessFilePath);
                // The current result is written as BMP to TempPostProcessFilePath, which ImageLib
                // then rewrites in place.
                processingBitmap.Save(TempPostProcessFilePath, System.Drawing.Imaging.ImageFormat.Bmp);

                // タイムアウト付で完了を待つ.
                if (!IOHelper.isFileExistWithTimeout(TempPostProcessFilePath, 30000))
                {
                    result = false;
                    goto ERROR;
                }

                // 後加工を行い上書きする
                bool isAppliedPP = false;
                // Modes other than OnePage, TwoPage and Marker skip the ImageLib call but still
                // reload the temporary file below.
                if (Mode == Model.PhotoMode.OnePage || Mode == Model.PhotoMode.TwoPage)
                {
                    isAppliedPP = ImageLib.PostProcessImageForNormal(TempPostProcessFilePath);
                    if (!isAppliedPP)
                    {
                        result = false;
                        goto ERROR;
                    }
                }
                else if (Mode == Model.PhotoMode.Marker)
                {
                    isAppliedPP = ImageLib.PostProcessImageForMarker(TempPostProcessFilePath);
                    if (!isAppliedPP)
                    {
                        result = false;
                        goto ERROR;
                    }
                }

                // タイムアウト付で再度完了を待つ.
                if (!IOHelper.isFileExistWithTimeout(TempPostProcessFilePath, 30000))
                {
                    result = false;
                    goto ERROR;
                }

                // ビットマップを解放して、再度オブジェクトを生成しなおす
                processingBitmap.Dispose();
                processingBitmap = null;
                // The reloaded bitmap replaces the working image, so the post-process output is
                // what gets saved.
                processingBitmap = ImageHelper.createBitmapFromFile(TempPostProcessFilePath);
                if (processingBitmap == null)
                {
                    result = false;
                    goto ERROR;
                }
            }


            // 解像度を更新
            processingBitmap.SetResolution(200.0f, 200.0f);

            // 指定されたパスに指定されたフォーマットで保存
            switch (Format)
            {
                // The SetResolution call above stamps 200 dpi on every format. For JPEG, shrinking
                // drops quality from 95 to 80.
                case FileFormat.Jpeg:   // jpeg形式
                    result = ImageHelper.saveBitmapToJpeg(processingBitmap, path, shrink ? JPEG_QUALITY_LOW : JPEG_QUALITY_HIGH);
                    break;

                case FileFormat.Png:    // png形式
                    {
                        //------------------------------
                        // クリッピング・マスクファイルを読み込んで、ビットマップ画像と合成する
                        //------------------------------
                        Bitmap mask = null;
                        // マスクが存在しない場合はそのままPNG形式で保存する
                        try
                        {
                            // Bitmap.FromFile keeps the file open until the bitmap is disposed.
                            // Any failure, including a missing mask file, leaves mask null and
                            // falls back to a plain PNG.
                            mask = (Bitmap)Bitmap.FromFile(ClipMaskFilePath);
                        }
                        catch
                        {
                            mask = null;
                        }
                        finally
                        {
                            // The save logic sits in finally, so it runs after either the load or
                            // its catch.
                            if (mask != null)
                            {
                                // 縮小処理を行う
                                if (shrink)
                                {
                                    // The test uses destSize, the image size before its own
                                    // shrink, so the mask is resized against the same bound the
                                    // image was.
                                    if (destSize.Width > SHRINK_WIDTH_MAX || destSize.Height > SHRINK_HEIGHT_MAX)
                                    {
                                        SizeF scaledImageSize = ImageHelper.getScalingSizeProportionally(new SizeF(destSize.Width, destSize.Height), new SizeF(SHRINK_WIDTH_MAX, SHRINK_HEIGHT_MAX));
                                        Bitmap thumbnailBitmap = new Bitmap(mask, (int)scaledImageSize.Width, (int)scaledImageSize.Height);

                                        mask.Dispose();
                                        mask = thumbnailBitmap;
                                    }
                                }

                                // 調整した回転情報を与える
                                switch ((angle_ + 360) % 360)
                                {
                                    // The mask gets the same quarter turn as the image so the two
                                    // stay aligned.
                                    case 90:
                                        mask.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                        break;

                                    case 180:
                                        mask.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                        break;

                                    case 270:
                                        mask.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                        break;
                                }

                                result = ImageHelper.saveIntegratedImageToPNG(path, processingBitmap, mask);
                                mask.Dispose();
                            }
                            else
                            {
                                // PNGで形式への保存
                                try
                                {
                                    processingBitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                                    result = true;
                                }
                                catch
                                {
                                    result = false;
                                }
                            }
                        }
                    }
                    break;

                // Pdf shares the BMP branch, so the file at path holds BMP-encoded data.
                case FileFormat.Bitmap:
                case FileFormat.Pdf:
                    try
                    {
                        processingBitmap.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
                        result = true;
                    }
                    catch
                    {
                        result = false;
                    }
                    break;
                default:
                    Trace.Assert(false);
                    break;
            }

            // A successful write counts only once the file is seen at path within 30 seconds.
            if (result)
            {
                // タイムアウト付で完了を待つ.
                result = IOHelper.isFileExistWithTimeout(path, 30000);
            }

        // Every failure jumps here with result false, and IsSaved mirrors the final outcome.
        ERROR:
            IsSaved = result;

            // 変数を解放
            if (processingBitmap != null) processingBitmap.Dispose();
            if (orgBitmap != null) orgBitmap.Dispose();

            return result;
        }



        #region INotifyPropertyChanged メンバ

        /// <summary>
        /// Raised only by the Index, ThumbnailViewBitmapSource and Angle setters.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

    };
}
