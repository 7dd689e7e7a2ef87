/*
 * Downloads a queue of remote files to local paths one after another, reporting each finished
 * target path, or the first error, through callbacks. DownLoadQueue dequeues PathPair entries and
 * passes each origin and target to HttpHelper.Dowload. That call blocks until the file is written,
 * so the whole run happens on the caller's thread. VersionPathRequest and VersionPathData only
 * hold a code, a message and a payload of version and path strings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace DownloadModule {
    [SerializeField]
    public class VersionPathRequest
    {
        public int code;
        public string message;
        public VersionPathData data;
    }

    [SerializeField]
    public class VersionPathData
    {
        public string appId;
        public string partCode;
        public string version;
        public string path;
        public string modifyTime;
    }

    public class DownLoadQueue
    {
        //成功回调
        private Action<string> SucceedHandle;
        //失败回调
        private Action<Exception> ExceptionHandle;

        /// <summary>
        /// The constructor replaces this empty queue with the caller's own, so the caller's queue
        /// is drained and its Count shows how many downloads remain.
        /// </summary>
        private Queue<PathPair> _quePaths = new Queue<PathPair>();
        private HttpHelper _helper = new HttpHelper();
        //构造函数
        public DownLoadQueue(Queue<PathPair> quePaths, Action<string> succeedHandle, Action<Exception> exceptionHandle)
        {
            _quePaths = quePaths;
            SucceedHandle = succeedHandle;
            ExceptionHandle = exceptionHandle;
        }
        //StartDownLoad
        public void StartDownLoad()
        {
            try
            {
                // Any exception ends the loop. The failing pair is already dequeued, but later
                // pairs stay in the queue, so calling StartDownLoad again continues with them.
                while (_quePaths.Count > 0)
                {
                    PathPair _pair = _quePaths.Dequeue();
                    _helper.Dowload(_pair.OriginPath, _pair.TargetPath);
                    if (SucceedHandle != null)
                    {
                        SucceedHandle.Invoke(_pair.TargetPath);
                    }
                }
            }
            catch (Exception ex)
            {
                if (ExceptionHandle != null)
                {
                    ExceptionHandle.Invoke(ex);
                }
            }
        }
    }
    public class PathPair
    {
        private string originPath;
        private string targetPath;
        public PathPair(string originPath, string targetPath)
        {
            this.originPath = originPath;
            this.targetPath = targetPath;
        }

        public string OriginPath
        {
            get
            {
                return originPath;
            }
        }

        public string TargetPath
        {
            get
            {
                return targetPath;
            }
        }
    }
}
