/*
 * Holds the shared state of a camera scanning workflow: file paths and persisted settings, the
 * camera and image library, the latest outlines from the live feed, and the collection of captured
 * photograph results. Per-frame callers feed UpdateDetectedSquares, UpdateDetectedBookShape or
 * UpdateDetectedMarkerPoints, which share one last-detection tick count and drop their outline
 * after 3000 ms without input. The held outline or the last clicked point is packed into a window
 * on a 6x6 grid for the camera's exposure and focus calls. Results are created, added, processed
 * per mode through ImageLib and deleted, and CurrentResultIndex keeps every item's Index in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Web;
using System.Drawing;
using System.Diagnostics;

namespace SWANApplication
{
    /// <summary>
    /// モデルクラス
    /// </summary>
    public class Model
    {
        /// <summary>
        /// 一時ファイル保存用ディレクトリ名
        /// </summary>
        public const string TEMPFOLDER_NAME = "Temp";
        /// <summary>
        /// 撮影直後の画像ファイル名
        /// </summary>
        public const string TEMP_STILL_FILENAME = "__STILL__.jpg";
        /// <summary>
        /// ProcessDetectアプリを介したプリスキャン的な画像処理結果ファイル名
        /// </summary>
        public const string TEMP_POSTPROCESS_FILENAME = "__POST__.bmp";

        /// <summary>
        /// プレビュー実行時の四角形の一辺のサイズ
        /// </summary>
        public const int PREVIEW_SQUARESIZE_DEFUALT = 150;


        /// <summary>
        /// アプリのルートパス
        /// </summary>
        public string AppRootPath
        {
            get;
            set;
        }

        /// <summary>
        /// アプリの設定ファイルのパス
        /// </summary>
        public string AppSettingPath
        {
            get;
            set;
        }

        /// <summary>
        /// アプリの一時ファイルのパス
        /// </summary>
        public string AppTempPath
        {
            get;
            set;
        }

        /// <summary>
        /// 成果物保存パス
        /// </summary>
        public string UserSavePath
        {
            get;
            set;
        }

        /// <summary>
        /// アプリの一時保存ファイルのフルパス
        /// </summary>
        public string TempStillSavePath
        {
            get
            {
                // AppTempPath is built in the constructor with a trailing backslash, so plain
                // concatenation gives a file path inside the temp folder. A path assigned later
                // without that separator would run the folder and file names together.
                return AppTempPath + TEMP_STILL_FILENAME;
            }
        }

        /// <summary>
        /// ProcessDetectアプリを介したプリスキャン的な画像処理結果ファイルの保存パス
        /// </summary>
        public string TempPostProcessSavePath
        {
            get
            {
                // Uses the same concatenation rule as TempStillSavePath. CreatePhotographResult
                // hands this path to every new result as its TempPostProcessFilePath.
                return AppTempPath + TEMP_POSTPROCESS_FILENAME;
            }
        }

        /// <summary>
        /// 撮影モードを取得設定します
        /// </summary>
        public Model.PhotoMode Mode
        {
            get
            {
                // The mode is stored only on the Camera. Reading or writing Mode before the
                // constructor assigns Camera therefore throws a NullReferenceException.
                return Camera.Mode;
            }

            set
            {
                // The camera takes the new mode before the resets run. Zeroing the shared
                // lastDetectedTickCount_ also stops the 3000 ms timeouts in
                // UpdateDetectedBookShape and UpdateDetectedMarkerPoints from clearing kept book
                // or marker state until a new detection sets the tick again.
                Camera.Mode = value;
                // Changing the mode discards the selected quad, the stabiliser history and the
                // detection time, so outlines from the previous mode are not reused. The book or
                // marker state is left as it is.
                currentSelectedSquareIndex = 0;
                currentSelectedSquarePoints_ = null;
                rectStabilizer_.Clear();
                lastDetectedTickCount_ = 0;
            }
        }

        /// <summary>
        /// カメラ
        /// </summary>
        public Camera Camera
        {
            // Assigned once in the constructor, before Mode is first set, because Mode reads and
            // writes through it.
            get;
            set;
        }

        /// <summary>
        /// 検出された矩形のリスト
        /// </summary>
        public List<ImageLib.DetectedPoint> DetectedSquares
        {
            // UpdateDetectedSquares replaces this with a new list on every non-null call instead
            // of changing the old one. SelectDetectedSquare indexes into whichever list is
            // current.
            get;
            set;
        }

        /// <summary>
        /// 選択中の矩形の点群
        /// </summary>
        public ImageLib.CvPoint[] CurrentSquarePoints
        {
            get
            {
                // Returns the held array itself, not a copy. It holds either the stabiliser's
                // median output or, just after a click, a raw point4_ from SelectDetectedSquare.
                // It is null when no quad is held.
                return currentSelectedSquarePoints_;
            }
        }

        /// <summary>
        /// 選択中の冊子形状の点群
        /// </summary>
        public ImageLib.CvPoint2D32f[] CurrentBookShapePoints
        {
            get
            {
                // Returns the same array reference that was passed to UpdateDetectedBookShape.
                // While it is null, CurrentBookShapePageType is -1.
                return currentBookShapePoints_;
            }
        }

        /// <summary>
        /// 選択中の冊子形状のページタイプ
        /// </summary>
        public int CurrentBookShapePageType
        {
            get
            {
                // -1 means no book shape is held. Other values are cast to ImageLib.PageType in
                // GetDetectedSquareVertices.
                return currentBookShapePageType_;
            }
        }

        /// <summary>
        /// 選択中のマーカーの位置情報群
        /// </summary>
        public ImageLib.DetectMarkerPoint[] CurrentMarkerPoints
        {
            get
            {
                // While markers keep being seen, this changes at most once per 1000 ms, because
                // UpdateDetectedMarkerPoints samples its input.
                return currentMarkerPoints_;
            }
        }

        /// <summary>
        /// プレビュー表示用の四角形の座標群
        /// </summary>
        public ImageLib.CvPoint[] PreviewSquarePoints
        {
            get
            {
                // Returns the model's own four-element array, so a caller that writes into it
                // changes the preview square directly.
                return previewSquarePoints_;
            }
            set
            {
                // The setter copies values into the existing array instead of replacing it. The
                // array therefore keeps exactly four entries, and anyone holding the getter's
                // reference sees the new values.
                Trace.Assert(previewSquarePoints_.Count() == value.Count());
                value.CopyTo(previewSquarePoints_, 0);
            }
        }

        /// <summary>
        /// ドキュメントモードの枠線自動検出フラグ
        /// </summary>
        public bool IsDocModeAuto
        {
            get
            {
                // When true, OnePage exposure and focus windows come from the auto-detected quad.
                // When false they come from PreviewSquarePoints; see GetDetectedSquareVertices.
                return isDocModeAuto_;
            }
            set
            {
                isDocModeAuto_ = value;
            }
        }

        /// <summary>
        /// USBデバイスクラス
        /// </summary>
        public USBDevice USBDevice
        {
            // Created in the constructor and disposed last in Dispose.
            get;
            set;
        }

        /// <summary>
        /// ショートカットキーマネージャー
        /// </summary>
        public ShortcutKeyManager ShortcutKeyManager
        {
            get;
            set;
        }

        /// <summary>
        /// バージョンチェッカー
        /// </summary>
        public VersionChecker VersionChecker
        {
            get;
            set;
        }

        /// <summary>
        /// 各種汎用メッセージ読み込み
        /// </summary>
        public SWANMessages Messages
        {
            get;
            set;
        }

        /// <summary>
        /// 編集中の撮影結果アイテム
        /// </summary>
        public PhotographResult WorkingResult
        {
            get;
            set;
        }

        /// <summary>
        /// 現在画面上にある撮影結果アイテム
        /// </summary>
        public PhotographResult CurrentResult
        {
            // Normally set through CurrentResultIndex, so it matches the item at that index or is
            // null.
            get;
            set;
        }

        /// <summary>
        /// 現在保持している撮影結果アイテムのコレクション
        /// </summary>
        public AsyncObservableCollection<PhotographResult> ResultCollections
        {
            get;
            set;
        }

        /// <summary>
        /// 現在画面上にある撮影結果アイテムのインデックス
        /// </summary>
        public int CurrentResultIndex
        {
            get
            {
                return currentResultIndex_;
            }
            set
            {
                // ResultCollections must be assigned before this setter runs, which is why the
                // constructor creates the collection before setting the index to -1.
                Trace.Assert(ResultCollections != null);
                // Any out-of-range value, including -1, leaves CurrentResult null, but the value
                // is still stored as the index.
                if (0 <= value && value < ResultCollections.Count)
                {
                    CurrentResult = ResultCollections[value];
                }
                else
                {
                    CurrentResult = null;
                }
                currentResultIndex_ = value;

                // Every set renumbers all items to their list positions, so removals close gaps.
                // For example, removing the item at position 1 of three makes the former index-2
                // item Index 1 on the next set.
                for (int i = 0; i < ResultCollections.Count; i++)
                {
                    ResultCollections[i].Index = i;
                }
            }
        }

        /// <summary>
        /// 保存した記憶された動作の動作履歴を管理するクラス
        /// </summary>
        public StoredBehaviorManager StoredBehaviorManager
        {
            get;
            set;
        }

        /// <summary>
        /// フレームモード以外を検出する際に使用可能な撮影モード種類
        /// </summary>
        public enum PhotoMode
        {
            /// <summary>
            /// The value chooses the branch in CallImageProcessingPhotographResult and
            /// GetDynamicAEValue. None makes processing fail and gives a fixed exposure value.
            /// </summary>
            OnePage = 0,
            TwoPage,
            Marker,
            None,
        }

        /// <summary>
        /// 保存時の色の種類
        /// </summary>
        public enum ColorModeType
        {
            /// <summary>
            /// Compared as an int against the stored SaveSettings_ColorMode setting, so these
            /// numbers must stay equal to the values kept in settings.
            /// </summary>
            C_COLOR = 0,
            C_MONO = 1,
        }

        /// <summary>
        /// 保存ファイルの形式
        /// </summary>
        public enum FormatType
        {
            C_PDF = 0,
            C_PNG = 1,
            C_JPEG = 2,
        }

        /// <summary>
        /// 保存ファイルのサイズ
        /// </summary>
        public enum FileSizeType
        {
            C_LARGE = 0,
            C_SMALL = 1,
        }

        /// <summary>
        /// 保存ファイル名の種類
        /// </summary>
        public enum FileNameType
        {
            C_NO = 0,
            C_DATE = 1,
        }

        /// <summary>
        /// 設定画面で調整するカメラの画質項目
        /// </summary>
        public enum CameraPropertyType
        {
            Brightness = 0,
            Contrast,
            Hue,
            Saturation,
            Sharpness,
            Gamma,
            AutoExposure,
        }

        /// <summary>
        /// 最後に指定された選択点
        /// </summary>
        private ImageLib.CvPoint currentIncludedPoint_ = new ImageLib.CvPoint();
        /// <summary>
        /// 矩形のリストの中で選択している四角形
        /// </summary>
        private int currentSelectedSquareIndex = -1;

        /// <summary>
        /// 矩形検出の安定取得器
        /// </summary>
        private DetectRectStabilizer rectStabilizer_ = new DetectRectStabilizer();

        /// <summary>
        /// 最後に撮像系に指定した冊子形状
        /// </summary>
        private int currentBookShapePageType_ = -1;

        /// <summary>
        /// プレビュー表示用の四角形の座標群
        /// </summary>
        private ImageLib.CvPoint[] previewSquarePoints_ = new ImageLib.CvPoint[4];

        /// <summary>
        /// 保持している矩形の右回転配列の先頭にあるポイント
        /// </summary>
        private ImageLib.CvPoint[] currentSelectedSquarePoints_;

        /// <summary>
        /// 最後に物体を検出した時のTickCount
        /// </summary>
        private int lastDetectedTickCount_;


        /// <summary>
        /// 保持している冊子形状のポイント群
        /// </summary>
        private ImageLib.CvPoint2D32f[] currentBookShapePoints_;

        /// <summary>
        /// 保持しているマーカーの検出結果
        /// </summary>
        private ImageLib.DetectMarkerPoint[] currentMarkerPoints_;

        /// <summary>
        /// 最後にマーカー座標を更新したTickCount
        /// </summary>
        private int lastUpdateMarkerPointsTickCount_;


        /// <summary>
        /// ドキュメントモードの枠線自動検出フラグ
        /// </summary>
        private bool isDocModeAuto_ = true;

        /// <summary>
        /// 現在指定された結果アイテムのインデックス
        /// </summary>
        private int currentResultIndex_ = -1;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Model()
        {
            // Order matters here: paths first, then the save folder, then Camera before Mode, then
            // the library settings before ImageLib.Initialize, and the result collection before
            // CurrentResultIndex.
            try
            {
                // The process's current working directory, with a trailing backslash to match the
                // other folder paths.
                this.AppRootPath = System.IO.Directory.GetCurrentDirectory() + @"\";
                // The temp folder is a subfolder of the user's application data folder, named by
                // the ProductName setting. The trailing backslash lets file names be appended
                // directly.
                AppTempPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + Properties.Settings.Default.ProductName + @"\";
                AppSettingPath = "";
                
                // An empty stored folder falls back to the desktop and is saved at once. A stored
                // folder that no longer exists is replaced the same way, so UserSavePath ends up
                // as a folder that existed at startup or the desktop path.
                if (Properties.Settings.Default.SaveSettings_FolderPath.Equals(""))
                {
                    Properties.Settings.Default.SaveSettings_FolderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    this.UserSavePath = Properties.Settings.Default.SaveSettings_FolderPath;
                    Properties.Settings.Default.Save();
                }
                else
                {
                    if(!Directory.Exists(Properties.Settings.Default.SaveSettings_FolderPath))
                    {
                        Properties.Settings.Default.SaveSettings_FolderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        Properties.Settings.Default.Save();
                    }
                    // Read back from the setting after any fallback, so both branches leave
                    // UserSavePath equal to the stored value.
                    this.UserSavePath = Properties.Settings.Default.SaveSettings_FolderPath;
                }

                // Must come before Mode is set below, because the Mode setter writes Camera.Mode.
                this.Camera = new Camera();
                // The camera gets the same temp folder path; the folder is created just below if
                // it is missing.
                this.Camera.AppTempPath = this.AppTempPath;

                // Going through the Mode setter also resets the selected quad, the stabiliser and
                // the shared tick count at startup.
                this.Mode = PhotoMode.OnePage;

                
                //一時ファイル用のディレクトリを作る
                if(Directory.Exists(this.AppTempPath) == false)
                {
                    // Runs only when the folder is missing, so the Hidden attribute is applied
                    // only to a folder created here, not to one that already exists.
                    DirectoryInfo info = Directory.CreateDirectory(this.AppTempPath);
                    //一時ファイル用のディレクトリを隠し属性にセット
                    info.Attributes |= System.IO.FileAttributes.Hidden;
                }

                // Each detection parameter is copied from the persisted application settings into
                // the struct passed by reference to ImageLib.Initialize below. Any parameter added
                // to the struct must be filled in here before that call.
                this.imageLibSettings_ = new ImageLib.SWANImageLibSettings();
                this.imageLibSettings_.squareDetectionParams_.binResolution_ = Properties.Settings.Default.ImageSettings_BinResolution;
                this.imageLibSettings_.squareDetectionParams_.perimeterAdjustment_ = Properties.Settings.Default.ImageSettings_PerimeterAdjustment;
                this.imageLibSettings_.squareDetectionParams_.edgeBinThreshold_ = Properties.Settings.Default.ImageSettings_EdgeBinThreshold;
                this.imageLibSettings_.squareDetectionParams_.edgeGaussianFilterSize_ = Properties.Settings.Default.ImageSettings_EdgeGaussianFilterSize;
                this.imageLibSettings_.squareDetectionParams_.debugPreviewWaitTime_ = Properties.Settings.Default.ImageSettings_DebugPreviewWaitTime;
                this.imageLibSettings_.squareDetectionParams_.docModeFindSquares_binResolution_ = Properties.Settings.Default.DocMode_FindSquares_BinResolution;
                this.imageLibSettings_.squareDetectionParams_.docModeFindSquares_perimeterAdjustment_ = Properties.Settings.Default.DocMode_FindSquares_PerimeterAdjustment;
                this.imageLibSettings_.squareDetectionParams_.docModeFindSquares_cannyThreshold1_ = Properties.Settings.Default.DocMode_FindSquares_CannyThreshold1;
                this.imageLibSettings_.squareDetectionParams_.docModeFindSquares_cannyThreshold2_ = Properties.Settings.Default.DocMode_FindSquares_CannyThreshold2;
                this.imageLibSettings_.squareDetectionParams_.docModeFindSquares_cannyApertureSize_ = Properties.Settings.Default.DocMode_FindSquares_CannyApertureSize;
                this.imageLibSettings_.squareDetectionParams_.docModeFindSquares_edgeAvgBinThreshold_ = Properties.Settings.Default.DocMode_FindSquares_EdgeAvgBinThreshold;
                this.imageLibSettings_.squareDetectionParams_.docModeFindSquares_smoothGaussianParam1_ = Properties.Settings.Default.DocMode_FindSquares_SmoothGaussianParam1;
                this.imageLibSettings_.squareDetectionParams_.docModeFindSquares_smoothGaussianParam2_ = Properties.Settings.Default.DocMode_FindSquares_SmoothGaussianParam2;
                this.imageLibSettings_.squareDetectionParams_.docModeFindSquares_smoothGaussianParam3_ = Properties.Settings.Default.DocMode_FindSquares_SmoothGaussianParam3;
                this.imageLibSettings_.squareDetectionParams_.docModeFindSquares_smoothGaussianParam4_ = Properties.Settings.Default.DocMode_FindSquares_SmoothGaussianParam4;
                this.imageLibSettings_.squareDetectionParams_.curvatureDistance_ = Properties.Settings.Default.ImageSettings_CurvatureDistance;
                this.imageLibSettings_.squareDetectionParams_.curvatureThreshold_ = Properties.Settings.Default.ImageSettings_CurvatureThreshold;

                // Starts empty so the Count comparison in UpdateDetectedSquares treats the first
                // non-empty detection as a new set of squares.
                DetectedSquares = new List<ImageLib.DetectedPoint>();

                // 画像処理ライブラリの初期化を行う
                if (ImageLib.Initialize(ref this.imageLibSettings_) == false)
                {
                    // A failed library initialisation aborts construction with a plain exception.
                    // The finally block still clears the temp folder.
                    throw new Exception();
                }

                this.USBDevice = new USBDevice();
                this.ShortcutKeyManager = new ShortcutKeyManager();
                this.VersionChecker = new VersionChecker();
                // The version checker gets the product id and current version from settings.
                this.VersionChecker.ProductId = Properties.Settings.Default.ProductId;
                this.VersionChecker.CurrentVersion = Properties.Settings.Default.ProductVersion;

                this.Messages = new SWANMessages();

                WorkingResult = null;
                CurrentResult = null;
                // Must exist before CurrentResultIndex is set on the next line, because that
                // setter asserts it and walks it.
                ResultCollections = new AsyncObservableCollection<PhotographResult>();
                CurrentResultIndex = -1;

                // The stabiliser was already cleared by the Mode setter above, so this count
                // applies from the first detection.
                rectStabilizer_.HistoryCount = 10;

                // 記憶された動作を動作履歴を管理するクラスのインスタンスを作成する
                this.StoredBehaviorManager = new StoredBehaviorManager();
            }
            catch(Exception e)
            {
                // The exception is rethrown to the caller; the finally block below runs before it
                // propagates.
                throw e;
            }
            finally
            {
                // Runs on success and failure alike, deleting every file at the top level of the
                // temp folder left from earlier runs.
                this.ClearTempFiles();
            }
        }

        /// <summary>
        /// 保持しているリソースを解放する
        /// </summary>
        public void Dispose()
        {
            //保持している撮影結果アイテムの削除
            this.DeleteWorkingPhotographResult();
            //目視できる撮影結果アイテムが消える分だけまわす
            foreach (PhotographResult item in ResultCollections)
            {
                //アイテムが保持する一時ファイルをすべて消す
                item.Dispose();
            }
            // Only the item removed above has its files marked and deleted. The remaining items
            // are disposed without SetFileDeleteMark or DeleteFiles, and the list is emptied
            // afterwards.
            ResultCollections.Clear();

            // The camera is released before ImageLib.Terminate, and the USB device last.
            this.Camera.Dispose();
            ImageLib.Terminate();
            this.USBDevice.Dispose();
        }

        /// <summary>
        /// 撮影結果アイテムの新規作成
        /// </summary>
        /// <returns></returns>
        public PhotographResult CreatePhotographResult()
        {
            // Builds a result without adding it. Callers pass it to
            // AddPhotographResultToCollection, which relies on the Index set here.
            PhotographResult newItem = null;

            try
            {
                //撮影結果アイテムを新規作成する
                newItem = new PhotographResult();
                // The current count becomes the new item's index, which equals the position it
                // takes when appended. With two items held, for example, the new one gets 2.
                newItem.Initialize(this.ResultCollections.Count, this.Mode, this.AppTempPath);
                newItem.TempPostProcessFilePath = this.TempPostProcessSavePath;
                //設定の保存色を撮影結果の色にする
                if (Properties.Settings.Default.SaveSettings_ColorMode == (int)ColorModeType.C_MONO)
                {
                    // Only mono is applied here; a colour setting leaves the Color the item starts
                    // with.
                    newItem.Color = PhotographResult.ColorType.Mono;
                }
            }
            catch (Exception e)
            {
                // Any failure in construction or Initialize is rethrown and nothing is returned.
                throw e;
            }

            return newItem;

        }

        /// <summary>
        /// 撮影結果アイテムのコレクションに渡された撮影結果アイテムを追加
        /// </summary>
        /// <param name="newResult"></param>
        public void AddPhotographResultToCollection(PhotographResult newResult)
        {
            try
            {
                //作成した撮影結果アイテムをコレクションに追加
                ResultCollections.Add(newResult);
                // The added item becomes the working result and, through the index set on the next
                // line, the current result.
                WorkingResult = newResult;
                // Relies on the Index from CreatePhotographResult matching the item's new last
                // position. The setter then selects it and renumbers all items.
                CurrentResultIndex = WorkingResult.Index;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 撮影結果アイテムのコレクションから渡された情報に一致する情報を持つ撮影結果アイテムを削除する
        /// </summary>
        /// <param name="targetResult"></param>
        public void DeletePhotographResultFromCollection(PhotographResult targetResult)
        {
            try
            {
                // A null argument does nothing, so DeleteWorkingPhotographResult has no effect
                // when no result is current.
                if (targetResult != null)
                {
                    //対象の撮影結果アイテムの削除マーク
                    targetResult.SetFileDeleteMark();
                    //マークされた一時データを消す
                    targetResult.DeleteFiles();

                    // The item's files are marked and deleted before it leaves the collection and
                    // is disposed.
                    this.ResultCollections.Remove(targetResult);
                    targetResult.Dispose();
                    // Only the local parameter is cleared; the caller's reference is unaffected.
                    targetResult = null;

                    //枚数が減っているはずなのでその分を引いておく
                    if (ResultCollections.Count > 0)
                    {
                        // After any removal the last remaining item becomes current, not the
                        // neighbour of the removed one. With none left the index becomes -1 and
                        // CurrentResult null.
                        this.CurrentResultIndex = this.ResultCollections.Count - 1;
                    }
                    else
                    {
                        this.CurrentResultIndex = -1;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// 現在保持している撮影結果アイテムをすべて削除する
        /// </summary>
        public void DeleteAllPhotographResultFromCollection()
        {
            //現在保持しているすべての記録画像、サムネイルを消去する
            foreach (PhotographResult item in this.ResultCollections)
            {
                //削除マーク
                item.SetFileDeleteMark();
                //マークされた一時データを消す
                item.DeleteFiles();
                // Each item has its files marked and deleted and is then disposed. The collection
                // is cleared in one step only after the loop ends.
                item.Dispose();
            }
            //アイテムコレクションをクリア
            ResultCollections.Clear();
            // Setting -1 also sets CurrentResult to null.
            this.CurrentResultIndex = -1;
        }

        /// <summary>
        /// 処理中の撮影結果アイテムを削除する
        /// </summary>
        public void DeleteWorkingPhotographResult()
        {
            // Deletes CurrentResult, which need not be WorkingResult; WorkingResult itself is not
            // changed here.
            DeletePhotographResultFromCollection(CurrentResult);
        }

        /// <summary>
        /// 撮影結果アイテムのコレクションの枚数上限が最大である否かを確認する
        /// </summary>
        /// <returns></returns>
        public bool CheckPhotographResultCollectionLimit()
        {
            // Returns true while there is room and false once the count reaches the
            // PhotographResultCountMax setting. With a maximum of 50, for example, holding 50
            // items returns false. int.Parse throws if the setting is not a number.
            bool ret = true;

            //現在保持している記録画像の総数を取得する
            if (ResultCollections.Count() >= int.Parse(Properties.Settings.Default.PhotographResultCountMax))
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 渡された撮影結果アイテムに、アプリケーション側の持つ画像補正処理系イメージライブラリを使用した画像処理を実行する
        /// </summary>
        /// <param name="photoResult">撮影結果アイテムのインスタンス</param>
        /// <param name="args">撮影モードによる各画像処理への引数</param>
        /// <returns></returns>
        public bool CallImageProcessingPhotographResult(PhotographResult photoResult, object args)
        {
            // Dispatches on the result's own Mode, not the model's current Mode. args must be
            // DetectDocArgs for OnePage, DetectBookArgs for TwoPage and a DetectMarkerPoint array
            // for Marker. A wrong type fails inside each branch's try and returns false.
            Trace.Assert(photoResult != null);

            bool res = true;

            switch (photoResult.Mode)
            {
                case Model.PhotoMode.OnePage:
                    {
                        try
                        {
                            // Unboxing null or a mismatched type throws here and lands in the
                            // catch, so the call returns false.
                            ImageLib.CvPoint[] points = ((DetectDocArgs)args).points_;
                            // isEdit_ true treats the points as a user correction and updates only
                            // CurrentSquarePoints. False treats them as a fresh detection and
                            // stores them in both LastDetectedSquarePoints and
                            // CurrentSquarePoints.
                            bool isEdit = ((DetectDocArgs)args).isEdit_;
                            //歪補正処理を行う
                            res = ImageLib.DetectForNormal(0,
                                                           photoResult.OriginalFilePath,
                                                           photoResult.ProcessingFilePath,
                                                           points);
                            //出力画像の書き出し完了を待つ
                            if (res && IOHelper.isFileExistWithTimeout(photoResult.ProcessingFilePath, 30000))
                            {
                                // Reached only when DetectForNormal returned true and
                                // isFileExistWithTimeout, called with 30000, reported the output
                                // file.
                                if (isEdit)
                                {
                                    // Each copy assumes the result's point arrays are at least as
                                    // long as points.
                                    for (int i = 0; i < points.Length; i++)
                                    {
                                        photoResult.CurrentSquarePoints[i].x = (int)points[i].x;
                                        photoResult.CurrentSquarePoints[i].y = (int)points[i].y;
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < points.Length; i++)
                                    {
                                        photoResult.LastDetectedSquarePoints[i].x = (int)points[i].x;
                                        photoResult.LastDetectedSquarePoints[i].y = (int)points[i].y;
                                    }

                                    for (int i = 0; i < points.Length; i++)
                                    {
                                        photoResult.CurrentSquarePoints[i].x = (int)points[i].x;
                                        photoResult.CurrentSquarePoints[i].y = (int)points[i].y;
                                    }
                                }

                                // Only set after the output file exists and the points are copied.
                                res = true;

                                //処理済みフラグを立てる
                                photoResult.IsAppliedPostProcess = true;
                            }
                            else
                            {
                                res = false;
                            }
                        }
                        catch (Exception e)
                        {
                            // Any exception, from the casts, the library call, the wait or the
                            // copies, becomes a false return and the exception itself is
                            // discarded.
                            res = false;
                        }
                    }
                    break;

                case Model.PhotoMode.TwoPage:
                    {
                        try
                        {
                            // The same args rules apply; pageType is kept together with the points
                            // on the result.
                            ImageLib.CvPoint2D32f[] points = ((DetectBookArgs)args).points_;
                            int pageType = ((DetectBookArgs)args).pageType_;
                            bool isEdit = ((DetectBookArgs)args).isEdit_;


                            // res still holds its initial true here, so the book correction always
                            // runs.
                            if(res)
                            {
                                //冊子補正処理を行う
                                res = ImageLib.CorrectDistortionForBook(pageType,
                                                                        photoResult.OriginalFilePath,
                                                                        photoResult.ProcessingFilePath,
                                                                        points);
                            }
                            //出力画像の書き出し完了を待つ
                            if(res && IOHelper.isFileExistWithTimeout(photoResult.ProcessingFilePath, 30000))
                            {
                                // The non-edit path records points and page type as both last
                                // detected and current. The edit path updates only the current
                                // copies.
                                if (!isEdit)
                                {
                                    for (int i = 0; i < points.Length; i++)
                                    {
                                        photoResult.LastDetectedBookShapePoints[i].x = points[i].x;
                                        photoResult.LastDetectedBookShapePoints[i].y = points[i].y;
                                    }

                                    // The last detected page type is written only on capture, so
                                    // later corrections keep the original page type for reference.
                                    photoResult.LastDetectedBookShapePageType = pageType;

                                    for (int i = 0; i < points.Length; i++)
                                    {
                                        photoResult.CurrentBookShapePoints[i].x = points[i].x;
                                        photoResult.CurrentBookShapePoints[i].y = points[i].y;
                                    }

                                    BookShapeHelper.outputPointStrings(points, "■■■■ 撮影時の冊子形状の点群");

                                    photoResult.CurrentBookShapePageType = pageType;
                                }
                                else
                                {

                                    for (int i = 0; i < points.Length; i++)
                                    {
                                        photoResult.CurrentBookShapePoints[i].x = points[i].x;
                                        photoResult.CurrentBookShapePoints[i].y = points[i].y;
                                    }

                                    BookShapeHelper.outputPointStrings(points, "■■■■ 補正時の冊子形状の点群");

                                    photoResult.CurrentBookShapePageType = pageType;
                                }

                                // Success needs both a true result from CorrectDistortionForBook
                                // and the output file reported by isFileExistWithTimeout.
                                res = true;

                                //処理済みフラグを立てる
                                photoResult.IsAppliedPostProcess = true;
                            }
                            else
                            {
                                res = false;
                            }
                        }
                        catch (Exception e)
                        {

                            // As in OnePage, any exception becomes a false return.
                            res = false;
                        }
                    }
                    break;

                case Model.PhotoMode.Marker:
                    {
                        try
                        {
                            //射影補正処理を行う
                            res = ImageLib.PerspectiveForMarker(photoResult.OriginalFilePath,
                                                                photoResult.ProcessingFilePath);

                            // Each failed step throws with its own message so control jumps to the
                            // catch, which returns false. The message itself is never read.
                            if (res == false)
                            {
                                throw new Exception("PerspectiveForMarker No.1");
                            }

                            //出力画像の書き出し完了を待つ
                            if (IOHelper.isFileExistWithTimeout(photoResult.ProcessingFilePath, 30000) == false)
                            {
                                throw new Exception("isFileExistWithTimeout No.1");
                            }

                            // The perspective output is copied to ProcessingSubFilePath,
                            // overwriting any earlier copy, before ProcessingFilePath is passed to
                            // DetectForMarker. The sub file therefore keeps the
                            // PerspectiveForMarker output.
                            File.Copy(photoResult.ProcessingFilePath, photoResult.ProcessingSubFilePath, true);
                            if (IOHelper.isFileExistWithTimeout(photoResult.ProcessingSubFilePath, 30000) == false)
                            {
                                throw new Exception("isFileExistWithTimeout No.2");
                            }

                            {
                                // A null array skips marker detection and fails the branch through
                                // res = false.
                                ImageLib.DetectMarkerPoint[] points = (ImageLib.DetectMarkerPoint[])args;
                                if (points != null)
                                {
                                    //マーカー内の画像検出処理を行う
                                    res = ImageLib.DetectForMarker(points,
                                                                   points.Count(),
                                                                   photoResult.OriginalFilePath,
                                                                   photoResult.ProcessingFilePath,
                                                                   photoResult.ClipMaskFilePath);

                                    // The clip-mask file is waited for before res is checked, so a
                                    // missing mask fails the branch even when DetectForMarker
                                    // returned true.
                                    if (IOHelper.isFileExistWithTimeout(photoResult.ClipMaskFilePath, 30000) == false)
                                    {
                                        throw new Exception("isFileExistWithTimeout(ClipMaskFilePath) No.1");
                                    }

                                    {
                                        //最終検出画像からクリップマスクを作成して書き出す
                                        Bitmap maskImage = ImageHelper.createClipMaskFromFile(photoResult.ClipMaskFilePath);
                                        // The bitmap built from ClipMaskFilePath is then written
                                        // back over that same path as PNG.
                                        if (maskImage == null)
                                        {
                                            throw new Exception("ImageHelper.createClipMaskFromFile");
                                        }
                                        maskImage.Save(photoResult.ClipMaskFilePath, System.Drawing.Imaging.ImageFormat.Png);

                                        if (IOHelper.isFileExistWithTimeout(photoResult.ClipMaskFilePath, 30000) == false)
                                        {
                                            // The bitmap is disposed on both the failure and
                                            // success paths before leaving this block.
                                            maskImage.Dispose();
                                            throw new Exception("isFileExistWithTimeout(ClipMaskFilePath) No.2");
                                        }
                                        maskImage.Dispose();

                                        // Set only after the rewritten mask file is reported
                                        // present.
                                        photoResult.IsFoundClipMaskByImageLib = true;
                                    }
                                }
                                else
                                {
                                    res = false;
                                }
                            }

                            // The detection result is checked only after the mask work.
                            // ProcessingFilePath must then be reported present once more.
                            if (res == false)
                            {
                                throw new Exception("DetectForMarker");
                            }
                            if (IOHelper.isFileExistWithTimeout(photoResult.ProcessingFilePath, 30000) == false)
                            {
                                throw new Exception("isFileExistWithTimeout No.3");
                            }
                            res = true;

                            //処理済みフラグを立てる
                            photoResult.IsAppliedPostProcess = true;
                        }
                        catch (Exception e)
                        {
                            res = false;
                        }
                    }
                    break;

                // None and any unknown value fall through to failure without touching any files.
                case Model.PhotoMode.None:
                //一応落とす
                default:
                    res = false;
                    break;
            }

            // Every call, successful or not, overwrites IsDetected with the outcome and marks the
            // result as unsaved.
            photoResult.IsDetected = res;
            photoResult.IsSaved = false;

            return res;
        }

        /// <summary>
        /// 一時フォルダ内の削除マーキングされたファイルを削除する
        /// </summary>
        public void ClearDeleteMarkedFiles()
        {
            {
                // Removes only files whose names start with "__DELETE__", at the top level of the
                // temp folder. Directory.GetFiles throws if the folder is missing.
                String[] files = System.IO.Directory.GetFiles(AppTempPath, "__DELETE__*");
                foreach (String file in files)
                {
                    IOHelper.safeFileDelete(file);
                }
            }
        }

        /// <summary>
        /// 一時的に生成したファイルを削除する
        /// </summary>
        public void ClearTempFiles()
        {
            // Deletes every file at the top level of the temp folder, including the still and
            // post-process files. Subfolders are not searched.
            String[] files = System.IO.Directory.GetFiles(AppTempPath, "*");
            foreach(String file in files)
            {
                IOHelper.safeFileDelete(file);
            }
        }

        /// <summary>
        /// 現在の撮影モードのもとで適切な自動露出、自動焦点動作を行う
        /// </summary>
        public void SetCameraAEAFByMode()
        {
            // Non-marker modes send the fixed whole-frame exposure value. Marker mode goes through
            // GetDynamicAEValue, which returns its fixed marker value for that mode.
            if (Mode != PhotoMode.Marker)
            {
                DoDynamicAEWhole(true);
            }
            else
            {
                DoDynamicAE(true);
            }

            // Focus is switched to fixed after exposure has been requested.
            SetFixedFocus();
        }

        /// <summary>
        /// カメラの動作モードを固定焦点に変更する
        /// </summary>
        private void SetFixedFocus()
        {
            // Passing false turns auto focus off.
            Camera.DoAutoFocus(false);
        }

        /// <summary>
        /// 検出された矩形の頂点を取得する
        /// </summary>
        /// <returns></returns>
        private ImageLib.CvPoint[] GetDetectedSquareVertices()
        {
            // Returns a new array, so callers cannot change the held outline through it. It is
            // null in Marker and None modes, or when no suitable outline is held.
            ImageLib.CvPoint[] ret = null;
            if(Mode == PhotoMode.OnePage)
            {
                if (isDocModeAuto_)
                {
                    if (currentSelectedSquarePoints_ != null)
                    {
                        // Copies the stabilised quad point by point, whatever its length.
                        ret = new ImageLib.CvPoint[currentSelectedSquarePoints_.Count()];
                        for (int i = 0; i < currentSelectedSquarePoints_.Count(); i++)
                        {
                            ret[i].x = currentSelectedSquarePoints_[i].x;
                            ret[i].y = currentSelectedSquarePoints_[i].y;
                        }
                    }
                }
                else
                {
                    // previewSquarePoints_ is created with four elements and never replaced, so
                    // this branch returns those four points. They are zeros until
                    // SetDefaultPreviewSquarePoints or the setter fills them.
                    if (previewSquarePoints_ != null)
                    {
                        ret = new ImageLib.CvPoint[previewSquarePoints_.Count()];
                        for (int i = 0; i < previewSquarePoints_.Count(); i++)
                        {
                            ret[i].x = previewSquarePoints_[i].x;
                            ret[i].y = previewSquarePoints_[i].y;
                        }
                    }
                }
            }
            else if(Mode == PhotoMode.TwoPage)
            {
                // Both a shape and a page type must be held. Corners come from the book point
                // array at fixed indices, so Right needs at least 111 points, Both at least 96 and
                // Left at least 46.
                if (currentBookShapePoints_ != null && currentBookShapePageType_ != -1)
                {
                    // A page type other than Right, Left or Both matches no case and returns four
                    // (0,0) points.
                    ret = new ImageLib.CvPoint[4];
                    switch ((ImageLib.PageType)currentBookShapePageType_)
                    {
                        // Float coordinates are truncated to int by the casts.
                        case ImageLib.PageType.Right:
                            ret[0].x = (int)currentBookShapePoints_[110].x;
                            ret[0].y = (int)currentBookShapePoints_[110].y;
                            ret[1].x = (int)currentBookShapePoints_[95].x;
                            ret[1].y = (int)currentBookShapePoints_[95].y;
                            ret[2].x = (int)currentBookShapePoints_[80].x;
                            ret[2].y = (int)currentBookShapePoints_[80].y;
                            ret[3].x = (int)currentBookShapePoints_[65].x;
                            ret[3].y = (int)currentBookShapePoints_[65].y;
                            break;

                        case ImageLib.PageType.Left:
                            ret[0].x = (int)currentBookShapePoints_[45].x;
                            ret[0].y = (int)currentBookShapePoints_[45].y;
                            ret[1].x = (int)currentBookShapePoints_[30].x;
                            ret[1].y = (int)currentBookShapePoints_[30].y;
                            ret[2].x = (int)currentBookShapePoints_[15].x;
                            ret[2].y = (int)currentBookShapePoints_[15].y;
                            ret[3].x = (int)currentBookShapePoints_[0].x;
                            ret[3].y = (int)currentBookShapePoints_[0].y;
                            break;

                        case ImageLib.PageType.Both:
                            ret[0].x = (int)currentBookShapePoints_[45].x;
                            ret[0].y = (int)currentBookShapePoints_[45].y;
                            ret[1].x = (int)currentBookShapePoints_[95].x;
                            ret[1].y = (int)currentBookShapePoints_[95].y;
                            ret[2].x = (int)currentBookShapePoints_[80].x;
                            ret[2].y = (int)currentBookShapePoints_[80].y;
                            ret[3].x = (int)currentBookShapePoints_[0].x;
                            ret[3].y = (int)currentBookShapePoints_[0].y;
                            break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 自動露出の設定値を取得する
        /// </summary>
        /// <returns></returns>
        private int GetDynamicAEValue()
        {
            // The mode decides the result. Marker and None return fixed values. The other modes
            // pack a window on a 6x6 grid as startX*4096 + startY*256 + countX*16 + countY.
            int ret = 102;
            switch (Mode)
            {
                case PhotoMode.Marker:
                    ret = 4420;
                    return ret;
                case PhotoMode.None:
                    return ret;
                default:
                    // With an outline held, the window is the bounding box of its vertices in grid
                    // cells. Otherwise a 2x2 window around the last clicked point is used.
                    ImageLib.CvPoint[] points = GetDetectedSquareVertices();
                    if (points != null)
                    {
                        // Integer division makes each cell 106 by 80 pixels of a 640x480 frame.
                        const int defGridSizeWidth = 640 / 6;
                        const int defGridSizeHeight = 480 / 6;
                        // min values start at the frame size and max values at 0, so the first
                        // vertex sets all four.
                        int minX = 640;
                        int minY = 480;
                        int maxX = 0;
                        int maxY = 0;
                        for (int i = 0; i < points.Count(); i++)
                        {
                            ImageLib.CvPoint point = points[i];
                            if (point.x < minX)
                            {
                                minX = point.x;
                            }
                            if (point.x > maxX)
                            {
                                maxX = point.x;
                            }

                            if (point.y < minY)
                            {
                                minY = point.y;
                            }
                            if (point.y > maxY)
                            {
                                maxY = point.y;
                            }
                        }

                        // Example: vertices spanning x 100..500 and y 60..400 give sX=0, eX=4
                        // (500/106), sY=0, eY=5 (400/80).
                        int sX = minX / defGridSizeWidth;
                        int sY = minY / defGridSizeHeight;
                        int eX = maxX / defGridSizeWidth;
                        int eY = maxY / defGridSizeHeight;

                        //評価の位置に影響が出やすい外周の１行は評価範囲から省く
                        if (eX - sX >= 2)
                        {
                            // Trimming applies only when a span covers at least three cells, so
                            // the window keeps at least one cell. In the example above, x becomes
                            // 1..3 and y becomes 1..4.
                            sX++;
                            eX--;
                        }
                        if (eY - sY >= 2)
                        {
                            sY++;
                            eY--;
                        }


                        //上位ビット領域の値を設定する
                        int modePoint0 = sX;
                        int modePoint1 = sY;
                        //下位ビット領域の値を設定する
                        int gridCnt0 = eX - sX + 1;
                        int gridCnt1 = eY - sY + 1;

                        // In the example this gives 1*4096 + 1*256 + 3*16 + 4 = 4404. Starts and
                        // counts stay within their 4-bit fields while they are at most 15.
                        ret = modePoint0 * 256 * 16 +
                                modePoint1 * 256 +
                                gridCnt0 * 16 +
                                gridCnt1;
                        points = null;
                    }
                    else
                    {
                        // Example: a click at (300,250) gives cellX=2 and cellY=3. 250/40=6 is
                        // even, so cellY becomes 2, and the result is 2*4096 + 2*256 + 2*16 + 2 =
                        // 8738.
                        const int defGridSizeWidth = 640 / 6;
                        const int defGridSizeHeight = 480 / 6;
                        //自動露出の評価に使用する領域のサイズ
                        int gridWidth = 2;
                        int gridHeight = 2;
                        //自動露出の評価に使用する領域の開始座標
                        int cellX = currentIncludedPoint_.x / defGridSizeWidth;
                        int cellY = currentIncludedPoint_.y / defGridSizeHeight;

                        //コンテンツ検出の座標の場合と、コンテンツ指定の座標の場合で処理を分ける
                        int detectedGrid = currentIncludedPoint_.x / (defGridSizeWidth / 2) % 2;
                        // Dividing by half a cell (53 or 40 pixels) and taking the remainder tells
                        // whether the point lies in the left or top half of its cell. In that case
                        // the window starts one cell earlier so the 2x2 block covers both sides of
                        // the point.
                        int detectedGridY = currentIncludedPoint_.y / (defGridSizeHeight / 2) % 2;

                        //クリック内容により自動露出の取得エリアを左方向に微調整する
                        if (detectedGrid == 0)
                        {
                            cellX--;
                            if (cellX < 0)
                            {
                                cellX = 0;
                            }
                        }
                        if (detectedGridY == 0)
                        {
                            cellY--;
                            if (cellY < 0)
                            {
                                cellY = 0;
                            }
                        }

                        //下位ビット領域の値を設定する
                        int gridCnt0 = gridWidth;
                        int gridCnt1 = gridHeight;

                        // A window running past cell 5 is moved back one cell. For example, a
                        // click at (630,470) gives cells 5,5, which become 4,4.
                        if (cellX + gridCnt0 - 1 >= 6)
                        {
                            cellX--;
                        }

                        if (cellY + gridCnt1 - 1 >= 6)
                        {
                            cellY--;
                        }

                        //上位ビット領域に開始座標を設定する
                        ret = cellX * 256 * 16 +
                                cellY * 256 +
                                gridCnt0 * 16 +
                                gridCnt1;
                    }
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Returns min for values below min, max for values above max, and the value itself
        /// otherwise.
        /// </summary>
        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
                return min;

            if (value > max)
                return max;

            return value;
        }

        /// <summary>
        /// 自動焦点の設定値を取得する
        /// </summary>
        /// <returns></returns>
        private int GetDynamicAFValue()
        {
            // With an outline held, the focus window spans the cells of its two lowest vertices,
            // those with the largest y. Otherwise the same 2x2 click window as for exposure is
            // used.
            int ret = 102;
            ImageLib.CvPoint[] points = GetDetectedSquareVertices();
            if (points != null)
            {
                //矩形頂点の中で一番屋下の座標
                ImageLib.CvPoint maxPoint = new ImageLib.CvPoint();
                maxPoint.x = maxPoint.y = -1;
                //矩形頂点の中で一番屋下の座標の配列内位置
                int maxIndex = -1;
                for (int i = 0; i < points.Count(); i++)
                {
                    ImageLib.CvPoint point = points[i];
                    // Clamping to 639 and 479 keeps the cell indices derived below within 0..5.
                    point.x = Clamp(point.x, 0, 639);
                    point.y = Clamp(point.y, 0, 479);

                    // The strict comparison means that, among vertices with equal y, the first one
                    // found wins.
                    if (point.y > maxPoint.y)
                    {
                        maxPoint.x = point.x;
                        maxPoint.y = point.y;
                        maxIndex = i;
                    }
                }

                //矩形頂点の中で二番目に下の座標
                ImageLib.CvPoint maxPoint2 = new ImageLib.CvPoint();
                maxPoint2.x = maxPoint2.y = -1;

                for (int i = 0; i < points.Count(); i++)
                {
                    // Skipping maxIndex means a vertex with the same y as the lowest one can still
                    // be chosen as the second.
                    if (i != maxIndex)
                    {
                        ImageLib.CvPoint point = points[i];
                        point.x = Clamp(point.x, 0, 639);
                        point.y = Clamp(point.y, 0, 479);

                        if (point.y > maxPoint2.y)
                        {
                            maxPoint2.x = point.x;
                            maxPoint2.y = point.y;
                        }
                    }
                }

                const int defGridSizeWidth = 640 / 6;
                const int defGridSizeHeight = 480 / 6;
                // Example: vertices (100,50), (500,60), (520,400), (90,410) select (90,410) and
                // (520,400). Their cells are (0,5) and (4,5), giving 0*4096 + 5*256 + 5*16 + 1 =
                // 1361.
                int maxCellX1 = maxPoint.x / defGridSizeWidth;
                int maxCellY1 = maxPoint.y / defGridSizeHeight;
                int maxCellX2 = maxPoint2.x / defGridSizeWidth;
                int maxCellY2 = maxPoint2.y / defGridSizeHeight;

                int sx = Math.Min(maxCellX1, maxCellX2);
                int sy = Math.Min(maxCellY1, maxCellY2);
                int ex = Math.Max(maxCellX1, maxCellX2);
                int ey = Math.Max(maxCellY1, maxCellY2);

                int modePositon0 = sx;
                int modePosition1 = sy;
                int gridCount0 = ex - sx + 1;
                int gridCount1 = ey - sy + 1;
                ret = modePositon0 * 256 * 16 +
                        modePosition1 * 256 +
                        gridCount0 * 16 +
                        gridCount1;
                points = null;
            }
            else
            {
                // The same half-cell adjustment and edge shift as the exposure fallback, always
                // with a 2x2 window.
                const int defGridSizeWidth = 640 / 6;
                const int defGridSizeHeight = 480 / 6;
                //自動焦点の評価に使用する領域の数
                int gridCount = 2;


                //自動焦点の評価に使用する領域の開始座標
                int cellX = currentIncludedPoint_.x / defGridSizeWidth;
                int cellY = currentIncludedPoint_.y / defGridSizeHeight;


                //コンテンツ検出の座標の場合と、コンテンツ指定の座標の場合で処理を分ける
                int detectedGrid = (currentIncludedPoint_.x / (defGridSizeWidth / 2)) % 2;
                int detectedGridY = (currentIncludedPoint_.y / (defGridSizeHeight / 2)) % 2;

                //コンテンツ検出の座標の場合クリック内容により自動露出の取得エリアを左方向に微調整する
                if (detectedGrid == 0)
                {
                    cellX--;
                    if (cellX < 0)
                    {
                        cellX = 0;
                    }
                }
                if (detectedGridY == 0)
                {
                    cellY--;
                    if (cellY < 0)
                    {
                        cellY = 0;
                    }
                }

                //下位ビット領域の値を設定する
                int gridCnt0 = gridCount;
                int gridCnt1 = gridCount;

                if (cellX + gridCnt0 - 1 >= 6)
                {
                    cellX--;
                }
                if (cellY + gridCnt1 - 1 >= 6)
                {
                    cellY--;
                }
                //上位ビット領域に開始座標を設定する
                ret = cellX * 256 * 16 +
                        cellY * 256 +
                        gridCnt0 * 16 +
                        gridCnt1;

            }

            return ret;
        }

        /// <summary>
        /// マーカー以外用、物体全体を使用した自動的な露出補正処理を行うかを指定する
        /// </summary>
        /// <param name="isForceSetValue"></param>
        public void DoDynamicAEWhole(bool isForceSetValue)
        {
            // Does nothing until camera input has started.
            if (Camera.IsInputStarted)
            {
                int dynamicAE = 102;

                // Sends the fixed whole-frame value, whatever outline or click is held.
                Camera.DoDynamicAE(dynamicAE, isForceSetValue);
            }
        }

        /// <summary>
        /// 物体が検出された位置を重視の設定で自動的な露出補正処理を行うかを指定する
        /// </summary>
        /// <param name="isForceSetValue"></param>
        public void DoDynamicAE(bool isForceSetValue)
        {
            if (Camera.IsInputStarted)
            {
                // The value depends on the mode, the held outline and the last click; see
                // GetDynamicAEValue.
                int dynamicAE = GetDynamicAEValue();

                Camera.DoDynamicAE(dynamicAE, isForceSetValue);
            }
        }

        /// <summary>
        /// マーカー以外用、物体全体を使用した自動焦点補正処理を行う
        /// </summary>
        public void DoDynamicAFWhole()
        {
            if (Camera.IsInputStarted)
            {
                // The fixed whole-frame value, also used as GetDynamicAFValue's initial value.
                int dynamicAF = 102;

                Camera.DoDynamicAF(dynamicAF);
            }
        }

        /// <summary>
        /// 物体が検出された位置を重視の設定で自動焦点補正処理を行う
        /// </summary>
        public void DoDynamicAF()
        {
            if (Camera.IsInputStarted)
            {
                // Computed from the two lowest outline vertices or from the last click.
                int dynamicAF = GetDynamicAFValue();
                Camera.DoDynamicAF(dynamicAF);
            }
        }

        /// <summary>
        /// カメラのアンチフリッカーの動作周波数を設定に従って決定して設定する
        /// </summary>
        public void SetCameraAntiFlicker()
        {
            // Defaults to 60 Hz. Only a true CameraSettings_IsAntiFlicker50 setting selects 50 Hz.
            Camera.CameraAntiFlickerType type = Camera.CameraAntiFlickerType.Anti60Hz;
            if (Properties.Settings.Default.CameraSettings_IsAntiFlicker50)
            {
                type = Camera.CameraAntiFlickerType.Anti50Hz; 
            }
            Camera.DoAntiFlicker(type);
        }

        /// <summary>
        /// 検出物体に渡された点が含まれているかどうか判定し、それぞれを適切に保存する
        /// </summary>
        /// <param name="clickedX"></param>
        /// <param name="clickedY"></param>
        /// <param name="isPointInPolygon"></param>
        public void SelectDetectedSquare(int clickedX, int clickedY, bool isPointInPolygon)
        {
            // The click is stored first, so the exposure and focus fallbacks use it even when no
            // quad is held.
            currentIncludedPoint_.x = clickedX;
            currentIncludedPoint_.y = clickedY;

            // The selection changes only while a quad is held; otherwise the click only moves the
            // exposure and focus windows.
            if (currentSelectedSquarePoints_ != null)
            {
                if (isPointInPolygon)
                {
                    // Clicking inside cycles through at most the first three detected squares.
                    // With five squares, index 2 becomes 0; with two squares, index 1 becomes 0.
                    if (++currentSelectedSquareIndex >= 3 || currentSelectedSquareIndex >= DetectedSquares.Count())
                    {
                        currentSelectedSquareIndex = 0;
                    }
                    // The raw point4_ stands in for the stabilised quad until the next
                    // UpdateDetectedSquares call computes a median from the newly selected index.
                    currentSelectedSquarePoints_ = DetectedSquares[currentSelectedSquareIndex].point4_;
                }
                else
                {
                    // Clicking outside the held quad always returns to the first detected square.
                    currentSelectedSquareIndex = 0;
                    currentSelectedSquarePoints_ = DetectedSquares[0].point4_;
                }
            }

            // The camera gets the same click point that was stored above.
            Camera.IncludedPoint = currentIncludedPoint_;

            // Exposure is requested with isForceSetValue false, and focus is recomputed for the
            // new point.
            this.DoDynamicAE(false);
            this.DoDynamicAF();
        }

        /// <summary>
        /// 検出済みの矩形配列を更新する
        /// </summary>
        /// <param name="squares"></param>
        public void UpdateDetectedSquares(ImageLib.DetectedPoint[] squares)
        {
            if (squares != null)
            {
                // Any non-null array, even an empty one, refreshes the shared detection time used
                // by the 3000 ms timeout.
                lastDetectedTickCount_ = Environment.TickCount;

                // A change in the number of squares counts as a new scene: the selection returns
                // to the first square and the stabiliser restarts from it.
                if (DetectedSquares.Count() != squares.Count())
                {
                    currentSelectedSquareIndex = 0;

                    // The list is rebuilt from the array on every call, so later changes to the
                    // caller's array do not reach DetectedSquares.
                    DetectedSquares = new List<ImageLib.DetectedPoint>(squares);//squaresをコピーして代入 
                    rectStabilizer_.Clear();
                    currentSelectedSquarePoints_ = rectStabilizer_.CalcMedian(DetectedSquares[0].point4_);
                }
                else
                {
                    DetectedSquares = new List<ImageLib.DetectedPoint>(squares);//squaresをコピーして代入 
                    // With the same count, the selected index is kept and that square is fed into
                    // the stabiliser median.
                    currentSelectedSquarePoints_ = rectStabilizer_.CalcMedian(DetectedSquares[currentSelectedSquareIndex].point4_);
                }

               
            }
            else
            {
                int currentTickCount = Environment.TickCount;
                int newTickCount = currentTickCount - lastDetectedTickCount_;
                // Example: a detection at tick 50000 and a null frame at 52000 (2000 ms) keep the
                // outline. At 53000 or later the outline and stabiliser are cleared. The int
                // subtraction stays correct across TickCount wrap-around because C# arithmetic is
                // unchecked by default.
                if (lastDetectedTickCount_ != 0 && newTickCount >= 3000)
                {
                    currentSelectedSquareIndex = 0;

                    currentSelectedSquarePoints_ = null;
                    rectStabilizer_.Clear();
                    lastDetectedTickCount_ = 0;
                }
                else
                {
                    // Within 3000 ms, or when the tick is 0 because nothing is recorded, the
                    // stabiliser is asked for a median with no new sample.
                    currentSelectedSquarePoints_ = rectStabilizer_.CalcMedian(null);
                }
            }
        }

        /// <summary>
        /// 検出済みの冊子形状、撮影時の冊子形状のページタイプを更新する
        /// </summary>
        /// <param name="points"></param>
        /// <param name="pageType"></param>
        public void UpdateDetectedBookShape(ImageLib.CvPoint2D32f[] points, int pageType)
        {
            if (points != null)
            {
                lastDetectedTickCount_ = Environment.TickCount;

                // Stores the caller's array reference, not a copy.
                currentBookShapePoints_ = points;
                currentBookShapePageType_ = pageType;
            }
            else
            {
                // Within 3000 ms of the last detection, the held shape and page type are kept
                // unchanged.
                int currentTickCount = Environment.TickCount;

                int newTickCount = currentTickCount - lastDetectedTickCount_;
                if (lastDetectedTickCount_ != 0 && newTickCount >= 3000)
                {
                    currentBookShapePoints_ = null;
                    currentBookShapePageType_ = -1;
                    lastDetectedTickCount_ = 0;
                }
            }
        }

        /// <summary>
        /// マーカーの位置リストを更新する
        /// </summary>
        /// <param name="points"></param>
        public void UpdateDetectedMarkerPoints(ImageLib.DetectMarkerPoint[] points)
        {
            if (points != null)
            {
                // Every non-null array refreshes the shared detection time, even when the sampling
                // below drops it.
                lastDetectedTickCount_ = Environment.TickCount;

                //位置情報の更新はサンプリングする（1回/secにする）
                bool isUpdatePoints = true;
                // A value of 0 means nothing has been stored yet, so the first array is always
                // accepted. Example: with an array accepted at 10000, arrays at 10400 and 10900
                // are ignored and one at 11000 is stored.
                if (lastUpdateMarkerPointsTickCount_ != 0)
                {
                    int currentTickCount = Environment.TickCount;
                    int newTickCount = currentTickCount - lastUpdateMarkerPointsTickCount_;
                    if (newTickCount < 1000)
                    {
                        isUpdatePoints = false;
                    }
                }
                if (isUpdatePoints)
                {
                    currentMarkerPoints_ = points;
                    // The sample time is the tick just recorded above, so the 1000 ms gap is
                    // measured from accepted updates only.
                    lastUpdateMarkerPointsTickCount_ = lastDetectedTickCount_;
                }
            }
            else
            {
                int currentTickCount = Environment.TickCount;

                int newTickCount = currentTickCount - lastDetectedTickCount_;
                // Like the other update methods, marker state is dropped only after 3000 ms
                // without any non-null input.
                if (lastDetectedTickCount_ != 0 && newTickCount >= 3000)
                {
                    currentMarkerPoints_ = null;
                    lastUpdateMarkerPointsTickCount_ = 0;
                    lastDetectedTickCount_ = 0;
                }
            }
        }

        /// <summary>
        /// 撮影結果等の破棄情報を元に撮像系に持たせている座標、矩形をクリアする
        /// </summary>
        public void ClearCurrentPoints()
        {
            // Resets square, book and marker state and the shared tick. DetectedSquares, the last
            // click and the preview square are left as they are.
            lastDetectedTickCount_ = 0;
            currentSelectedSquareIndex = 0;
            currentSelectedSquarePoints_ = null;
            rectStabilizer_.Clear();

            currentBookShapePoints_ = null;
            currentBookShapePageType_ = -1;

            currentMarkerPoints_ = null;
            lastUpdateMarkerPointsTickCount_ = 0;
        }

        /// <summary>
        /// 矩形分割の初期値を設定する
        /// </summary>
        public void SetDefaultPreviewSquarePoints()
        {
            // The centre of the 640x480 frame. With the default size of 150 the corners are
            // (170,90), (470,90), (470,390) and (170,390), clockwise from top left with y pointing
            // down.
            int pipCenterX = 320;
            int pipCenterY = 240;
            ImageLib.CvPoint point = new ImageLib.CvPoint();

            point.x = pipCenterX - PREVIEW_SQUARESIZE_DEFUALT;
            point.y = pipCenterY - PREVIEW_SQUARESIZE_DEFUALT;
            // Whole structs are assigned into the existing array, which keeps its four-element
            // length.
            previewSquarePoints_[0] = point;

            point.x = pipCenterX + PREVIEW_SQUARESIZE_DEFUALT;
            point.y = pipCenterY - PREVIEW_SQUARESIZE_DEFUALT;
            previewSquarePoints_[1] = point;

            point.x = pipCenterX + PREVIEW_SQUARESIZE_DEFUALT;
            point.y = pipCenterY + PREVIEW_SQUARESIZE_DEFUALT;
            previewSquarePoints_[2] = point;

            point.x = pipCenterX - PREVIEW_SQUARESIZE_DEFUALT;
            point.y = pipCenterY + PREVIEW_SQUARESIZE_DEFUALT;
            previewSquarePoints_[3] = point;
        }

        /// <summary>
        /// OnePageモード時、Doc検出時の引数
        /// </summary>
        public struct DetectDocArgs
        {
            /// <summary>
            /// Corners passed to ImageLib.DetectForNormal and then copied into the result's square
            /// arrays.
            /// </summary>
            public ImageLib.CvPoint[] points_;
            /// <summary>
            /// True for a user correction, which updates only the result's current points.
            /// </summary>
            public bool isEdit_;
        }

        /// <summary>
        /// TwoPageモード時の引数
        /// </summary>
        public struct DetectBookArgs
        {
            /// <summary>
            /// Book shape points passed to ImageLib.CorrectDistortionForBook and copied into the
            /// result's book arrays.
            /// </summary>
            public ImageLib.CvPoint2D32f[] points_;
            /// <summary>
            /// Stored as the result's current page type, and also as its last detected page type
            /// when isEdit_ is false.
            /// </summary>
            public int pageType_;
            /// <summary>
            /// True for a user correction, which leaves the last detected shape untouched.
            /// </summary>
            public bool isEdit_;
        }

        /// <summary>
        /// 画像処理ライブラリの矩形検出パラメータ設定
        /// </summary>
        private ImageLib.SWANImageLibSettings imageLibSettings_;
    }
}
