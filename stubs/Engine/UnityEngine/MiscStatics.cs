// Stand-in for Unity's static services: Debug, Application, Input, Screen, GUI, GUIUtility, TextEditor.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception e)
        {
            Console.Error.WriteLine("Exception: " + e);
            Application.Logged(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "PersistentData");
        // The player host subscribes and stops its loop.
        public static event Action quitting;
        public static event Action<string, string, LogType> logMessageReceived;
        public static void Quit() => quitting?.Invoke();
        internal static void Logged(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
    }

    public static class Input
    {
        // No pointer or keyboard: the host sets the pointer; a key the host pressed is released in the next frame.
        internal static KeyCode? pressed;
        public static void Press(KeyCode key) => pressed = key;
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyUp(KeyCode key) => pressed == key;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class GUI
    {
        // Immediate-mode GUI is not drawn; a button reports true in the frame after the host pressed it by its text.
        internal static string pressed;
        public static void Press(string text) => pressed = text;
        public static bool Button(Rect position, string text) => text == pressed;
        public static void Label(Rect position, string text) { }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public class TextEditor
    {
        public GUIContent content = new GUIContent("");
        public string text { get => content.text; set => content.text = value; }
        public void OnFocus() { }
        public void Copy() => GUIUtility.systemCopyBuffer = content.text;
    }
}
