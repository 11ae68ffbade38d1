// Stands in for Unity's yield instructions (Coroutine, WaitForSeconds, AsyncOperation) and UnityEngine.SceneManagement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal decimal time;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Completes on the frame after it starts (or at once when readyFrame is already reached).
    public class AsyncOperation : YieldInstruction
    {
        internal int readyFrame;
        internal System.Action onDone;
        bool done;

        public bool isDone
        {
            get
            {
                if (!done && Time.frameCount >= readyFrame) { done = true; onDone?.Invoke(); }
                return done;
            }
        }
        public float progress => isDone ? 1f : 0f;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    // There are no scene files: a Single load unloads the current scene (objects not kept by DontDestroyOnLoad) a frame later.
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            EngineHost.Operation(mode == LoadSceneMode.Single ? EngineHost.UnloadScene : null);
    }
}
