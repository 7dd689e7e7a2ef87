// Plain stand-in for the game's resource server: serves the files of a folder over HTTP on
// 127.0.0.1 to any method (the game posts), 404 for a missing file.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Device
{
    public class ResourceServer : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();
        private readonly string mFolder;

        /// <summary>prefix: the address to serve on, e.g. "http://127.0.0.1:8765/".</summary>
        public ResourceServer(string folder, string prefix)
        {
            mFolder = Path.GetFullPath(folder);
            mListener.Prefixes.Add(prefix);
            mListener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = mListener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string file = Path.GetFullPath(Path.Combine(mFolder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
                using (HttpListenerResponse response = context.Response)
                {
                    if (!file.StartsWith(mFolder) || !File.Exists(file))
                    {
                        response.StatusCode = 404;
                        continue;
                    }
                    byte[] body = File.ReadAllBytes(file);
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
        }

        public void Dispose() => mListener.Close();
    }
}
