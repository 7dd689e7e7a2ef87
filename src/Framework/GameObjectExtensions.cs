/*
 * Exposes the depth-first name search in WJUtils as an extension method on GameObject.
 */
using UnityEngine;

namespace ContainerCore
{
    public static class GameObjectExtensions
    {
        public static GameObject FindGameObjectByNameInAllChildren(this GameObject go, string name)
        {
            return WJUtils.FindGameObjectByNameInAllChildren(go, name);
        }
    }
}
