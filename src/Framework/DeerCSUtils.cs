/*
 * Static helpers for getting or adding a component, scaling screen pixels to UI units, and
 * checking whether the system language is Chinese.
 */
using UnityEngine;

public static class DeerCSUtils
{
    // UI的参考高度
    private const float ReferenceHeight = 768f;

    // 获取组件，没有的话就添加一个
    public static T GetComponent<T>(GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    // 屏幕像素转换为UI单位的比例
    public static float GetPixelSizeAdjustment()
    {
        // Example: on a 1536 px tall screen this returns 0.5, so a 100 px move becomes 50 UI
        // units.
        return ReferenceHeight / Screen.height;
    }

    public static bool IsChinese()
    {
        SystemLanguage language = Application.systemLanguage;
        return language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional;
    }
}
