/*
 * Appends log lines to serviceProviderLogger.txt in the process's current directory, using a
 * static lock so concurrent writeToFile calls do not interleave. Any failure while writing or
 * clearing is replaced by a new Exception carrying a fixed message, without the original as its
 * inner exception.
 */
using System;
using System.IO;

namespace logger
{
    public class WebLogger
    {
        private static readonly object fileLock = new object();

        public WebLogger()
        {
        }

        public static void writeToFile(string log)
        {
            bool writeLogToFile = true;
            // The path is built outside the try, so errors from building it escape unwrapped.
            var fileName = createPath();
            try
            {
                if (writeLogToFile)
                {
                    // The lock is static, so it covers every writeToFile call in the process.
                    lock (fileLock)
                    {
                        if (File.Exists(fileName))
                        {
                            using (var w = File.AppendText(fileName))
                            {
                                w.WriteLine(log);
                            }
                        }
                        else
                        {
                            using (var w = File.CreateText(fileName))
                            {
                                w.WriteLine(log);
                            }
                        }
                    }
                }
            }
            catch
            {
                throw (new Exception("مسير فايل يراي گزارش گيري اشتباه است"));
            }
        }

        public void writeToDb(string log)
        {
        }

        private static string createPath()
        {
            var path = Environment.CurrentDirectory;
            var fileName = "serviceProviderLogger.txt";
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            // Joins the parts with a backslash, so the path has Windows form.
            var fullPath = path + "\\" + fileName;
            return fullPath;
        }

        /// <summary>
        /// Empties the log by deleting the file and creating it again with no content.
        /// </summary>
        public void clear()
        {
            var fullPath = createPath();
            try
            {
                if (File.Exists(fullPath))
                    File.Delete(fullPath);


                using (File.CreateText(fullPath))
                {
                }
            }
            catch
            {
                throw (new Exception("مسير فايل يراي گزارش گيري اشتباه است"));
            }
        }
    }
}
