/*
 * Keeps chunked-download state on disk in an updateDowns folder beside the executable and installs
 * the finished files. Chunk records (DownFileInfo) are stored one file per file ID and chunk index
 * under FileInfos, and file descriptions (FileModel) one file per ID under FileModels; each holds
 * the bytes from GetByteInfos and is read back through Read and the types' GetModel methods.
 * SaveFile joins chunks in index order into Files\{FileID}.temp, CopyFile moves any existing
 * target aside to {FileID}.temp.bak in that folder and copies the joined file in, and BackFile
 * copies that backup back. GetSplitFile goes the other way, cutting a local file into chunk
 * records.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace ZenneNix
{
    public class FileHelper
    {
        /// <summary>
        /// Resolves both paths fully, so .. segments are applied, then checks, ignoring case, that
        /// path starts with baseDir plus one separator. The added separator stops a sibling such as
        /// C:\AppOld from matching C:\App, and it also means baseDir itself does not count as
        /// inside.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            string root = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Stores one chunk record as f-{FileID}-{RangeIndex}.temp under updateDowns\FileInfos,
        /// creating folders as needed. An existing record for the same pair is deleted first, so
        /// when GetByteInfos gives no bytes the old record is gone and the result is false.
        /// </summary>
        public static bool SaveDownFileInfo(DownFileInfo file)
        {
            if (file != null)
            {
                string temp = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\updateDowns";
                System.IO.DirectoryInfo dirInfo = new DirectoryInfo(temp);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }

                temp = dirInfo.FullName + "\\FileInfos";
                dirInfo = new DirectoryInfo(temp);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }

                string fileName = dirInfo.FullName + "\\f-" + file.FileID + "-" + file.RangeIndex + ".temp";
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                byte[] filebyt = file.GetByteInfos();
                if (filebyt != null && filebyt.Length > 0)
                {
                    FileStream fs = File.Create(fileName);
                    fs.Write(filebyt, 0, filebyt.Length);
                    fs.Flush();
                    fs.Close();
                    fs = null;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the record SaveDownFileInfo wrote for this ID and index, or null if there is none;
        /// it creates the folders even though it only reads.
        /// </summary>
        public static DownFileInfo GetDownFileInfo(int fileID, int index)
        {

            string temp = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\updateDowns";
            System.IO.DirectoryInfo dirInfo = new DirectoryInfo(temp);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
            temp = dirInfo.FullName + "\\FileInfos";
            dirInfo = new DirectoryInfo(temp);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
            String fileName = dirInfo.FullName + "\\f-" + fileID + "-" + index + ".temp";

            if (File.Exists(fileName))
            {
                return GetDownFileInfo(fileName);
            }
            return null;
        }

        /// <summary>
        /// Reads the stream to its end into a buffer that grows by 1 MiB each time it fills, then
        /// closes the stream and returns an exact-size copy. For example a 2.5 MiB file fills the
        /// first 1 MiB buffer, grows to 2 MiB and then 3 MiB, and the final copy trims it to the
        /// 2.5 MiB read. Callers must not use the stream afterwards.
        /// </summary>
        public static byte[] Read(FileStream reader)
        {
            byte[] all = new byte[1024 * 1024];
            int allpot = 0;
            while (true)
            {
                // Read may return fewer bytes than asked, so the loop repeats until it returns 0
                // at end of stream.
                int would = reader.Read(all, allpot, all.Length - allpot);
                if (would > 0)
                {
                    allpot += would;
                    if (all.Length == allpot)
                    {
                        byte[] newall = new byte[1024 * 1024 + all.Length];
                        Array.Copy(all, newall, all.Length);
                        all = newall;
                    }

                    continue;
                }
                break;
            }
            reader.Close();
            byte[] realResult = new byte[allpot];
            Array.Copy(all, realResult, allpot);
            return realResult;
        }
        /// <summary>
        /// Returns null for a missing or empty file; otherwise the result is whatever
        /// DownFileInfo.GetModel makes of the bytes. Read closes the stream.
        /// </summary>
        public static DownFileInfo GetDownFileInfo(string fileName)
        {
            if (File.Exists(fileName))
            {
                FileStream fs = File.OpenRead(fileName);
                byte[] fileBytes = Read(fs);
                if (fileBytes != null && fileBytes.Length > 0)
                {
                    DownFileInfo info = DownFileInfo.GetModel(fileBytes);
                    return info;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the size in bytes, or -1 when the file does not exist, which separates a missing
        /// file from an empty one.
        /// </summary>
        public static long GetFileLen(string fileName)
        {
            if (File.Exists(fileName))
            {
                using (FileStream fs = File.OpenRead(fileName))
                {
                    return fs.Length;
                }
            }
            return -1;
        }
        /// <summary>
        /// Same pattern as SaveDownFileInfo for a file description, stored as f-{FileID}.temp under
        /// updateDowns\FileModels, with the same delete-first behaviour.
        /// </summary>
        public static bool SaveFileModel(FileModel file)
        {
            if (file != null)
            {
                string temp = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\updateDowns";
                System.IO.DirectoryInfo dirInfo = new DirectoryInfo(temp);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }

                temp = dirInfo.FullName + "\\FileModels";
                dirInfo = new DirectoryInfo(temp);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                string fileName = dirInfo.FullName + "\\f-" + file.FileID + ".temp";
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                byte[] filebyt = file.GetByteInfos();
                if (filebyt != null && filebyt.Length > 0)
                {
                    FileStream fs = File.Create(fileName);
                    fs.Write(filebyt, 0, filebyt.Length);
                    fs.Flush();
                    fs.Close();
                    fs = null;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Loads the description SaveFileModel wrote for this ID, or null; like GetDownFileInfo it
        /// creates the folders on the way.
        /// </summary>
        public static FileModel GetFileModel(int fileID)
        {
            string temp = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\updateDowns";
            System.IO.DirectoryInfo dirInfo = new DirectoryInfo(temp);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
            temp = dirInfo.FullName + "\\FileModels";
            dirInfo = new DirectoryInfo(temp);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }
            String fileName = dirInfo.FullName + "\\f-" + fileID+".temp";

            if (File.Exists(fileName))
            {
                return GetFileModel(fileName);
            }
            return null;
        }

        /// <summary>
        /// Parses with FileModel.GetModelEx; null for a missing or empty file.
        /// </summary>
        public static FileModel GetFileModel(string fileName)
        {
            if (File.Exists(fileName))
            {
                FileStream fs = File.OpenRead(fileName);
                byte[] fileBytes = Read(fs);
                if (fileBytes != null && fileBytes.Length > 0)
                {
                    FileModel info = FileModel.GetModelEx(fileBytes);
                    return info;
                }
            }
            return null;
        }
        /// <summary>
        /// Lists the saved chunk records. Unlike the single-record loaders it creates no folders
        /// and returns null when either folder is missing.
        /// </summary>
        public static FileInfo[] GetDownFileInfos()
        {
            string temp = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\updateDowns";
            System.IO.DirectoryInfo dirInfo = new DirectoryInfo(temp);
            if (dirInfo.Exists)
            {
                temp = dirInfo.FullName + "\\FileInfos";
                dirInfo = new DirectoryInfo(temp);
                if (dirInfo.Exists)
                {
                    return dirInfo.GetFiles("*.temp");
                }
            }
            return null;
        }

        /// <summary>
        /// Same as GetDownFileInfos for the FileModels folder.
        /// </summary>
        public static FileInfo[] GetFileModels()
        {
            string temp = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\updateDowns";
            System.IO.DirectoryInfo dirInfo = new DirectoryInfo(temp);
            if (dirInfo.Exists)
            {
                temp = dirInfo.FullName + "\\FileModels";
                dirInfo = new DirectoryInfo(temp);
                if (dirInfo.Exists)
                {
                    return dirInfo.GetFiles("*.temp");
                }
            }
            return null;
        }
        /// <summary>
        /// Loads every saved chunk record in the order GetFiles returns them, which is not
        /// guaranteed to follow chunk index; SaveFile finds chunks by RangeIndex itself. Entries
        /// are null for empty files, and the result is null rather than an empty list when there
        /// are none.
        /// </summary>
        public static System.Collections.Generic.List<DownFileInfo> GetDownFileInfosEx()
        {
            FileInfo[] fileNames = GetDownFileInfos();
            if (fileNames != null && fileNames.Length > 0)
            {
                System.Collections.Generic.List<DownFileInfo> list = new System.Collections.Generic.List<DownFileInfo>();
                for (int i = 0; i < fileNames.Length; i++)
                {
                    list.Add(GetDownFileInfo(fileNames[i].FullName));
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// Same as GetDownFileInfosEx for file descriptions.
        /// </summary>
        public static System.Collections.Generic.List<FileModel> GetFileModelsEx()
        {
            FileInfo[] fileNames = GetFileModels();
            if (fileNames != null && fileNames.Length > 0)
            {
                System.Collections.Generic.List<FileModel> list = new System.Collections.Generic.List<FileModel>();
                for (int i = 0; i < fileNames.Length; i++)
                {
                    list.Add(GetFileModel(fileNames[i].FullName));
                }
                return list;
            }
            return null;
        }
        /// <summary>
        /// Deletes every .temp file in updateDowns\FileInfos; does nothing when the folder is
        /// missing.
        /// </summary>
        public static void DeleteDownFileInfos()
        {
            FileInfo[] fileNames = GetDownFileInfos();
            if (fileNames != null && fileNames.Length > 0)
            {
                for (int i = 0; i < fileNames.Length; i++)
                {
                    File.Delete(fileNames[i].FullName);
                }
            }
        }
        /// <summary>
        /// Deletes every .temp file in updateDowns\FileModels; does nothing when the folder is
        /// missing.
        /// </summary>
        public static void DeleteFileModels()
        {
            FileInfo[] fileNames = GetFileModels();
            if (fileNames != null && fileNames.Length > 0)
            {
                for (int i = 0; i < fileNames.Length; i++)
                {
                    File.Delete(fileNames[i].FullName);
                }
            }
        }
        /// <summary>
        /// Joins the chunks into updateDowns\Files\{FileID}.temp. Any earlier copy is deleted
        /// first, so a false result leaves no joined file. The chunks may come in any order, but
        /// their RangeIndex values must run from 0 to Count-1, and the file is written only if
        /// every counted byte was placed.
        /// </summary>
        public static bool SaveFile(FileModel file, System.Collections.Generic.List<DownFileInfo> infos)
        {
            if (file != null && infos != null && infos.Count > 0)
            {
                string temp = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\updateDowns";
                System.IO.DirectoryInfo dirInfo = new DirectoryInfo(temp);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }

                temp = dirInfo.FullName + "\\Files";
                dirInfo = new DirectoryInfo(temp);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }

                string fileName = dirInfo.FullName + "\\" + file.FileID + ".temp";
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                // The total is summed first so the joined buffer is allocated once; AppBytes
                // without a length prefix then copies each chunk directly after the previous one.
                int all = 0;
                for (int i = 0; i < infos.Count; i++)
                {
                    if (infos[i].Data != null)
                    {
                        all += infos[i].Data.Length;
                    }
                }
                byte[] alldata = new byte[all];
                int allpot = 0;
                // For each position j, the first chunk whose RangeIndex is j is placed. A missing
                // index stops the loop; for example two chunks indexed 0 and 2 place only chunk 0,
                // so allpot falls short of all and nothing is written.
                for (int j = 0; j < infos.Count; j++)
                {
                    bool isOk = false;
                    for (int c = 0; c < infos.Count; c++)
                    {
                        if (infos[c].RangeIndex == j)
                        {
                            DataConvertHelper.AppBytes(ref alldata, ref allpot, infos[c].Data, false);
                            isOk = true;
                            break;
                        }
                    }
                    if (!isOk)
                    {
                        break;
                    }
                }
                // Chunks with null Data add nothing to either total, so on their own they do not
                // make this check fail.
                if (allpot == all)
                {
                    FileStream fs = File.Create(fileName);
                    fs.Write(alldata, 0, alldata.Length);
                    fs.Flush();
                    fs.Close();
                    fs = null;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Reads the whole file and cuts it into chunk records of size bytes, with RangeIndex
        /// counting from 0. Each gets IsOK 1, Ver 1000 and RangeSize set to the requested size, and
        /// only the last has IsFinish 1. Returns null for a missing or empty file, or for a size of
        /// zero or less.
        /// </summary>
        public static System.Collections.Generic.List<DownFileInfo> GetSplitFile(string fileName, int size)
        {
            if (File.Exists(fileName) && size > 0)
            {
                FileStream fs = File.OpenRead(fileName);
                byte[] fileBytes = FileHelper.Read(fs);
                if (fileBytes != null && fileBytes.Length > 0)
                {
                    System.Collections.Generic.List<DownFileInfo> infos = new System.Collections.Generic.List<DownFileInfo>();
                    int readlen = 0;
                    int index = 0;
                    while (true)
                    {
                        DownFileInfo info = new DownFileInfo();
                        info.IsOK = 1;
                        info.RangeIndex = index;
                        info.Ver = 1000;
                        info.RangeSize = size;
                        info.IsFinish = 0;
                        infos.Add(info);

                        // Strict < sends a remainder that exactly fills a chunk to the else
                        // branch, so the last chunk is always the flagged one. For 10 bytes and
                        // size 4 this gives chunks of 4, 4 and 2; for 8 bytes it gives 4 and 4,
                        // with the second marked finished.
                        if ((readlen + size) < fileBytes.Length)
                        {
                            info.Data = new byte[size];
                            byte[] data = info.Data;
                            Array.Copy(fileBytes, readlen, data, 0, size);
                            readlen += size;
                        }
                        else
                        {
                            // size is reused for the remaining length only after RangeSize has
                            // already taken the requested value.
                            size = (fileBytes.Length - readlen);
                            info.Data = new byte[size];
                            byte[] data = info.Data;
                            Array.Copy(fileBytes, readlen, data, 0, size);
                            readlen += size;
                            info.IsFinish = 1;
                            break;
                        }
                        index++;
                        if (readlen >= fileBytes.Length)
                        {
                            break;
                        }
                    }
                    return infos;
                }
            }
            return null;
        }
        /// <summary>
        /// Installs the joined file Files\{FileID}.temp at the app folder plus FilePath plus
        /// FileName. Returns false without touching anything if updateDowns, Files or the joined
        /// file is missing, or if the resolved target lies outside the executable's folder.
        /// </summary>
        public static bool CopyFile(FileModel file)
        {
            if (file != null )
            {
                string temp = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\updateDowns";
                System.IO.DirectoryInfo dirInfo = new DirectoryInfo(temp);
                if (!dirInfo.Exists)
                {
                    return false;
                }

                temp = dirInfo.FullName + "\\Files";
                dirInfo = new DirectoryInfo(temp);
                if (!dirInfo.Exists)
                {
                    return false;
                }

                string fileName = dirInfo.FullName + "\\" + file.FileID + ".temp";
                if (File.Exists(fileName))
                {
                    temp = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                    string appDir = temp;
                    if (!string.IsNullOrEmpty(file.FilePath))
                    {
                        temp += "\\" + file.FilePath;
                    }
                    dirInfo = new DirectoryInfo(temp);
                    string rPath = dirInfo.FullName + "\\" + file.FileName;
                    // The check runs before any folder is created or file moved, so a FilePath or
                    // FileName whose .. segments leave the app folder changes nothing on disk.
                    if (!IsInsideFolder(appDir, rPath))
                    {
                        return false;
                    }
                    if (!dirInfo.Exists)
                    {
                        dirInfo.Create();
                    }
                    // The current target is moved, not copied, to {FileID}.temp.bak beside the
                    // joined file, the name BackFile restores from; the move also clears the
                    // target path, which File.Copy without overwrite needs.
                    if (File.Exists(rPath))
                    {
                        File.Move(rPath, fileName + ".bak");
                    }
                    File.Copy(fileName,rPath);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Copies the backup made by CopyFile over the installed file. Unlike CopyFile it creates
        /// no folder and returns false if the target folder is missing. The backup is copied, not
        /// moved, so it stays in Files after the restore.
        /// </summary>
        public static bool BackFile(FileModel file)
        {
            if (file != null)
            {
                string temp = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\updateDowns";
                System.IO.DirectoryInfo dirInfo = new DirectoryInfo(temp);
                if (!dirInfo.Exists)
                {
                    return false;
                }

                temp = dirInfo.FullName + "\\Files";
                dirInfo = new DirectoryInfo(temp);
                if (!dirInfo.Exists)
                {
                    return false;
                }

                string fileName = dirInfo.FullName + "\\" + file.FileID + ".temp.bak";
                if (File.Exists(fileName))
                {
                    temp = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                    string appDir = temp;
                    if (!string.IsNullOrEmpty(file.FilePath))
                    {
                        temp += "\\" + file.FilePath;
                    }
                    dirInfo = new DirectoryInfo(temp);
                    if (dirInfo.Exists )
                    {
                        string rPath = dirInfo.FullName + "\\" + file.FileName;
                        if (!IsInsideFolder(appDir, rPath))
                        {
                            return false;
                        }
                        // Deleted first because File.Copy here does not overwrite.
                        if (File.Exists(rPath))
                        {
                            File.Delete(rPath);
                        }
                        File.Copy(fileName, rPath);
                        return true;
                    }

                   
                }
            }
            return false;
        }
    }
}
