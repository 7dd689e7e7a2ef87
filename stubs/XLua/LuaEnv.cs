// Stand-in for xLua (the Lua bridge): LuaEnv hands Lua on to the MoonSharp interpreter. A method listed
// in InternalGlobals.extensionMethodMap can be called from Lua on an object of its key type, and
// C# arrays are read and written from Lua through genTryArrayGetPtr / genTryArraySetPtr.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;
using MoonSharp.Interpreter.Interop.RegistrationPolicies;

namespace XLua
{
    public class InternalGlobals
    {
        public delegate bool TryArrayGet(Type type, object obj, int index, out object value);
        public delegate bool TryArraySet(Type type, object obj, int index, object value);

        public static Dictionary<Type, IEnumerable<MethodInfo>> extensionMethodMap;
        public static TryArrayGet genTryArrayGetPtr;
        public static TryArraySet genTryArraySetPtr;
    }

    public static class StaticLuaCallbacks
    {
        public static bool __tryArrayGet(Type type, object obj, int index, out object value)
        {
            value = null;
            if (!(obj is Array array) || index < 0 || index >= array.Length)
                return false;
            value = array.GetValue(index);
            return true;
        }

        public static bool __tryArraySet(Type type, object obj, int index, object value)
        {
            if (!(obj is Array array) || index < 0 || index >= array.Length)
                return false;
            Type elementType = type.GetElementType();
            array.SetValue(elementType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, elementType), index);
            return true;
        }
    }

    public class LuaTable
    {
        private readonly Table mTable;
        internal LuaTable(Table table) { mTable = table; }
        public T Get<T>(string key) => mTable.Get(key).ToObject<T>();
        public void Set<TKey, TValue>(TKey key, TValue value) => mTable.Set(DynValue.FromObject(mTable.OwnerScript, key), DynValue.FromObject(mTable.OwnerScript, value));
    }

    public class LuaEnv
    {
        private readonly Script mScript;
        public LuaTable Global { get; }

        static LuaEnv()
        {
            // MoonSharp takes the UnityEngine types of these stand-ins for Unity itself and would look for
            // scripts in Unity's assets: it is told that its platform is already detected (plain .NET).
            typeof(Script).Assembly.GetType("MoonSharp.Interpreter.Platforms.PlatformAutoDetector")
                .GetField("m_AutoDetectionsDone", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
            UserData.RegistrationPolicy = new ExtensionPolicy();
        }

        public LuaEnv()
        {
            mScript = new Script();
            Global = new LuaTable(mScript.Globals);
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            // The env argument is ignored and the chunk runs against the global table, whereas
            // xLua runs it with env as its environment.
            DynValue result = mScript.DoString(chunk, null, chunkName);
            return result.Type == DataType.Tuple ? result.Tuple.Select(v => v.ToObject()).ToArray() : new[] { result.ToObject() };
        }
    }

    internal class ExtensionPolicy : IRegistrationPolicy
    {
        public IUserDataDescriptor HandleRegistration(IUserDataDescriptor newDescriptor, IUserDataDescriptor oldDescriptor)
        {
            return oldDescriptor ?? (newDescriptor is ExtensionDescriptor ? newDescriptor : new ExtensionDescriptor(newDescriptor));
        }

        public bool AllowTypeAutoRegistration(Type type) => true;
    }

    /// <summary>Looks a missing member up in the registered extension methods of the object's type.</summary>
    internal class ExtensionDescriptor : IUserDataDescriptor
    {
        private readonly IUserDataDescriptor mInner;
        public ExtensionDescriptor(IUserDataDescriptor inner) { mInner = inner; }
        public string Name => mInner.Name;
        public Type Type => mInner.Type;

        public DynValue Index(Script script, object obj, DynValue index, bool isDirectIndexing)
        {
            if (obj is Array && index.Type == DataType.Number && InternalGlobals.genTryArrayGetPtr != null)
                return InternalGlobals.genTryArrayGetPtr(obj.GetType(), obj, (int)index.Number, out object value) ? DynValue.FromObject(script, value) : DynValue.Nil;
            DynValue member = mInner.Index(script, obj, index, isDirectIndexing);
            if (member != null || index.Type != DataType.String || obj == null)
                return member;
            List<MethodInfo> methods = Extensions(obj.GetType(), index.String);
            if (methods.Count == 0)
                return null;
            return DynValue.NewCallback((context, args) => Call(script, methods, args));
        }

        private static List<MethodInfo> Extensions(Type type, string name)
        {
            var result = new List<MethodInfo>();
            if (InternalGlobals.extensionMethodMap == null)
                return result;
            for (Type t = type; t != null; t = t.BaseType)
                if (InternalGlobals.extensionMethodMap.TryGetValue(t, out IEnumerable<MethodInfo> methods))
                    result.AddRange(methods.Where(m => m.Name == name));
            return result;
        }

        private static DynValue Call(Script script, List<MethodInfo> methods, CallbackArguments args)
        {
            foreach (MethodInfo method in methods)
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (args.Count > parameters.Length || parameters.Skip(args.Count).Any(p => !p.HasDefaultValue))
                    continue;
                try
                {
                    object[] values = parameters.Select((p, i) => i < args.Count ? args[i].ToObject(p.ParameterType) : p.DefaultValue).ToArray();
                    return DynValue.FromObject(script, method.Invoke(null, values));
                }
                catch (ScriptRuntimeException)
                {
                }
                catch (InvalidCastException)
                {
                }
            }
            throw new ScriptRuntimeException("no extension method " + methods[0].Name + " takes these arguments");
        }

        public bool SetIndex(Script script, object obj, DynValue index, DynValue value, bool isDirectIndexing)
        {
            if (obj is Array && index.Type == DataType.Number && InternalGlobals.genTryArraySetPtr != null)
                return InternalGlobals.genTryArraySetPtr(obj.GetType(), obj, (int)index.Number, value.ToObject());
            return mInner.SetIndex(script, obj, index, value, isDirectIndexing);
        }

        public string AsString(object obj) => mInner.AsString(obj);
        public DynValue MetaIndex(Script script, object obj, string metaname) => mInner.MetaIndex(script, obj, metaname);
        public bool IsTypeCompatible(Type type, object obj) => mInner.IsTypeCompatible(type, obj);
    }
}
