/*
 * Static file helpers that report failure as false instead of throwing. isFileExistWithTimeout
 * polls until a file both exists and can be opened for reading, or until its time budget runs out.
 */
using System;
using System.Threading;
using System.IO;
using System.Diagnostics;

namespace SWANApplication
{
    public static class IOHelper
    {
        /// <summary>
        /// Any exception from File.Move, such as a missing source or an existing destination, turns
        /// into false, and the caller gets no detail.
        /// </summary>
        public static bool safeFileMove(string sourceFileName, string destFileName)
        {
            bool isOK = true;
            try
            {
                File.Move(sourceFileName, destFileName);
            }
            catch (Exception)
            {
                isOK = false;
            }

            return isOK;
        }

        /// <summary>
        /// File.Delete does not throw for a path that does not exist, so a missing file still
        /// returns true; other errors return false.
        /// </summary>
        public static bool safeFileDelete(string path)
        {
            bool isOK = true;
            try
            {
                File.Delete(path);
            }
            catch (Exception)
            {
                isOK = false;
            }

            return isOK;
        }
        /// <summary>
        /// Polls every 100 ms. A file only counts once it can be opened with FileShare.ReadWrite |
        /// FileShare.Delete. For example, timeout 250 allows tries at 250, 150 and 50 before the
        /// loop ends; a timeout of 0 or less returns false without checking.
        /// </summary>
        public static bool isFileExistWithTimeout(string path, int timeout)
        {
            Trace.Assert(path != null && !path.Equals(""));

            bool exist = false;
            while (timeout > 0)
            {
                if(File.Exists(path))
                {
                    try
                    {
                        // Opening the file for read tests that it is present and readable, not
                        // just listed. Any open failure, such as a sharing conflict, counts as not
                        // yet available and the loop retries.
                        using (FileStream fs = new FileStream(path, FileMode.Open,
                                                              FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                        {
                            if (fs != null)
                            {
                                fs.Close();
                                exist = true;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        exist = false;
                    }

                    if (exist)
                    {
                        break;
                    }
                }

                Thread.Sleep(100);
                timeout -= 100;
            }

            return exist;
        }
    }
}
