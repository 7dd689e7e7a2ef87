/*
 * Sends one HTTP request with a ten-second timeout and writes the response body to a local file,
 * passing any exception on to the caller.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;

namespace DownloadModule
{
    public class HttpHelper
    {
        /// <summary>
        /// In milliseconds, as HttpWebRequest.Timeout expects: 10000 gives the response 10 seconds
        /// to arrive.
        /// </summary>
        private const int TimeOutCount=10000;
        public HttpHelper()
        {

        }

         public void Dowload(string originPath, string targetPath)
        {
            HttpWebRequest req = null;
                HttpWebResponse rsp = null;
            try
            {
                Debug.Log(originPath);
                req = WebRequest.Create(originPath) as HttpWebRequest;
                req.Method = "Post";
                req.Timeout = TimeOutCount;

                rsp = req.GetResponse() as HttpWebResponse;

                if (rsp.StatusCode != HttpStatusCode.OK)
                {
                    Debug.LogError("Http Request :" + rsp.StatusCode);
                    return;
                }

                StreamToFile(rsp.GetResponseStream(), targetPath);
            }
            catch (Exception ex)
            {
                // The finally block closes the response and aborts the request before this
                // exception reaches DownLoadQueue.
                throw ex;
            }
            finally
            {
                if (rsp != null) rsp.Close();
                if (req != null) req.Abort();
            }
        }

        private void StreamToFile(Stream stream, string fileName)
        {
                // FileMode.Create overwrites an existing file at the target path, but the target
                // folder must already exist.
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    //把流写入文件
                    stream.CopyTo(fs);
                }
        }



    }
}
