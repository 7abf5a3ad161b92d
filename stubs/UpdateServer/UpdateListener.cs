// Stand-in for the update server that the updater (ZenneNix) downloads from: HTTP on
// 127.0.0.1, GET /update answers the files of a folder as version <new version>, GET /getfile
// answers one chunk of one of them. Files are numbered 1..n in name order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    public class UpdateListener
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_folder;
        private readonly int m_ver;
        private Thread m_thread;

        public UpdateListener(int port, string folder, int ver)
        {
            m_folder = folder;
            m_ver = ver;
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            m_listener.Start();
            m_thread = new Thread(Listen);
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        public void Stop()
        {
            m_listener.Stop();
            m_listener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                    context.Response.Abort();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var query = context.Request.QueryString;
            MemoryStream body = new MemoryStream();
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            if (path == "/update")
            {
                WriteUpdate(body, Number(query["ver"]));
            }
            else if (path == "/getfile")
            {
                WriteChunk(body, Number(query["fileid"]), Number(query["index"]), Number(query["size"]), Number(query["ver"]));
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            byte[] data = body.ToArray();
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.OutputStream.Close();
        }

        private static int Number(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : -1;
        }

        private string[] Files()
        {
            string[] files = Directory.GetFiles(m_folder);
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        /// <summary>
        /// [int NewVer][int n], then per file [int len][int 0][int plen][payload] with the payload
        /// FileID, Name, FileName, FileType, FileSize, FileZipSize, FileFormat, FileUrl, FilePath.
        /// No files when the asking version is already current.
        /// </summary>
        private void WriteUpdate(Stream body, int ver)
        {
            string[] files = ver >= m_ver ? new string[0] : Files();
            WriteInt(body, m_ver);
            WriteInt(body, files.Length);
            for (int i = 0; i < files.Length; i++)
            {
                string name = Path.GetFileName(files[i]);
                int size = (int)new FileInfo(files[i]).Length;
                MemoryStream payload = new MemoryStream();
                WriteInt(payload, i + 1);
                WriteString(payload, name);
                WriteString(payload, name);
                WriteInt(payload, 0);
                WriteInt(payload, size);
                WriteInt(payload, size);
                WriteInt(payload, 0);
                WriteString(payload, "");
                WriteString(payload, "");
                WriteInt(body, (int)payload.Length + 8);
                WriteInt(body, 0);
                WriteInt(body, (int)payload.Length);
                payload.WriteTo(body);
            }
        }

        /// <summary>
        /// [FileID][RangeIndex][RangeSize][Ver][IsOK][IsFinish][int len][data], the data being
        /// bytes [index*size, (index+1)*size) of the file. IsOK is 0 for an unknown file, a size
        /// of 0 or less, or an index past the end.
        /// </summary>
        private void WriteChunk(Stream body, int fileID, int index, int size, int ver)
        {
            string[] files = Files();
            byte[] data = null;
            int isOK = 0;
            int isFinish = 0;
            if (fileID >= 1 && fileID <= files.Length && size > 0 && index >= 0)
            {
                byte[] all = File.ReadAllBytes(files[fileID - 1]);
                long start = (long)index * size;
                if (start < all.Length || (index == 0 && all.Length == 0))
                {
                    int len = (int)Math.Min(size, all.Length - start);
                    data = new byte[len];
                    Array.Copy(all, start, data, 0, len);
                    isOK = 1;
                    isFinish = start + size >= all.Length ? 1 : 0;
                }
            }
            WriteInt(body, fileID);
            WriteInt(body, index);
            WriteInt(body, size);
            WriteInt(body, ver);
            WriteInt(body, isOK);
            WriteInt(body, isFinish);
            WriteInt(body, data == null ? 0 : data.Length);
            if (data != null)
            {
                body.Write(data, 0, data.Length);
            }
        }

        private static void WriteInt(Stream s, int value)
        {
            s.WriteByte((byte)(value >> 24));
            s.WriteByte((byte)(value >> 16));
            s.WriteByte((byte)(value >> 8));
            s.WriteByte((byte)value);
        }

        private static void WriteString(Stream s, string value)
        {
            byte[] data = Encoding.Unicode.GetBytes(value);
            WriteInt(s, data.Length);
            s.Write(data, 0, data.Length);
        }
    }
}
