/*
 * Writes timestamped log lines to a numbered text file inside a per-day folder under the
 * application's Logs directory. LogsHelper opens the file when constructed and buffers entries in
 * memory. It writes them out on request or once the buffer grows large. LogServer keeps one shared
 * LogsHelper behind static methods.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace OBMEVAN.ConfigManager
{
    public class LogsHelper
    {
        private string LogFileName;

        private string LogsDirectory = Application.StartupPath + "\\" + "Logs";

        private string _LogDirToday;

        StreamWriter LogWriter;
        FileStream LogFileStream;
        StringBuilder sBuilderBuff;

        public LogsHelper()
        {
            OpenLogFile();
        }

        protected void OpenLogFile()
        {
            int i = 0;
             // The date is taken once at open, so a long-running instance keeps writing into the
             // folder of the day it opened.
             _LogDirToday = DateTime.Now.ToString("yyyy-MM-dd");
            if (!Directory.Exists(LogsDirectory))
            {
                Directory.CreateDirectory(LogsDirectory);
            }
            if (!Directory.Exists(LogsDirectory + "\\" + _LogDirToday))
            {
                Directory.CreateDirectory(LogsDirectory + "\\" + _LogDirToday);
            }
            // If 1.txt and 2.txt exist, the loop stops at 3, so every open starts a new file.
            while (true)
            {
                i++;
                LogFileName = string.Format("{0}\\{1}\\{2}.txt", LogsDirectory, _LogDirToday, i);
                if (!File.Exists(LogFileName))
                {
                    LogFileStream = new FileStream(LogFileName, FileMode.OpenOrCreate);
                    LogWriter = new StreamWriter(LogFileStream);
                    sBuilderBuff = new StringBuilder(1024);
                    break;
                }
            }

        }

        public void Logs(string Msg, bool FlushData)
        {
            if (LogWriter != null)
            {
                sBuilderBuff.Append(string.Format("{0}\t{1}\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff"), Msg));
                // WriteLine adds a line break after the buffer's own trailing \r\n, so each
                // written batch ends with a blank line.
                if (FlushData || sBuilderBuff.Length > 1024)
                {
                    LogWriter.WriteLine(sBuilderBuff.ToString());
                    LogWriter.Flush();
                    sBuilderBuff = new StringBuilder();
                } 
            }
        }

        public void CloseLogFile()
        {
            if (LogWriter != null)
            {
                // Unflushed entries are written before closing so they are not lost.
                if (sBuilderBuff.Length > 0)
                {
                    LogWriter.WriteLine(sBuilderBuff.ToString());
                    LogWriter.Flush();
                }
                LogWriter.Close();
                LogFileStream.Close();
                
            }
            // With the fields cleared, later Logs calls on this instance do nothing.
            sBuilderBuff = null;
            LogWriter = null;
            LogFileStream = null;
        }

        public string LogDirToday
        {
            get { return _LogDirToday; }
        }
    }

    public class LogServer
    {
        protected static LogsHelper  logHelper { get; set; }

        public static void Log(string log, bool FlushData)
        {
            if (logHelper == null)
            {
                logHelper = new LogsHelper();
            }
            logHelper.Logs(log, FlushData);
        }

        public static void Log(string log)
        { 
            Log(log, false);
        }

        public static void Close()
        {
            if (null != logHelper)
            {
                // The closed instance is kept, so Log writes nothing until Open is called.
                logHelper.CloseLogFile();
            }
        }

        public static void Open()
        {
            Close();
            // Each Open starts a fresh numbered file.
            logHelper = new LogsHelper();
        }
    }
}
