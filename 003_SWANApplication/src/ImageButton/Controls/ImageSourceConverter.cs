/*
 * A one-way binding converter that turns a string into a BitmapSource. A path to an existing file
 * is decoded from disk with the whole image cached in memory, so the file handle is closed at
 * once. Any other string is loaded as a relative URI, and a non-string value gives null.
 * Converting back is not supported.
 */
using System;
using System.IO;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Data;
using System.Windows.Media.Imaging;


namespace ImageButton.Controls
{
    public class ImageSourceConverter : IValueConverter
    {
        [SuppressMessage("Microsoft.Design", "CA1062:IsPublic", MessageId = "0")]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BitmapSource image = null;
            // An existing file path is loaded from disk. Any other string is treated as a relative
            // URI, such as an application resource, and no string gives no image.
            if (File.Exists(value as string))
            {
                FileStream imageStream = null;
                BitmapDecoder decoder = null;
                try
                {
                    // The share flags let the file be opened even while another process has it
                    // open for writing or deleting.
                    imageStream = new FileStream(
                        value as string,
                        FileMode.Open,
                        FileAccess.Read,
                        FileShare.Read | FileShare.Write | FileShare.Delete);
                    if (imageStream != null)
                    {
                        // OnLoad decodes the full image into memory during creation, which is why
                        // the stream can be closed right after.
                        decoder = BitmapDecoder.Create(
                            imageStream,
                            BitmapCreateOptions.None,
                            BitmapCacheOption.OnLoad);
                        imageStream.Close();
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    if (imageStream != null)
                    {
                        imageStream.Close();
                    }
                    if (decoder != null)
                    {
                        // Only the first frame is used, so a multi-frame file such as an animated
                        // image shows its first frame.
                        image = decoder.Frames[0];
                    }
                }
            }
            else if (value is string)
            {
                Uri uri = new Uri(value as string, UriKind.Relative);
                image = new BitmapImage(uri);
            }
            return image;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:IsPublic", MessageId = "0")]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only source-to-target bindings are supported; any write-back from the target throws.
            throw new NotSupportedException();
        }
    }
}
