/*
 * Declares the managed side of the native SWANImageLib.dll. Sequential structs packed to 8 bytes
 * mirror the library's point, rectangle and size types, and P/Invoke entry points cover square,
 * marker and book detection, perspective and distortion correction, and trimming. Callers pass
 * either a bitmap handle or ANSI file paths. Results come back through arrays marked [In, Out] or
 * through ref parameters. Initialize takes a settings block and Terminate takes none; the code
 * here keeps no managed state and enforces no order between calls.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using AxCAMAT1394OCXLib;
using SWANApplication;

namespace SWANApplication
{
  public static class ImageLib
  {
    /// <summary>
    /// Holds two 32-bit integer coordinates. Field order and Pack = 8 must match the native
    /// definition, because values are copied by position, not by name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct CvPoint
    {
      public Int32 x;
      public Int32 y;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct CvPoint2D32f
    {
      public Single x;
      public Single y;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct CvRect
    {
      public Int32 x;
      public Int32 y;
      public Int32 width;
      public Int32 height;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct CvSize
    {
      public Int32 width;
      public Int32 height;
    }

    /// <summary>
    /// Holds a fixed block of 40 points followed by a count, all marshalled inline. The native side
    /// therefore finds nPointCnt at a fixed offset after the 40 point slots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct DetectMarkerPoint
    {
      /// <summary>
      /// The managed array must be allocated with 40 elements before the struct is marshalled,
      /// because the inline slot has a fixed size.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
      public CvPoint[] point;
      public Int32 nPointCnt;
    }

    /// <summary>
    /// Holds four corner points per detected shape, in the element type that DetectSquareMulti
    /// fills.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct DetectedPoint
    {
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
      public CvPoint[] point4_;
    }
    /// <summary>
    /// Both equals Left | Right (1 | 2 = 3), so the values can be combined and tested as bit flags.
    /// </summary>
    public enum PageType
    {
        Left = 1,
        Right = 2,
        Both = 3,
    }
    /// <summary>
    /// Field order, types and sizes define the byte layout the native library reads, so adding,
    /// removing or reordering a field shifts every later offset. With Pack = 8, each Double starts
    /// on an 8-byte boundary, so padding can follow an Int32 placed before one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct SquareDetectionParams
    {
      public Int32 binResolution_;
      public Double perimeterAdjustment_;
      public CvPoint containedPosition_;
      public CvSize minimumSize_;
      public CvSize maximumSize_;
      public Int32 edgeBinThreshold_;
      public Int32 edgeGaussianFilterSize_;
      public Int32 debugPreviewWaitTime_;
      public Int32 docModeFindSquares_binResolution_;
      public Double docModeFindSquares_perimeterAdjustment_;
      public Double docModeFindSquares_cannyThreshold1_;
      public Double docModeFindSquares_cannyThreshold2_;
      public Int32 docModeFindSquares_cannyApertureSize_;
      public Int32 docModeFindSquares_edgeAvgBinThreshold_;
      public Int32 docModeFindSquares_smoothGaussianParam1_;
      public Int32 docModeFindSquares_smoothGaussianParam2_;
      public Int32 docModeFindSquares_smoothGaussianParam3_;
      public Int32 docModeFindSquares_smoothGaussianParam4_;
      public Double curvatureDistance_;
      public Double curvatureThreshold_;
      /// <summary>
      /// The explicit I4 marshalling matches the default for Int32 and keeps these two fields at 4
      /// bytes.
      /// </summary>
      [MarshalAs(UnmanagedType.I4)]
      public Int32 ignoreRangeX_;
      [MarshalAs(UnmanagedType.I4)]
      public Int32 ignoreRangeY_;
    }

    /// <summary>
    /// Wraps the detection parameters in one more struct, which Initialize receives by reference.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct SWANImageLibSettings
    {
      public SquareDetectionParams squareDetectionParams_;
    }

    [DllImport("SWANImageLib.dll", EntryPoint ="SW_Initialize",  CharSet = CharSet.Ansi)]
    public static extern Boolean Initialize(ref SWANImageLibSettings settings);

    [DllImport("SWANImageLib.dll", EntryPoint = "SW_Terminate", CharSet = CharSet.Ansi)]
    public static extern Boolean Terminate();

    /// <summary>
    /// points is copied in and back out, so the caller must allocate it at the size the native
    /// routine writes.
    /// </summary>
    [DllImport("SWANImageLib.dll", EntryPoint = "SW_DetectSquare", CharSet = CharSet.Ansi)]
    public static extern Boolean DetectSquare(IntPtr hBitmap,
                                              [In, Out] CvPoint[] points);

    /// <summary>
    /// count goes both ways by reference, and includedPoint is also passed by ref. Each element of
    /// points carries four corners.
    /// </summary>
    [DllImport("SWANImageLib.dll", EntryPoint = "SW_DetectSquareMulti", CharSet = CharSet.Ansi)]
    public static extern Boolean DetectSquareMulti(Int32 mode,
                                                   IntPtr hBitmap,
                                                   ref CvPoint includedPoint,
                                                   [In, Out] DetectedPoint[] points,
                                                   ref Int32 count);

    /// <summary>
    /// Paths are marshalled as ANSI strings, so characters outside the current code page may not
    /// survive the conversion.
    /// </summary>
    [DllImport("SWANImageLib.dll", EntryPoint = "SW_DetectForNormal", CharSet = CharSet.Ansi)]
    public static extern Boolean DetectForNormal(Int32 mode,
                                                 String srcPath,
                                                 String destPath,
                                                 CvPoint[] points);

    [DllImport("SWANImageLib.dll", EntryPoint = "SW_GetDetectedPointForNormal", CharSet = CharSet.Ansi)]
    public static extern Boolean GetDetectedPointForNormal(Int32 mode,
                                                           [In, Out] CvPoint[] points);

    [DllImport("SWANImageLib.dll", EntryPoint = "SW_PerspectiveForMarker", CharSet = CharSet.Ansi)]
    public static extern Boolean PerspectiveForMarker(String srcPath,
                                                      String destPath);

    [DllImport("SWANImageLib.dll", EntryPoint = "SW_DetectForMarker", CharSet = CharSet.Ansi)]
    public static extern Boolean DetectForMarker(DetectMarkerPoint[] points,
                                                 Int32 count,
                                                 String srcPath,
                                                 String destPath,
                                                 String maskDestPath);

    /// <summary>
    /// As with DetectSquareMulti, count goes both ways by ref. Each returned element carries its
    /// own 40-slot array, which must be allocated before the call.
    /// </summary>
    [DllImport("SWANImageLib.dll", EntryPoint = "SW_DetectMarkerForPreview", CharSet = CharSet.Ansi)]
    public static extern Boolean DetectMarkerForPreview(IntPtr hBitmap,
                                                        [In, Out] DetectMarkerPoint[] points,
                                                        ref Int32 count);
    
   /// <summary>
   /// pageType is a raw Int32 passed by ref rather than a PageType, so callers cast it to compare
   /// against the enum.
   /// </summary>
   [DllImport("SWANImageLib.dll", EntryPoint = "SW_DetectBookForPreview", CharSet = CharSet.Ansi)]
   public static extern Boolean DetectBookForPreview(IntPtr hBitmap,
                                                     ref CvPoint includedPoint,
                                                     [In, Out] CvPoint2D32f[] points,
                                                     ref Int32 pageType);

   [DllImport("SWANImageLib.dll", EntryPoint = "SW_GetDefaultBookPoints", CharSet = CharSet.Ansi)]
   public static extern Boolean GetDefaultBookPoints([In, Out] CvPoint2D32f[] points);

   [DllImport("SWANImageLib.dll", EntryPoint = "SW_DetectBook", CharSet = CharSet.Ansi)]
   public static extern Boolean DetectBook(String srcPath,
                                           ref CvPoint includedPoint,
                                           [In, Out] CvPoint2D32f[] points,
                                           ref Int32 pageType);
    
   /// <summary>
   /// Here pageType goes in by value, while points is copied in and back out.
   /// </summary>
   [DllImport("SWANImageLib.dll", EntryPoint = "SW_CorrectDistortionForBook", CharSet = CharSet.Ansi)]
   public static extern Boolean CorrectDistortionForBook(Int32 pageType,
                                                         String srcPath,
                                                         String destPath,
                                                         [In, Out] CvPoint2D32f[] points);

  [DllImport("SWANImageLib.dll", EntryPoint = "SW_ClearDetectImagesForAvarage", CharSet = CharSet.Ansi)]
  public static extern Boolean ClearDetectImagesForAvarage();

	/// <summary>
	/// Private, so it is reached only through the two wrappers below. Each wrapper fills one of the
	/// first two path arguments and passes null for the others.
	/// </summary>
	[DllImport("SWANImageLib.dll", EntryPoint = "SW_Trimming", CharSet = CharSet.Ansi)]
	private static extern Boolean Trimming(String pathOrg,
											String pathMask,
											String pathDst);

	/// <summary>
	/// Sends the path as pathOrg, with a null mask and a null destination.
	/// </summary>
	public static Boolean PostProcessImageForNormal(String pathImg)
	{
		return Trimming(pathImg, null, null);
	}
	/// <summary>
	/// Sends the path in the pathMask slot instead, with a null original and a null destination.
	/// </summary>
	public static Boolean PostProcessImageForMarker(String pathImg)
	{
		return Trimming(null, pathImg, null);
	}

   /// <summary>
   /// Left-page values lie in 0..45 and right-page values in 65..110, so an array indexed with them
   /// needs at least 111 elements.
   /// </summary>
   public const Int32 PTIDX_LPAGE_LT = 45;
   public const Int32 PTIDX_LPAGE_RT = 30;
   public const Int32 PTIDX_LPAGE_LB = 0;
   public const Int32 PTIDX_LPAGE_RB = 15;

   /// <summary>
   /// Holds the right-page set. Within each page the values rise in steps of 15 in the order LB,
   /// RB, RT, LT.
   /// </summary>
   public const Int32 PTIDX_RPAGE_LT = 110;
   public const Int32 PTIDX_RPAGE_RT = 95;
   public const Int32 PTIDX_RPAGE_LB = 65;
   public const Int32 PTIDX_RPAGE_RB = 80;
  }
}
