/*
 * Extension helpers that filter a list of Unity objects down to its textures, find a transform
 * from a slash-separated path, and fit a texture into a box. LuaExtensions forwards its
 * ToTextureArray to the first class.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ContainerCoreMain
{
    public static class Extensions
    {
        public static Texture2D[] ToTextureArray(this List<Object> list)
        {
            // Order is kept; items that are not Texture2D, nulls included, are dropped.
            return list.OfType<Texture2D>().ToArray();
        }

        // "a/b/c"：从名为a的物体开始按层级查找
        public static Transform FindByHierarchyPath(this string path)
        {
            string[] names = path.Split('/');
            // GameObject.Find finds only active objects. Each later name is looked up among the
            // current transform's direct children, and the search stops with null at the first
            // miss.
            GameObject rootGo = GameObject.Find(names[0]);
            Transform result = rootGo != null ? rootGo.transform : null;
            for (int i = 1; i < names.Length && result != null; i++)
            {
                result = result.Find(names[i]);
            }
            return result;
        }

        // 保持宽高比，把纹理放进width x height x scale的区域中并居中；isRotate时宽高互换
        public static Rect BestFit(this Texture tex, float width, float height, float scale, bool isRotate)
        {
            float texWidth = isRotate ? tex.height : tex.width;
            float texHeight = isRotate ? tex.width : tex.height;
            float boxWidth = width * scale;
            float boxHeight = height * scale;
            // Example: a 400 by 200 texture in a 300 by 300 box gives fit 0.75 and a 300 by 150
            // rect at (0, 75). Rotated, the same texture counts as 200 by 400 and gives 150 by 300
            // at (75, 0).
            float fit = Mathf.Min(boxWidth / texWidth, boxHeight / texHeight);
            float fitWidth = texWidth * fit;
            float fitHeight = texHeight * fit;
            return new Rect((boxWidth - fitWidth) * 0.5f, (boxHeight - fitHeight) * 0.5f, fitWidth, fitHeight);
        }
    }
}

namespace LBLibraryUnityContainerCore.ContainerCoreXLua.LuaBehaviour
{
    public static class LuaExtensions
    {
        public static Texture2D[] ToTextureArray(this List<Object> list)
        {
            return ContainerCoreMain.Extensions.ToTextureArray(list);
        }
    }
}
