/*
 * Keeps one process-wide XLuaManager, made on first access, whose LuaEnv is built on the first
 * GetLuaEnv call and returned unchanged to every later caller, so the scripts run only once.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using XLua;

public class XLuaManager
{
    private static XLuaManager _instance;
    private LuaEnv mLuaEnv;

    public static XLuaManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new XLuaManager();
            }
            return _instance;
        }
    }

    // 第一次调用时创建LuaEnv，注册生成的扩展方法，再运行游戏的Lua脚本
    public LuaEnv GetLuaEnv()
    {
        if (mLuaEnv == null)
        {
            RuntimeHelpers.RunClassConstructor(typeof(InternalGlobalsExtensions).TypeHandle);
            mLuaEnv = new LuaEnv();
            string[] scripts = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Lua"), "*.lua");
            // Ordinal order is case-sensitive and culture-independent, e.g. "B.lua" runs before
            // "a.lua".
            Array.Sort(scripts, StringComparer.Ordinal);
            foreach (string script in scripts)
            {
                mLuaEnv.DoString(File.ReadAllText(script), Path.GetFileName(script));
            }
        }
        return mLuaEnv;
    }
}
