/*
 * Drives the camera ActiveX control. It selects the first IIDC source, starts and stops input,
 * saves stills, and sends exposure, focus, flicker and picture settings, most of them only while
 * input is started. Every call that touches the control goes through OnControlThread, which
 * marshals it onto the thread that owns the hidden host form. Each Sync event saves the current
 * frame to a BMP file. A BackgroundWorker then scales that frame and, when IsDetecting is set,
 * runs the detector chosen by Mode; its completion handler passes the image and the results to the
 * registered delegates. While one frame is being processed, later Syncs are dropped. StartInput
 * records the first settings it sees, and ResetPropertiesDefault restores those.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Media.Imaging;
using CAMAT1394OCXLib;
using SWANApplication.Views;

namespace SWANApplication
{
    /// <summary>
    /// カメラのActiveXコントロールを操作するクラス
    /// フレームの通知、プレビュー画像の物体検出、静止画の保存、カメラの画質設定を行う
    /// カメラへの設定は入力を開始している間だけ送る
    /// </summary>
    public class Camera
    {
        /// <summary>
        /// プレビュー画像の一時ファイル名
        /// </summary>
        public const string TEMP_PREVIEW_FILENAME = "__PREVIEW__.bmp";

        /// <summary>
        /// プレビュー画像で一度に検出する矩形・マーカーの最大数
        /// </summary>
        private const int DETECT_COUNT_MAX = 10;

        /// <summary>
        /// マーカー1つあたりの点の数
        /// </summary>
        private const int MARKER_POINT_MAX = 40;

        // カメラ制御の項目と指定（DirectShowのCameraControlProperty / VideoProcAmpProperty）
        private const int CAMERACONTROL_EXPOSURE = 4;
        /// <summary>
        /// Focus uses the same property id for the region-based autofocus in DoDynamicAF and for
        /// the auto/manual switch in DoAutoFocus.
        /// </summary>
        private const int CAMERACONTROL_FOCUS = 6;
        /// <summary>
        /// Flag values for CameraControlSet; DoDynamicAE and DoDynamicAF always pass the auto flag
        /// together with their region value.
        /// </summary>
        private const int CAMERACONTROL_FLAGS_AUTO = 1;
        private const int CAMERACONTROL_FLAGS_MANUAL = 2;
        /// <summary>
        /// VideoProcAmp property id for the power-line frequency, set by DoAntiFlicker with the
        /// manual flag.
        /// </summary>
        private const int VIDEOPROCAMP_POWERLINE_FREQUENCY = 13;
        private const int POWERLINE_FREQUENCY_50HZ = 1;
        private const int POWERLINE_FREQUENCY_60HZ = 2;

        /// <summary>
        /// アンチフリッカーの動作周波数
        /// </summary>
        public enum CameraAntiFlickerType
        {
            Anti50Hz,
            Anti60Hz,
        }

        /// <summary>
        /// カメラの画質設定（設定画面のキャンセルで元に戻す値）
        /// </summary>
        public class CameraProperties
        {
            public int Brightness;
            public bool BrightnessAuto;
            public int Shutter;
            public bool ShutterAuto;
            public int Hue;
            public bool HueAuto;
            public int Saturation;
            public bool SaturationAuto;
            public int Sharpness;
            public bool SharpnessAuto;
            public int Gamma;
            public bool GammaAuto;
            public int AutoExposure;
            public bool AutoExposureAuto;
            public CameraAntiFlickerType AntiFlicker = CameraAntiFlickerType.Anti60Hz;
            /// <summary>
            /// Set by GetCurrentProperties. SetProperties ignores an instance where this is false,
            /// so a never-filled object changes nothing on the camera.
            /// </summary>
            public bool IsValid;
        }

        /// <summary>
        /// ActiveXコントロールのホスト
        /// </summary>
        public CamAtOCX camAtOCX_;

        /// <summary>
        /// アプリの一時ファイルのパス
        /// </summary>
        public string AppTempPath { get; set; }

        /// <summary>
        /// 撮影モード（プレビューで使用する検出処理）
        /// </summary>
        public Model.PhotoMode Mode { get; set; }

        /// <summary>
        /// 映像入力を開始しているか
        /// </summary>
        public bool IsInputStarted { get; private set; }

        /// <summary>
        /// プレビュー画像で物体検出を行うか
        /// </summary>
        public bool IsDetecting { get; set; }

        /// <summary>
        /// ユーザーが指定した、検出物体に含まれる点（640x480の座標系）
        /// </summary>
        public ImageLib.CvPoint IncludedPoint { get; set; }

        /// <summary>
        /// Each delegate is optional; the completion handler in OnSync skips any that is null.
        /// </summary>
        private DelegateFrameChanged frameChanged_;
        private DelegateSquareDetected squareDetected_;
        private DelegateBookShapeDetected bookShapeDetected_;
        private DelegateMarkerDetected markerDetected_;

        /// <summary>
        /// プレビュー画像の処理中はtrue（その間のフレームは捨てる）
        /// </summary>
        private bool isProcessingFrame_;

        /// <summary>
        /// 最後に設定した自動露出の値
        /// </summary>
        private int lastDynamicAE_ = -1;

        /// <summary>
        /// 最後に設定したアンチフリッカーの動作周波数
        /// </summary>
        private CameraAntiFlickerType antiFlicker_ = CameraAntiFlickerType.Anti60Hz;

        /// <summary>
        /// 最初に入力を開始した時の画質設定（既定値に戻す値）
        /// </summary>
        private CameraProperties defaultProperties_ = new CameraProperties();

        /// <summary>
        /// Shortcut to the ActiveX control inside the host form; only valid until Dispose disposes
        /// the host.
        /// </summary>
        private AxCAMAT1394OCXLib.AxCamAt1394 Ocx
        {
            get { return camAtOCX_.axCamAt13941; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Camera()
        {
            // Preview detection starts in OnePage mode until a caller sets Mode.
            Mode = Model.PhotoMode.OnePage;
            // Creating the host form here means the control belongs to the thread that constructs
            // Camera, and OnControlThread later marshals calls back to that thread.
            camAtOCX_ = new CamAtOCX();
            Ocx.Sync += OnSync;
            Ocx.DeviceLost += OnDeviceLost;
        }

        /// <summary>
        /// 保持しているリソースを解放する
        /// </summary>
        public void Dispose()
        {
            // Input is stopped before the handlers are removed and the host is disposed, because
            // the control is unusable once the host is gone.
            StopInput();
            Ocx.Sync -= OnSync;
            Ocx.DeviceLost -= OnDeviceLost;
            camAtOCX_.Dispose();
        }

        /// <summary>
        /// カメラを探し、見つかったカメラを入力元にする
        /// </summary>
        /// <returns>カメラがあればtrue</returns>
        public bool EnumrateCamera()
        {
            return OnControlThread(() =>
            {
                // Only the first IIDC source (index 0) is ever chosen; with none, false is
                // returned and the current source is left unchanged.
                if (Ocx.get_InputSourcesCount(InputSourceType.INPUT_IIDC) <= 0)
                {
                    return false;
                }
                Ocx.set_CurrentInputSource(InputSourceType.INPUT_IIDC, Ocx.get_InputSourceName(InputSourceType.INPUT_IIDC, 0));
                return true;
            });
        }

        /// <summary>
        /// 映像入力を開始する
        /// </summary>
        /// <returns>成功したらtrue</returns>
        public bool StartInput()
        {
            return OnControlThread(() =>
            {
                // Starting twice is harmless: the second call just reports the current state.
                if (!IsInputStarted)
                {
                    // The preview path is set before input starts, so the BMP that OnSync saves
                    // and the worker reads is at AppTempPath plus the preview name.
                    Ocx.ImageFileName = AppTempPath + TEMP_PREVIEW_FILENAME;
                    // The control reports success as 0; any other return leaves IsInputStarted
                    // false.
                    IsInputStarted = (Ocx.StartInput(false) == 0);
                    // Defaults are captured only on the first successful start. Once IsValid is
                    // true they are never read again, so later restarts keep the original values.
                    if (IsInputStarted && !defaultProperties_.IsValid)
                    {
                        GetCurrentProperties(ref defaultProperties_);
                    }
                }
                return IsInputStarted;
            });
        }

        /// <summary>
        /// 映像入力を停止する
        /// </summary>
        /// <returns>成功したらtrue</returns>
        public bool StopInput()
        {
            return OnControlThread(() =>
            {
                if (IsInputStarted)
                {
                    // If the control refuses to stop, IsInputStarted stays true and false is
                    // returned, so a later StopInput can try again.
                    if (Ocx.StopInput() != 0)
                    {
                        return false;
                    }
                    IsInputStarted = false;
                    // Forgetting the last region makes the first DoDynamicAE after the next start
                    // reach the camera even with the same value.
                    lastDynamicAE_ = -1;
                }
                return true;
            });
        }

        /// <summary>
        /// 新しいフレームを受け取るデリゲートを設定する（UIスレッドで呼ばれる）
        /// </summary>
        public void SetDelegateFrameChange(DelegateFrameChanged frameChanged)
        {
            frameChanged_ = frameChanged;
        }

        /// <summary>
        /// OnePageモードで検出した矩形を受け取るデリゲートを設定する
        /// </summary>
        public void SetDelegateSquareDetected(DelegateSquareDetected squareDetected)
        {
            squareDetected_ = squareDetected;
        }

        /// <summary>
        /// TwoPageモードで検出した冊子形状を受け取るデリゲートを設定する
        /// </summary>
        public void SetDelegateBookShapeDetected(DelegateBookShapeDetected bookShapeDetected)
        {
            bookShapeDetected_ = bookShapeDetected;
        }

        /// <summary>
        /// Markerモードで検出したマーカーを受け取るデリゲートを設定する
        /// </summary>
        public void SetDelegateMarkerDetected(DelegateMarkerDetected markerDetected)
        {
            markerDetected_ = markerDetected;
        }

        /// <summary>
        /// 現在のフレームを静止画としてJPEGファイルに保存する
        /// </summary>
        /// <param name="path">保存先のパス</param>
        /// <returns>成功したらtrue</returns>
        public bool SaveStillImage(string path)
        {
            return OnControlThread(() =>
            {
                // Without input there is no frame to save.
                if (!IsInputStarted)
                {
                    return false;
                }
                // ImageFileName is pointed at the target only for this save and then set back to
                // the preview path whether or not the save succeeded, so the next OnSync still
                // writes the preview file.
                Ocx.ImageFileName = path;
                Ocx.JpegMode = JpegModeType.JPEGMODE_BASELINE;
                Ocx.JpegQuality = (short)PhotographResult.JPEG_QUALITY_HIGH;
                bool ret = (Ocx.SaveAsJpegFile() == 0);
                Ocx.ImageFileName = AppTempPath + TEMP_PREVIEW_FILENAME;
                return ret;
            });
        }

        /// <summary>
        /// 自動露出の評価領域を設定する
        /// </summary>
        /// <param name="dynamicAE">評価領域（上位から開始セルX,Y、セル数X,Yの4ビットずつ）</param>
        /// <param name="isForceSetValue">前回と同じ値でも設定する場合はtrue</param>
        public void DoDynamicAE(int dynamicAE, bool isForceSetValue)
        {
            // A repeated value is skipped unless forced. Because lastDynamicAE_ starts at -1 and
            // is reset to -1, the first region sent after a start always passes this check, unless
            // the region itself is -1.
            if (!IsInputStarted || (!isForceSetValue && dynamicAE == lastDynamicAE_))
            {
                return;
            }
            OnControlThread(() => Ocx.CameraControlSet(CAMERACONTROL_EXPOSURE, dynamicAE, CAMERACONTROL_FLAGS_AUTO));
            // Recorded after the send, regardless of the control's return value, so a rejected
            // value is not resent unless forced.
            lastDynamicAE_ = dynamicAE;
        }

        /// <summary>
        /// 自動焦点の評価領域を設定して焦点を合わせる
        /// </summary>
        /// <param name="dynamicAF">評価領域（上位から開始セルX,Y、セル数X,Yの4ビットずつ）</param>
        public void DoDynamicAF(int dynamicAF)
        {
            if (!IsInputStarted)
            {
                return;
            }
            // Unlike DoDynamicAE, every call is sent, even with the same region as before.
            OnControlThread(() => Ocx.CameraControlSet(CAMERACONTROL_FOCUS, dynamicAF, CAMERACONTROL_FLAGS_AUTO));
        }

        /// <summary>
        /// 自動焦点と固定焦点を切り替える
        /// </summary>
        /// <param name="isAuto">自動焦点にする場合はtrue</param>
        public void DoAutoFocus(bool isAuto)
        {
            if (!IsInputStarted)
            {
                return;
            }
            OnControlThread(() =>
            {
                int value = 0;
                int flags = 0;
                // The current focus value is read first so switching between auto and manual keeps
                // the lens position; only the flag changes.
                Ocx.CameraControlGet(CAMERACONTROL_FOCUS, ref value, ref flags);
                return Ocx.CameraControlSet(CAMERACONTROL_FOCUS, value, isAuto ? CAMERACONTROL_FLAGS_AUTO : CAMERACONTROL_FLAGS_MANUAL);
            });
        }

        /// <summary>
        /// アンチフリッカーの動作周波数を設定する
        /// </summary>
        public void DoAntiFlicker(CameraAntiFlickerType type)
        {
            // The type is remembered even when input is not started. GetCurrentProperties reports
            // it, so a choice made before starting is not lost from the saved settings.
            antiFlicker_ = type;
            if (!IsInputStarted)
            {
                return;
            }
            // Example: Anti50Hz maps to POWERLINE_FREQUENCY_50HZ. Any other value, that is
            // Anti60Hz, maps to the 60 Hz setting.
            int frequency = (type == CameraAntiFlickerType.Anti50Hz) ? POWERLINE_FREQUENCY_50HZ : POWERLINE_FREQUENCY_60HZ;
            OnControlThread(() => Ocx.VideoProcAmpSet(VIDEOPROCAMP_POWERLINE_FREQUENCY, frequency, CAMERACONTROL_FLAGS_MANUAL));
        }

        /// <summary>
        /// 現在の画質設定を取得する
        /// </summary>
        public void GetCurrentProperties(ref CameraProperties properties)
        {
            // A ref parameter cannot be captured by a lambda in C#, so the same object is reached
            // through a local copy of the reference.
            CameraProperties p = properties;
            OnControlThread(() =>
            {
                // Only features the camera reports as available are read. Fields for unavailable
                // features keep whatever the caller's object held before.
                if (Ocx.IidcBrightnessAvailable) { p.Brightness = Ocx.IidcBrightnessValue; p.BrightnessAuto = Ocx.IidcBrightnessAuto; }
                if (Ocx.IidcShutterAvailable) { p.Shutter = Ocx.IidcShutterValue; p.ShutterAuto = Ocx.IidcShutterAuto; }
                if (Ocx.IidcHueAvailable) { p.Hue = Ocx.IidcHueValue; p.HueAuto = Ocx.IidcHueAuto; }
                if (Ocx.IidcSaturationAvailable) { p.Saturation = Ocx.IidcSaturationValue; p.SaturationAuto = Ocx.IidcSaturationAuto; }
                if (Ocx.IidcSharpnessAvailable) { p.Sharpness = Ocx.IidcSharpnessValue; p.SharpnessAuto = Ocx.IidcSharpnessAuto; }
                if (Ocx.IidcGammaAvailable) { p.Gamma = Ocx.IidcGammaValue; p.GammaAuto = Ocx.IidcGammaAuto; }
                if (Ocx.IidcAutoExposureAvailable) { p.AutoExposure = Ocx.IidcAutoExposureValue; p.AutoExposureAuto = Ocx.IidcAutoExposureAuto; }
                return true;
            });
            // Anti-flicker is not read from the camera; it is the last type given to
            // DoAntiFlicker, or 60 Hz if none was given.
            p.AntiFlicker = antiFlicker_;
            p.IsValid = true;
        }

        /// <summary>
        /// 画質設定をカメラに適用する（取得していない設定は適用しない）
        /// </summary>
        public void SetProperties(CameraProperties properties)
        {
            // Settings never captured, or a camera that is not running, leave everything
            // unchanged, including the anti-flicker type.
            if (!properties.IsValid || !IsInputStarted)
            {
                return;
            }
            OnControlThread(() =>
            {
                // The auto flag is written first. The stored value is written only in manual mode,
                // since in auto mode the camera chooses its own value.
                if (Ocx.IidcBrightnessAvailable) { Ocx.IidcBrightnessAuto = properties.BrightnessAuto; if (!properties.BrightnessAuto) Ocx.IidcBrightnessValue = properties.Brightness; }
                if (Ocx.IidcShutterAvailable) { Ocx.IidcShutterAuto = properties.ShutterAuto; if (!properties.ShutterAuto) Ocx.IidcShutterValue = properties.Shutter; }
                if (Ocx.IidcHueAvailable) { Ocx.IidcHueAuto = properties.HueAuto; if (!properties.HueAuto) Ocx.IidcHueValue = properties.Hue; }
                if (Ocx.IidcSaturationAvailable) { Ocx.IidcSaturationAuto = properties.SaturationAuto; if (!properties.SaturationAuto) Ocx.IidcSaturationValue = properties.Saturation; }
                if (Ocx.IidcSharpnessAvailable) { Ocx.IidcSharpnessAuto = properties.SharpnessAuto; if (!properties.SharpnessAuto) Ocx.IidcSharpnessValue = properties.Sharpness; }
                if (Ocx.IidcGammaAvailable) { Ocx.IidcGammaAuto = properties.GammaAuto; if (!properties.GammaAuto) Ocx.IidcGammaValue = properties.Gamma; }
                if (Ocx.IidcAutoExposureAvailable) { Ocx.IidcAutoExposureAuto = properties.AutoExposureAuto; if (!properties.AutoExposureAuto) Ocx.IidcAutoExposureValue = properties.AutoExposure; }
                return true;
            });
            // Anti-flicker goes through DoAntiFlicker so antiFlicker_ also records the restored
            // type.
            DoAntiFlicker(properties.AntiFlicker);
        }

        /// <summary>
        /// 画質設定を最初に入力を開始した時の値に戻す
        /// </summary>
        public void ResetPropertiesDefault()
        {
            // Does nothing until StartInput has succeeded once, because defaultProperties_ is not
            // valid before that.
            SetProperties(defaultProperties_);
        }

        /// <summary>
        /// コントロールを作成したスレッドで処理を実行する
        /// </summary>
        private T OnControlThread<T>(Func<T> action)
        {
            // InvokeRequired is true when the caller is not on the thread that created the host
            // form's handle. Invoke then runs the function there synchronously and returns its
            // result as object, which is cast back to T.
            if (camAtOCX_.InvokeRequired)
            {
                return (T)camAtOCX_.Invoke(action);
            }
            return action();
        }

        /// <summary>
        /// カメラが外れた時は入力を終了する
        /// </summary>
        private void OnDeviceLost(object sender, EventArgs e)
        {
            // No call is made to the control here; the flag is simply cleared so settings and
            // frames stop until StartInput succeeds again.
            IsInputStarted = false;
            lastDynamicAE_ = -1;
        }

        /// <summary>
        /// フレームの更新通知：フレームを一時ファイルに保存し、別スレッドで読み込みと物体検出を行う
        /// </summary>
        private void OnSync(object sender, EventArgs e)
        {
            // Frames arriving while an earlier one is still being scaled or detected are dropped
            // rather than queued, so at most one worker runs at a time.
            if (!IsInputStarted || isProcessingFrame_)
            {
                return;
            }
            string path = AppTempPath + TEMP_PREVIEW_FILENAME;
            // A failed save leaves isProcessingFrame_ false, so the next Sync tries again.
            if (Ocx.SaveAsBmpFile() != 0)
            {
                return;
            }
            isProcessingFrame_ = true;

            // Mode, IsDetecting and IncludedPoint are copied before the worker starts, so changes
            // made while the frame is processed apply only from the next frame; the completion
            // handler uses the same copies to pick the delegate.
            Model.PhotoMode mode = Mode;
            bool isDetecting = IsDetecting;
            ImageLib.CvPoint includedPoint = IncludedPoint;
            // These locals are filled by DoWork and read by RunWorkerCompleted, which runs only
            // after DoWork has finished.
            Bitmap frame = null;
            ImageLib.DetectedPoint[] squares = null;
            ImageLib.CvPoint2D32f[] bookPoints = null;
            int pageType = -1;
            ImageLib.DetectMarkerPoint[] markers = null;

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (_sender, _e) =>
            {
                // An unreadable file leaves frame null, and the completion handler then reports
                // nothing for this Sync.
                Bitmap original = ImageHelper.createBitmapFromFile(path);
                if (original == null)
                {
                    return;
                }
                // 物体検出の座標系（640x480）に合わせる
                frame = new Bitmap(original, BookShapeHelper.MASTER_SHAPE_WIDTH, BookShapeHelper.MASTER_SHAPE_HEIGHT);
                // The resized copy is independent of the loaded bitmap, so the original can be
                // freed at once.
                original.Dispose();
                if (isDetecting)
                {
                    // GetHbitmapのGDIビットマップは呼び出し側が解放する
                    IntPtr hBitmap = frame.GetHbitmap();
                    switch (mode)
                    {
                        case Model.PhotoMode.OnePage:
                            // Each detector returns null when nothing is found, and the completion
                            // handler passes that null on to its delegate.
                            squares = DetectSquares(hBitmap, includedPoint);
                            break;
                        case Model.PhotoMode.TwoPage:
                            bookPoints = DetectBookShape(hBitmap, includedPoint, out pageType);
                            break;
                        case Model.PhotoMode.Marker:
                            markers = DetectMarkers(hBitmap);
                            break;
                    }
                    // The GDI bitmap is released after the detector has used it; the managed frame
                    // is kept for display.
                    Win32API.DeleteObject(hBitmap);
                }
            };
            worker.RunWorkerCompleted += (_sender, _e) =>
            {
                // Cleared first, so a frame that produced nothing does not block the frames that
                // follow.
                isProcessingFrame_ = false;
                if (frame == null)
                {
                    return;
                }
                // The WPF BitmapSource is built before the GDI+ bitmap is disposed; once disposed,
                // frame is not used again.
                BitmapSource source = ImageHelper.createBitmapSourceFromBitmap(frame, RotateFlipType.RotateNoneFlipNone);
                frame.Dispose();
                if (frameChanged_ != null && source != null)
                {
                    frameChanged_(source);
                }
                // Without detection only the image is delivered; no detection delegate is called,
                // not even with null.
                if (!isDetecting)
                {
                    return;
                }
                switch (mode)
                {
                    case Model.PhotoMode.OnePage:
                        if (squareDetected_ != null) squareDetected_(squares);
                        break;
                    case Model.PhotoMode.TwoPage:
                        if (bookShapeDetected_ != null) bookShapeDetected_(bookPoints, pageType);
                        break;
                    case Model.PhotoMode.Marker:
                        if (markerDetected_ != null) markerDetected_(markers);
                        break;
                }
            };
            // BackgroundWorker raises RunWorkerCompleted through the synchronization context that
            // was current when RunWorkerAsync was called.
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 矩形を検出する（見つからなければnull）
        /// </summary>
        private static ImageLib.DetectedPoint[] DetectSquares(IntPtr hBitmap, ImageLib.CvPoint includedPoint)
        {
            // Ten slots, each with a four-point array allocated here, because the library writes
            // into the caller's arrays.
            ImageLib.DetectedPoint[] points = new ImageLib.DetectedPoint[DETECT_COUNT_MAX];
            for (int i = 0; i < points.Length; i++)
            {
                points[i].point4_ = new ImageLib.CvPoint[4];
            }
            // count goes in as the number of slots and comes back as the number found. Example: 3
            // squares found gives a three-element array from Take(3). A failed call or 0 squares
            // gives null.
            int count = points.Length;
            if (!ImageLib.DetectSquareMulti(0, hBitmap, ref includedPoint, points, ref count) || count <= 0)
            {
                return null;
            }
            return points.Take(count).ToArray();
        }

        /// <summary>
        /// 冊子形状を検出する（見つからなければnull、ページタイプは-1）
        /// </summary>
        private static ImageLib.CvPoint2D32f[] DetectBookShape(IntPtr hBitmap, ImageLib.CvPoint includedPoint, out int pageType)
        {
            // The buffer holds MASTER_POINTS_MAX points and is returned whole; pageType tells
            // which pages it describes.
            ImageLib.CvPoint2D32f[] points = new ImageLib.CvPoint2D32f[BookShapeHelper.MASTER_POINTS_MAX];
            pageType = -1;
            if (!ImageLib.DetectBookForPreview(hBitmap, ref includedPoint, points, ref pageType))
            {
                // Reset after a failure, because the library may have written a page type before
                // reporting failure.
                pageType = -1;
                return null;
            }
            return points;
        }

        /// <summary>
        /// マーカーを検出する（見つからなければnull）
        /// </summary>
        private static ImageLib.DetectMarkerPoint[] DetectMarkers(IntPtr hBitmap)
        {
            // Each marker slot gets its own 40-point array before the call.
            ImageLib.DetectMarkerPoint[] points = new ImageLib.DetectMarkerPoint[DETECT_COUNT_MAX];
            for (int i = 0; i < points.Length; i++)
            {
                points[i].point = new ImageLib.CvPoint[MARKER_POINT_MAX];
            }
            // Same capacity/result convention as DetectSquares: found markers are trimmed with
            // Take(count), and none gives null.
            int count = points.Length;
            if (!ImageLib.DetectMarkerForPreview(hBitmap, points, ref count) || count <= 0)
            {
                return null;
            }
            return points.Take(count).ToArray();
        }
    }
}
