/*
 * File helpers for reading a whole stream or file into a byte array, creating directories, and
 * writing a string to a file as GB2312 bytes. The instance methods swallow errors and signal
 * failure by returning null or by writing nothing. The static Read and ReadFile have no catch, so
 * their I/O exceptions reach the caller.
 */
using System;
using System.Text;
using System.IO;
using System.Data;

namespace OBMEVAN.Utils
{
    public class SysFile
    {
        public SysFile()
        {
        }

        /// <summary>
        /// 从文件流中读取数据
        /// </summary>
        /// <param name="reader">文件流，读取完后关闭</param>
        /// <returns>读取的数据</returns>
        public static byte[] Read(FileStream reader)
        {
            // Reads until the stream returns 0, growing the buffer by 1 MiB each time it fills.
            // For example, a 2.5 MiB stream grows the buffer from 1 to 2 to 3 MiB and is then
            // trimmed to exactly pot bytes. The stream is closed on the normal path, so the caller
            // cannot keep using it.
            int pot = 0;
            Byte[] data = new Byte[1024 * 1024];
            while (true)
            {
                int count = reader.Read(data, pot, data.Length - pot);
                if (count > 0)
                {
                    pot = pot + count;
                    // The buffer grows only when it is completely full, so the next Read call
                    // always has free space and a return of 0 reliably means end of stream.
                    if (data.Length == pot)
                    {
                        byte[] ret = new byte[1024 * 1024 + data.Length];
                        Array.Copy(data, ret, data.Length);
                        data = ret;
                    }
                }
                else
                {
                    break;
                }
            }
            reader.Close();
            byte[] ret2 = new byte[pot];
            Array.Copy(data, ret2, pot);
            return ret2;
        }

        /// <summary>
        /// 创建一个目录
        /// </summary>
        /// <param name="dirName">目录名</param>
        /// <param name="rootDir">目录对象</param>
        /// <returns>目录创建成功，则返回</returns>
        public DirectoryInfo CreteDir(string dirName, DirectoryInfo rootDir)
        {
            // The new directory is built as rootDir's full path plus a backslash plus dirName. Any
            // failure, or a null rootDir, yields null.
            if (rootDir != null && dirName != "")
            {
                try
                {
                    // The existence check only skips the creation call; an existing directory is
                    // returned as it is.
                    if (!Directory.Exists(rootDir.FullName + "\\" + dirName))
                    {
                        Directory.CreateDirectory(rootDir.FullName + "\\" + dirName);
                    }
                    DirectoryInfo di = new DirectoryInfo(rootDir.FullName + "\\" + dirName);
                    return di;
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 创建一个目录
        /// </summary>
        /// <param name="dirName">目录名</param>
        public DirectoryInfo CreteDir(string dirName)
        {
            // A relative dirName resolves against the process's current directory.
            if (dirName != "")
            {
                try
                {
                    if (!Directory.Exists(dirName))
                    {
                        Directory.CreateDirectory(dirName);
                    }
                    DirectoryInfo di = new DirectoryInfo(dirName);
                    return di;
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 存储当前消息到文本
        /// </summary>
        /// <param name="msg">消息</param>
        public void SaveMessgeToFile(string msg, string fileUrl, FileMode fmode)
        {
            FileStream fs = null;
            FileInfo fi = null;
            try
            {
                // An existing file is opened with the caller's mode for writing, with read
                // sharing. Append writes at the end, while Open writes from the start over the
                // existing bytes. A missing file is always created fresh, whatever fmode is.
                // Errors are ignored and the stream is closed in finally.
                fi = new FileInfo(fileUrl);
                if (fi.Exists)
                {
                    fs = fi.Open(fmode, FileAccess.Write, FileShare.Read);
                    WriteFile(msg, fs);
                }
                else
                {
                    fs = fi.Create();
                    WriteFile(msg, fs);
                }
            }
            catch
            {
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
                if (fi != null)
                {
                    fi = null;
                }
            }
        }

        public static byte[] ReadFile(string fileName)
        {
            // Returns null for a missing file. Otherwise it allocates the file's full length and
            // fills it with a single Read call.
            if (File.Exists(fileName))
            {
                FileInfo finfo = new FileInfo(fileName);
                using (BinaryReader bf = new BinaryReader(finfo.OpenRead()))
                {
                    byte[] buffer = new byte[finfo.Length];
                    bf.Read(buffer, 0, (int)finfo.Length);
                    return buffer;
                }
            }
            return null;
        }

        public void WriteFile(string msg, FileStream fStream)
        {
            if (fStream != null && fStream.CanWrite)
            {
                try
                {
                    // Text is stored as GB2312 bytes. If the runtime does not provide that code
                    // page, GetEncoding throws, the catch swallows it, and nothing is written.
                    Encoding enc = Encoding.GetEncoding("GB2312");
                    byte[] m = enc.GetBytes(msg);
                    fStream.Write(m, 0, m.Length);
                    // Flushes right after the write, so the bytes reach the file even if the
                    // caller keeps the stream open.
                    fStream.Flush();
                }
                catch
                {
                }
                finally
                {
                }
            }
        }
    }
}
