using System.Windows;
using System.Windows.Media.Imaging;

namespace SWANApplication
{
    /// <summary>
    /// 인식된 면지 마커의 좌표를 전달하는 델리게이트
    /// </summary>
    /// <param name="points">인식된 좌표 배열</param>
    public delegate void DelegateMarkerDetected(ImageLib.DetectMarkerPoint[] points);

    /// <summary>
    /// 인식된 사각 마커의 좌표를 전달하는 델리게이트
    /// </summary>
    /// <param name="squares">인식된 좌표 배열</param>
    public delegate void DelegateSquareDetected(ImageLib.DetectedPoint[] squares);

    /// <summary>
    /// 원본 및 이진화 이미지의 갱신을 알리는 델리게이트
    /// </summary>
    /// <param name="source">갱신된 이미지</param>
    public delegate void DelegateFrameChanged(BitmapSource source);

    /// <summary>
    /// 도서 모양에 맞춘 커브 점 배열을 전달하는 델리게이트
    /// </summary>
    /// <param name="points">전달할 도서 좌표</param>
    public delegate void DelegateBookShapeDetected(ImageLib.CvPoint2D32f[] points, int pageType);
}
