// Stands in for xLua's generated wrapper classes: each exposes its type to the Lua interpreter.
using System.Collections.Generic;
using MoonSharp.Interpreter;

namespace CSObjectWrap
{
    /// <summary>
    /// Each __Register ignores its Script argument and registers the type with MoonSharp's global
    /// UserData registry, so every script can then use instances of it.
    /// </summary>
    public static class UnityEngineGameObjectWrap { public static void __Register(Script L) { UserData.RegisterType<UnityEngine.GameObject>(); } }
    /// <summary>
    /// Only the closed type Dictionary&lt;string, int&gt; is registered, so dictionaries with other
    /// key or value types stay unregistered.
    /// </summary>
    public static class SystemCollectionsGenericDictionary_2SystemStringSystemInt32Wrap { public static void __Register(Script L) { UserData.RegisterType<Dictionary<string, int>>(); } }
    /// <summary>
    /// The typeof overload is used because Debug is a static class and cannot be a generic type
    /// argument.
    /// </summary>
    public static class UnityEngineDebugWrap { public static void __Register(Script L) { UserData.RegisterType(typeof(UnityEngine.Debug)); } }
    public static class UIDrawCallWrap { public static void __Register(Script L) { UserData.RegisterType<UIDrawCall>(); } }
    public static class UIInputWrap { public static void __Register(Script L) { UserData.RegisterType<UIInput>(); } }
    public static class UIWidgetWrap { public static void __Register(Script L) { UserData.RegisterType<UIWidget>(); } }
    public static class MediaPlayerCtrlWrap { public static void __Register(Script L) { UserData.RegisterType<MediaPlayerCtrl>(); } }
    public static class ForgePanelWrap { public static void __Register(Script L) { UserData.RegisterType<ForgePanel>(); } }
    public static class ComposePanelWrap { public static void __Register(Script L) { UserData.RegisterType<ComposePanel>(); } }
}
