/*
 * Holds a response code and a list of resource entries, each with a path, a Unity path, a version
 * string and an update type.
 */
using System;
using System.Collections.Generic;

namespace DownloadModule
{
    [Serializable]
    public class ResConfig
    {
        public int code;
        public List<ResConfigNode> data = new List<ResConfigNode>();
    }   
    [Serializable]
    public class ResConfigNode
    {
        public string path;
        public string unityPath;
        public string vesrion;
        public int updateType;
    }
}
