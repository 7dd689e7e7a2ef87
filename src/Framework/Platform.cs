/*
 * Returns Unity's persistent data path, read again at every access.
 */
using UnityEngine;

namespace LIBII
{
    public static class Platform
    {
        public static string PERSISTENT_DATA_PATH
        {
            get { return Application.persistentDataPath; }
        }
    }
}
