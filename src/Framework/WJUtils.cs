/*
 * Static helpers: a name search over a hierarchy, and pass-throughs to Device for the build
 * channel and purchase state.
 */
using UnityEngine;

public static class WJUtils
{
    // 在所有子节点（包括未激活的）中按名字查找，返回第一个匹配的对象，找不到返回null
    public static GameObject FindGameObjectByNameInAllChildren(GameObject parentGo, string name)
    {
        // Depth-first: a match under an earlier child wins over a later sibling, and parentGo
        // itself is not compared.
        foreach (Transform child in parentGo.transform)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindGameObjectByNameInAllChildren(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static string GetChannelName()
    {
        return Device.Build.channelName;
    }

    public static bool IsInAppPurchased(string productId)
    {
        return Device.AppStore.IsPurchased(productId);
    }
}
