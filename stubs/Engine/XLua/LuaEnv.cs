// Stands in for xLua's LuaEnv and ObjectTranslator: runs Lua on the MoonSharp interpreter; C# types are reached as CS.Namespace.Type, each wrapped on first use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;
using MoonSharp.Interpreter.Interop.RegistrationPolicies;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        static readonly List<Action<LuaEnv, ObjectTranslator>> initers = new List<Action<LuaEnv, ObjectTranslator>>();

        // The engine stand-in's UnityEngine types would make MoonSharp take this for a Unity player and look for scripts in its assets.
        static LuaEnv()
        {
            typeof(Script).Assembly.GetType("MoonSharp.Interpreter.Platforms.PlatformAutoDetector")
                .GetField("m_AutoDetectionsDone", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
        }

        public static void AddIniter(Action<LuaEnv, ObjectTranslator> initer) { initers.Add(initer); }

        public readonly Script L = new Script();
        public readonly ObjectTranslator translator;

        public LuaEnv()
        {
            // As xLua does: the generated registration class's static constructor adds the initers.
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type gen = asm.GetType("CSObjectWrap.XLua_Gen_Initer_Register__");
                if (gen != null) RuntimeHelpers.RunClassConstructor(gen.TypeHandle);
            }
            translator = new ObjectTranslator(this);
            foreach (var initer in initers) initer(this, translator);
            L.Globals["CS"] = translator.NamespaceTable("");
        }

        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            DynValue r = L.DoString(chunk, null, chunkName);
            if (r.Type == DataType.Tuple) return r.Tuple.Select(v => v.ToObject()).ToArray();
            return r.IsVoid() ? new object[0] : new[] { r.ToObject() };
        }

        public void Dispose() { }
    }

    public class ObjectTranslator
    {
        readonly LuaEnv env;
        readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        readonly Dictionary<Type, Action<Script>> loaders = new Dictionary<Type, Action<Script>>();
        readonly DynValue callable;

        // As in xLua, a type is called to construct: CS.UnityEngine.GameObject("name").
        public ObjectTranslator(LuaEnv env)
        {
            this.env = env;
            callable = env.L.DoString("return function(s) return setmetatable({}, {__index = s, __call = function(_, ...) return s.__new(...) end}) end");
        }

        DynValue Callable(DynValue staticType) { return env.L.Call(callable, staticType); }

        public void DelayWrapLoader(Type type, Action<Script> loader)
        {
            loaders[type] = loader;
            types[type.FullName] = type;
            lock (Wrapped.types) Wrapped.types.Add(type);
        }

        // As xLua's translator does when it pushes an object: a registered type is wrapped then, even if no chunk named it yet.
        sealed class Wrapped : IRegistrationPolicy
        {
            internal static readonly HashSet<Type> types = new HashSet<Type>();
            public IUserDataDescriptor HandleRegistration(IUserDataDescriptor newDescriptor, IUserDataDescriptor oldDescriptor) { return newDescriptor; }
            public bool AllowTypeAutoRegistration(Type type) { lock (types) return types.Contains(type); }
        }

        static ObjectTranslator() { UserData.RegistrationPolicy = new Wrapped(); }

        // A table whose missing keys resolve to the registered type of that full name (wrapped then) or to a deeper namespace.
        internal Table NamespaceTable(string prefix)
        {
            Table t = new Table(env.L);
            Table meta = new Table(env.L);
            meta["__index"] = DynValue.NewCallback((ctx, args) =>
            {
                string name = prefix + args[1].String;
                Type type;
                DynValue v;
                if (types.TryGetValue(name, out type))
                {
                    Action<Script> loader;
                    if (loaders.TryGetValue(type, out loader)) { loader(env.L); loaders.Remove(type); }
                    v = Callable(UserData.CreateStatic(type));
                }
                else if (types.Keys.Any(k => k.StartsWith(name + ".")))
                    v = DynValue.NewTable(NamespaceTable(name + "."));
                else
                    return DynValue.Nil;
                args[0].Table.Set(args[1], v);
                return v;
            });
            t.MetaTable = meta;
            return t;
        }
    }
}
