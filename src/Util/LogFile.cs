/*
 * Appends timestamped lines to one text file per day in a Log folder under the application base
 * directory. Plain messages go to a file named by date alone, and errors go to the same name with
 * an "Error" prefix. The tests read these files back by those names.
 */
using System;
using System.IO;

namespace Util
{
    /// <summary>
    /// 日志：写入程序目录下的 Log 文件夹，每天一个文件，错误另写一个文件
    /// </summary>
    public class LogFile
    {
        /// <summary>
        /// A single lock shared by both methods keeps appends from threads in this process from
        /// overlapping in the same file.
        /// </summary>
        private static readonly object locker = new object();

        public static void WriteLogMessage(string message)
        {
            Write("", message);
        }

        public static void WriteErrorLogMessage(string message)
        {
            Write("Error", message);
        }

        private static void Write(string prefix, string message)
        {
            // The path is rebuilt and the folder recreated on every call, so logging goes on even
            // after the folder is deleted, as the tests do.
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            lock (locker)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, prefix + DateTime.Now.ToString("yyyy-MM-dd") + ".txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
        }
    }
}
