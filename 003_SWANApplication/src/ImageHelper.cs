/*
 * Converts images between GDI+ Bitmaps, WPF BitmapSources and HBITMAP handles, loads and saves
 * them, and applies pixel operations such as grayscale, gamma, brightness/contrast and clip
 * masking. Every method returning a Bitmap or BitmapSource builds a new object that the caller
 * then owns. Several methods report failure by returning null, false or Size.Empty instead of
 * throwing. The clip-mask path runs in order: createClipMaskFromFile turns a mask file into an
 * opaque/transparent 32bpp ARGB mask, applyClipMask uses that alpha to make source pixels
 * transparent, and saveIntegratedImageToPNG copies both inputs, runs applyClipMask and writes a
 * PNG that keeps the alpha.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.IO;
using System.Diagnostics;
using System.Linq;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace SWANApplication
{
    public static class ImageHelper
    {
        /// <summary>
        /// Values above max become max, and values at or below min become min. The min test runs
        /// second, so it wins when min &gt; max. For example, clamp(5, 0, 3) gives 3, clamp(-1, 0,
        /// 3) gives 0, and clamp(5, 10, 3) gives 10.
        /// </summary>
        public static T clamp<T>(T value, T min, T max) where T : IComparable<T>
        {
            T result = value;
            if (value.CompareTo(max) > 0)
            {
                result = max;
            }
            if (value.CompareTo(min) <= 0)
            {
                result = min;
            }
            return result;
        }

        /// <summary>
        /// Returns the smallest axis-aligned rectangle holding every point. For example, the points
        /// (1,2) and (4,7) give Rect(1, 2, 3, 5). A null list yields Rect.Empty, but an empty list
        /// makes Min throw InvalidOperationException.
        /// </summary>
        public static Rect getBounding(System.Collections.Generic.List<System.Windows.Point> points)
        {
            if (points == null)
            {
                return Rect.Empty;
            }
            double left = points.Min(p => p.X);
            double top = points.Min(p => p.Y);
            double right = points.Max(p => p.X);
            double bottom = points.Max(p => p.Y);
            double width = right - left;
            double height = bottom - top;
            return new Rect(left, top, width, height);
        }

        /// <summary>
        /// Picks the smaller of the two axis ratios, so the scaled source fits inside the target
        /// and keeps its aspect ratio. For example, a 200x100 source into a 50x50 target gives
        /// scaleX 0.25 and scaleY 0.5, so the result is 0.25. If either width or height already
        /// equals the target, the result stays 1.
        /// </summary>
        public static double getScalingFactorProportionally(System.Drawing.SizeF srcSize, System.Drawing.SizeF targetSize)
        {
            Trace.Assert(srcSize.Width != 0 && srcSize.Height != 0);
            double scale = 1;
            if (srcSize.Width != targetSize.Width && srcSize.Height != targetSize.Height)
            {
                double scaleX = targetSize.Width / srcSize.Width;
                double scaleY = targetSize.Height / srcSize.Height;
                if (scaleX < scaleY)
                {
                    scale = scaleX;
                }
                else
                {
                    scale = scaleY;
                }
            }
            return scale;
        }

        /// <summary>
        /// Applies the same fit-inside scale as getScalingFactorProportionally, then forces each
        /// side to at least 1. For example, 1000x5 into 100x50 gives scale 0.1, which makes 100x0.5
        /// and then 100x1.
        /// </summary>
        public static System.Drawing.SizeF getScalingSizeProportionally(System.Drawing.SizeF srcSize, System.Drawing.SizeF targetSize)
        {
            Trace.Assert(srcSize.Width != 0 && srcSize.Height != 0);
            SizeF newSize = new SizeF();
            double scale = 1;
            double newWidth = srcSize.Width;
            double newHeight = srcSize.Height;
            if (srcSize.Width != targetSize.Width && srcSize.Height != targetSize.Height)
            {
                double scaleX = targetSize.Width / srcSize.Width;
                double scaleY = targetSize.Height / srcSize.Height;
                if (scaleX < scaleY)
                {
                    scale = scaleX;
                }
                else
                {
                    scale = scaleY;
                }
                newWidth = srcSize.Width * scale;
                newHeight = srcSize.Height * scale;
            }
            if (newWidth < 1)
            {
                newWidth = 1;
            }
            if (newHeight < 1)
            {
                newHeight = 1;
            }
            newSize.Width = (float)newWidth;
            newSize.Height = (float)newHeight;
            return newSize;
        }

        /// <summary>
        /// Returns null on any exception, such as a missing file or undecodable data.
        /// </summary>
        public static Bitmap createBitmapFromFile(string path)
        {
            Bitmap dstBitmap = null;
            FileStream streamIn = null;
            try
            {
                // The extra share flags let other processes keep writing, renaming or deleting the
                // file while it is read.
                streamIn = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete);
                if (streamIn != null)
                {
                    // A GDI+ image decoded from a stream needs that stream for its whole lifetime.
                    // The copy made on the next line removes that need, so the stream can be
                    // closed before returning.
                    Bitmap srcBitmap = (Bitmap)Bitmap.FromStream(streamIn);
                    if (srcBitmap != null)
                    {
                        dstBitmap = new Bitmap(srcBitmap);
                        srcBitmap.Dispose();
                    }
                    streamIn.Close();
                }
            }
            catch (Exception)
            {
                dstBitmap = null;
            }
            return dstBitmap;
        }

        /// <summary>
        /// Every output pixel gets B=G=R set to a luminance weighted 0.11 blue, 0.59 green and 0.30
        /// red. The source must not be locked elsewhere, because this method locks its bits.
        /// </summary>
        public static Bitmap createGrayscaleBitmap(Bitmap srcBitmap)
        {
            Trace.Assert(srcBitmap != null);
            Bitmap dstBitmap = new Bitmap(srcBitmap.Width, srcBitmap.Height);
            // Both bitmaps are locked as 24bpp BGR whatever their real format, so GDI+ converts on
            // lock and unlock. This lets the loop step a fixed 3 bytes per pixel.
            BitmapData srcData = srcBitmap.LockBits(new Rectangle(0, 0, srcBitmap.Width, srcBitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData dstData = dstBitmap.LockBits(new Rectangle(0, 0, srcBitmap.Width, srcBitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            unsafe
            {
                int ps = 3;
                for (int y = 0; y < srcBitmap.Height; y++)
                {
                    byte* pSrc = (byte*)srcData.Scan0 + (y * srcData.Stride);
                    byte* pDst = (byte*)dstData.Scan0 + (y * dstData.Stride);
                    for (int x = 0; x < srcBitmap.Width; x++)
                    {
                        // The bytes are read in B, G, R order, and the weights sum to 1.0, so the
                        // result never exceeds 255. For example, pure red (B0 G0 R255) gives 76.5,
                        // which truncates to 76.
                        byte val = (byte)((*(pSrc + x * ps + 0)) * 0.11 + (*(pSrc + (x * ps + 1))) * 0.59 + (*(pSrc + (x * ps + 2))) * 0.30);
                        *(pDst + x * ps + 0) = val;  // B
                        *(pDst + (x * ps + 1)) = val;  // G
                        *(pDst + (x * ps + 2)) = val;  // R
                    }
                }
            }
            // Unlocking the destination writes the converted pixels back into dstBitmap, and the
            // bitmap is not usable until then.
            dstBitmap.UnlockBits(dstData);
            srcBitmap.UnlockBits(srcData);
            return dstBitmap;
        }

        /// <summary>
        /// Resizes only when both width and height differ from the request. If either one matches,
        /// the result is an unscaled clone of the source.
        /// </summary>
        public static Bitmap createThumbnailBitmap(Bitmap srcBitmap, int width, int height)
        {
            Trace.Assert(srcBitmap != null);
            Bitmap dstBitmap = null;
            if (srcBitmap.Width != width && srcBitmap.Height != height)
            {
                dstBitmap = (Bitmap)srcBitmap.GetThumbnailImage(width, height, ThumbnailCallbackDummy, IntPtr.Zero);
            }
            else
            {
                dstBitmap = (Bitmap)srcBitmap.Clone();
            }
            return dstBitmap;
        }

        /// <summary>
        /// Supplied only because GetThumbnailImage requires an abort delegate.
        /// </summary>
        static bool ThumbnailCallbackDummy()
        {
            return false;
        }

        /// <summary>
        /// Copies the HBITMAP into a GDI+ Bitmap and encodes it as BMP in memory, then decodes that
        /// with WPF. The handle itself is not released here. Any failure returns null.
        /// </summary>
        public static BitmapSource createBitmapSourceFromHBITMAP(IntPtr hBitmap)
        {
            Trace.Assert(hBitmap != IntPtr.Zero);
            BitmapSource dst = null;
            Bitmap bitmap = null;
            MemoryStream stream = null;
            try
            {
                stream = new MemoryStream();
                bitmap = Bitmap.FromHbitmap(hBitmap);
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                stream.Seek(0, SeekOrigin.Begin);
                // On success the stream stays open, because the BitmapFrame may still read from
                // it.
                dst = BitmapFrame.Create(stream); 
            }
            catch (Exception)
            {
                if (stream != null)
                {
                    stream.Close();
                }
                dst = null;
            }
            finally
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
            }
            return dst;
        }

        /// <summary>
        /// Works on a clone so that RotateFlip leaves the caller's bitmap unchanged. The BMP bytes
        /// then pass through a memory stream to produce the WPF frame, and any failure returns
        /// null.
        /// </summary>
        public static BitmapSource createBitmapSourceFromBitmap(Bitmap srcBitmap, RotateFlipType flipType)
        {
            Trace.Assert(srcBitmap != null);
            BitmapSource dst = null;
            Bitmap bitmap = null;
            MemoryStream stream = null;
            try
            {
                bitmap = (Bitmap)srcBitmap.Clone();
                bitmap.RotateFlip(flipType);
                stream = new MemoryStream();
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                stream.Seek(0, SeekOrigin.Begin);
                dst = BitmapFrame.Create(stream);
            }
            catch (Exception)
            {
                if (stream != null)
                {
                    stream.Close();
                }
                dst = null;
            }
            finally
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
            }
            return dst;
        }

        /// <summary>
        /// Exceptions from createGrayscaleBitmap propagate to the caller, while a failed conversion
        /// yields null. Either way, the intermediate gray bitmap is disposed.
        /// </summary>
        public static BitmapSource createGrayscaleBitmapSourceFromBitmap(Bitmap srcBitmap, RotateFlipType flipType)
        {
            Trace.Assert(srcBitmap != null);
            BitmapSource dst = null;
            Bitmap bwBitmap = null;
            try
            {
                bwBitmap = createGrayscaleBitmap(srcBitmap);
                dst = createBitmapSourceFromBitmap(bwBitmap, flipType);
            }
            finally
            {
                if (bwBitmap != null)
                {
                    bwBitmap.Dispose();
                }
            }
            return dst;
        }

        /// <summary>
        /// Any format other than Bgra32 is converted first. Bgra32 bytes are laid out in memory
        /// exactly like GDI+ Format32bppArgb (B, G, R, A), so the buffer can be copied straight
        /// across. A null src throws.
        /// </summary>
        public static Bitmap ConvertBitmapSourceToBitmap(BitmapSource src)
        {
            BitmapSource bitmapSource = src;
            if (bitmapSource.Format != PixelFormats.Bgra32)
            {
                bitmapSource = new FormatConvertedBitmap(bitmapSource, PixelFormats.Bgra32, null, 0);
                bitmapSource.Freeze();
            }
            int width = bitmapSource.PixelWidth;
            int height = bitmapSource.PixelHeight;
            // The buffer is tightly packed at 4 bytes per pixel. For example, a 10x3 image needs
            // 40-byte rows and 120 bytes in total.
            int stride = width * 4;
            byte[] pixels = new byte[stride * height];
            bitmapSource.CopyPixels(pixels, stride, 0);
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData bitmapData = null;
            try
            {
                bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                // Copies the whole buffer as one block, which matches the locked layout because a
                // 32bpp row is width*4 bytes.
                Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
            }
            catch
            {
                // On failure the half-built bitmap is disposed and nulled before rethrowing, so
                // finally skips UnlockBits.
                bitmap.Dispose();
                bitmap = null;
                throw;
            }
            finally
            {
                if (bitmap != null && bitmapData != null)
                {
                    bitmap.UnlockBits(bitmapData);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Image format and encoding are left to Bitmap.Save's defaults. Exceptions from loading or
        /// saving reach the caller.
        /// </summary>
        public static void saveHBITMAP(IntPtr hBitmap, string path)
        {
            Trace.Assert(hBitmap != IntPtr.Zero);
            Trace.Assert(path != null && path.Equals("") == false);
            Bitmap bitmap = null;
            try
            {
                bitmap = Bitmap.FromHbitmap(hBitmap);
                bitmap.Save(path);
            }
            finally
            {
                bitmap.Dispose();
            }
        }

        public static bool saveBitmapToJpeg(Bitmap srcBitmap, string destPath, int quality)
        {
            Trace.Assert(srcBitmap != null);
            bool ret = true;
            try
            {
                EncoderParameters param = new EncoderParameters(1);
                // The int quality is widened to long, the type the JPEG encoder reads for quality,
                // usually 0–100.
                EncoderParameter par = new EncoderParameter(Encoder.Quality, quality);
                param.Param[0] = par;
                ImageCodecInfo codecInfo = getEncoderInfo("image/jpeg");
                // Any failure here, including an encoder lookup that found nothing, makes the
                // method return false.
                srcBitmap.Save(destPath, codecInfo, param);
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Returns the first installed encoder whose MIME type matches exactly (case-sensitive), or
        /// null if none does.
        /// </summary>
        public static ImageCodecInfo getEncoderInfo(string mimeType)
        {
            ImageCodecInfo ret = null;
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            for (int i = 0; i < encoders.Count(); i++)
            {
                if (encoders[i].MimeType == mimeType)
                {
                    ret = encoders[i];
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns an adjusted clone of the source, or null if the source is null or any step
        /// fails. The source itself is not modified.
        /// </summary>
        public static Bitmap adjustGammaBitmap(Bitmap srcBitmap, float gamma)
        {
            if (srcBitmap == null)
            {
                return null;
            }
            Bitmap dst = null;
            Graphics g = null;
            try
            {
                dst = (Bitmap)srcBitmap.Clone();
                g = Graphics.FromImage(dst);
                ImageAttributes ia = new ImageAttributes();
                // GDI+ receives the reciprocal of the argument. For example, gamma 2.0 is passed
                // as 0.5.
                ia.SetGamma(1 / gamma, ColorAdjustType.Bitmap);
                // Draws the clone onto itself through the gamma attributes, replacing its pixels
                // with the adjusted ones.
                g.DrawImage(dst, new Rectangle(0, 0, srcBitmap.Width, srcBitmap.Height), 0, 0, srcBitmap.Width, srcBitmap.Height, GraphicsUnit.Pixel, ia);
            }
            catch (Exception)
            {
                if (dst != null)
                {
                    dst.Dispose();
                    dst = null;
                }
            }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                }
            }
            return dst;
        }

        /// <summary>
        /// A null srcBitmap throws at Clone, and the following null check only guards the clone
        /// result. The adjustment uses a ColorMatrix on 0–1 normalized channels: each of R, G and B
        /// is multiplied by contrastScale, then shifted by adjustedContrast. Alpha is unchanged.
        /// </summary>
        public static Bitmap adjustBrightnessContrastBitmap(Bitmap srcBitmap, int brightness, float contrast)
        {
            Bitmap dstBitmap = (Bitmap)srcBitmap.Clone();
            if (dstBitmap == null)
            {
                return null;
            }

            using (Graphics g = Graphics.FromImage(dstBitmap))
            {
                // Brightness is scaled so that 20 corresponds to a full-range (1.0) shift.
                float adjustedBrightness = brightness / 20.0f;

                // For example, contrast 0 gives a scale of 1, contrast 20 gives (40/20)^2 = 4, and
                // contrast -20 gives 0.
                float contrastScale = (20.0f + contrast) / 20.0f;
                contrastScale *= contrastScale;
                // The offset keeps mid-gray 0.5 fixed when brightness is 0. For example,
                // brightness 10 and contrast 20 give 0.5*(1-4)+0.5 = -1.0. Mid-gray 0.5 then
                // becomes 0.5*4-1 = 1.0 (white), and 0.25 becomes 0.
                float adjustedContrast = 0.5f * (1 - contrastScale) + adjustedBrightness;

                ColorMatrix cm = new ColorMatrix(new float[][] 
                {
                    new float[] {contrastScale, 0, 0, 0, 0},
                    new float[] {0, contrastScale, 0, 0, 0},
                    new float[] {0, 0, contrastScale, 0, 0},
                    new float[] {0, 0, 0, 1, 0},
                    new float[] {adjustedContrast, adjustedContrast, adjustedContrast, 0, 1}
                });

                ImageAttributes ia = new ImageAttributes();
                ia.SetColorMatrix(cm);
                g.DrawImage(srcBitmap, new Rectangle(0, 0, srcBitmap.Width, srcBitmap.Height),
                    0, 0, srcBitmap.Width, srcBitmap.Height, GraphicsUnit.Pixel, ia);
                ia.Dispose();
            }
            return dstBitmap;
        }

        /// <summary>
        /// Returns a 32bpp ARGB mask the size of the file's image, or null if loading or processing
        /// fails. Intermediate bitmaps and the Graphics are disposed in finally, which also
        /// releases the file that Image.FromFile keeps open.
        /// </summary>
        public static Bitmap createClipMaskFromFile(string maskPath)
        {
            Bitmap bitmap = null;
            Bitmap maskSrc = null;
            Bitmap maskDst = null;
            Graphics gmd = null;
            try
            {
                maskSrc = (Bitmap)System.Drawing.Image.FromFile(maskPath);
                // Redrawing into a known 32bpp ARGB bitmap gives a fixed B, G, R, A byte layout
                // whatever format the file had.
                maskDst = new System.Drawing.Bitmap(maskSrc.Width, maskSrc.Height, PixelFormat.Format32bppArgb);
                gmd = Graphics.FromImage(maskDst);
                // https://msdn.microsoft.com/ja-jp/library/system.drawing.drawing2d.graphics.drawimage(v=vs.110).aspx
                gmd.DrawImage(maskSrc, new Rectangle(0, 0, maskDst.Width, maskDst.Height), new Rectangle(0, 0, maskDst.Width, maskDst.Height), GraphicsUnit.Pixel);

                int width = maskSrc.Width;
                int height = maskSrc.Height;

                // bitmapに32bppARGBでアルファチャンネルも出力して紙ハサミ線抜きを行う
                bitmap = new Bitmap(maskSrc.Width, maskSrc.Height, PixelFormat.Format32bppArgb);
                BitmapData md = maskDst.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                BitmapData bmd = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                unsafe
                {
                    // bitmap上でpave
                    byte* b = (byte*)bmd.Scan0.ToPointer();

                    byte* m = (byte*)md.Scan0.ToPointer();

                    // byte* b がそのまま用いる32bppARGBのbitmap 画像、byte* m がclipさせるmask画像。単位を間違えないこと
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            // Casting to int* makes the index advance 4 bytes per pixel, so
                            // (y*width+x) addresses whole pixels and rows are taken as width*4
                            // bytes.
                            byte* pbitmap = (byte*)((int*)b + (y * width + x));
                            byte* pmask = (byte*)((int*)m + (y * width + x));

                            byte ba = 0;
                            byte br = 0;
                            byte bg = 0;
                            byte bb = 0;

                            // Offset 2 is the red byte. A red of 0 makes the pixel opaque white,
                            // and any other value makes it fully transparent black. applyClipMask
                            // later tests only the alpha written here.
                            if ((*(pmask + 2)) == 0)
                            {
                                ba = 255;
                                br = 255;
                                bg = 255;
                                bb = 255;
                            }
                            else
                            {
                                ba = 0;
                                br = 0;
                                bg = 0;
                                bb = 0;
                            }

                            *(pbitmap + 0) = bb;
                            *(pbitmap + 1) = bg;
                            *(pbitmap + 2) = br;
                            *(pbitmap + 3) = ba;
                        }
                    }
                }

                maskDst.UnlockBits(md);
                bitmap.UnlockBits(bmd);
            }
            catch
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                    bitmap = null;
                }
            }
            finally
            {
                if (gmd != null)
                {
                    gmd.Dispose();
                }
                if (maskDst != null)
                {
                    maskDst.Dispose();
                }
                if (maskSrc != null)
                {
                    maskSrc.Dispose();
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Modifies srcBitmap in place and returns false instead of throwing. Both bitmaps must be
        /// non-null, the same size and Format32bppArgb. The plain exceptions below exist only to
        /// reach the catch that sets false.
        /// </summary>
        public static bool applyClipMask(Bitmap srcBitmap, Bitmap maskBitmap)
        {
            bool ret = true;
            unsafe
            {
                try
                {
                    // mask 生成済みのsrcとmaskを用いて、紙ハサミ抜きbitmapを生成する
                    // bitmap上でpave
                    if (srcBitmap == null || maskBitmap == null)
                    {
                        throw new System.Exception();
                    }
                    int width = srcBitmap.Width;
                    int height = srcBitmap.Height;
                    if (maskBitmap.Width != width || maskBitmap.Height != height)
                    {
                        throw new System.Exception();
                    }
                    if (srcBitmap.PixelFormat != PixelFormat.Format32bppArgb || maskBitmap.PixelFormat != PixelFormat.Format32bppArgb)
                    {
                        throw new System.Exception();
                    }
                    BitmapData b = srcBitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                    BitmapData m = maskBitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                    byte* bPtr = (byte*)b.Scan0.ToPointer();
                    byte* mPtr = (byte*)m.Scan0.ToPointer();

                    // byte* bPtr, byte* mPtr のbitmap 画像、byte* m がclipさせるmask画像。
                    // 単位を間違えないこと
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            // Same whole-pixel int* indexing as in createClipMaskFromFile.
                            byte* pbitmap = (byte*)((int*)bPtr + (y * width + x));
                            byte* pmask = (byte*)((int*)mPtr + (y * width + x));

                            // By default the pixel keeps its color and is forced fully opaque.
                            byte ba = 255;
                            byte br = *(pbitmap + 2);
                            byte bg = *(pbitmap + 1);
                            byte bb = *(pbitmap + 0);

                            // Offset 3 is alpha. A fully opaque mask pixel turns the output pixel
                            // transparent white. For example, with masks from
                            // createClipMaskFromFile, a mask file pixel with red 0 becomes
                            // (255,255,255,0) here.
                            if ((*(pmask + 3)) == 255)
                            {
                                // 元画像の透過領域
                                ba = 0;
                                br = 255;
                                bg = 255;
                                bb = 255;
                            }

                            *(pbitmap + 0) = bb;
                            *(pbitmap + 1) = bg;
                            *(pbitmap + 2) = br;
                            *(pbitmap + 3) = ba;
                        }
                    }

                    srcBitmap.UnlockBits(b);
                    maskBitmap.UnlockBits(m);
                }
                catch
                {
                    ret = false;
                }
            }
            return ret;
        }

        // 統合画像保存処理 
        // ＜引数＞ 
        // ・string path 　　　　：出力先ファイル＆ディレクトリ名 
        // ・Bitmap srcBitmap　　：画像用Bitmap 
        // ・Bitmap maskBitmap 　：マスク画像用Bitmap 
        // ＜戻り値＞ 
        // ・bool 
        // ※マスク領域の情報をアルファチャンネルで持たせる！ 
        public static bool saveIntegratedImageToPNG(string path, Bitmap srcBitmap, Bitmap maskBitmap)
        {
            // Works on copies, so the caller's bitmaps are untouched.
            bool ret = true;
            Bitmap bitmap = null;
            Graphics grp = null;
            Bitmap maskBmp = null;
            Graphics maskGrp = null;
            try
            {
                //画像用Bitmap、Format32bppArgb形式にしたBitmapを作成 
                bitmap = new System.Drawing.Bitmap(srcBitmap.Width, srcBitmap.Height, PixelFormat.Format32bppArgb);
                grp = Graphics.FromImage(bitmap);
                grp.DrawImage(srcBitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);

                //マスク用Bitmap、 
                maskBmp = new Bitmap(maskBitmap.Width, maskBitmap.Height, PixelFormat.Format32bppArgb);
                maskGrp = Graphics.FromImage(maskBmp);
                maskGrp.DrawImage(maskBitmap, new Rectangle(0, 0, maskBmp.Width, maskBmp.Height), new Rectangle(0, 0, maskBmp.Width, maskBmp.Height), GraphicsUnit.Pixel);

                //画像とマスクを指定
                if (applyClipMask(bitmap, maskBmp))
                {
                    // PNG is used because it preserves the alpha channel that carries the mask.
                    bitmap.Save(path, ImageFormat.Png);
                }
                else
                {
                    ret = false;
                }
            }
            catch
            {
                ret = false;
            }
            finally
            {
                if (maskGrp != null)
                {
                    maskGrp.Dispose();
                }
                if (maskBmp != null)
                {
                    maskBmp.Dispose();
                }
                if (grp != null)
                {
                    grp.Dispose();
                }
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
            }
            return ret;
        }

        /// <summary>
        /// Decodes the whole file only to read its dimensions. Size.Empty (0x0) signals any
        /// failure, and the bitmap is disposed so the file is released.
        /// </summary>
        public static System.Drawing.Size getImageSize(string path)
        {
            System.Drawing.Size size = System.Drawing.Size.Empty;
            Bitmap bitmap = null;
            try
            {
                bitmap = (Bitmap)System.Drawing.Image.FromFile(path);
                size.Width = bitmap.Width;
                size.Height = bitmap.Height;
            }
            catch (Exception)
            {
                size = System.Drawing.Size.Empty;
            }
            finally
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
            }
            return size;
        }
    }
}
