// Stand-in for Unity's animation, sprite, timeline, UI, TextMeshPro and scene modules: plain holders of
// the state the project sets, for the host and the tests to read. Not Unity itself.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>Keeps its parameters, triggers (as bools) and the state last played.</summary>
    public class Animator : Behaviour
    {
        // Made on first use, so a copy of a prefab gets its own.
        Dictionary<string, object> _parameters;
        Dictionary<string, object> Parameters => _parameters ??= new();
        public string playedState { get; private set; }
        public void Play(string stateName) => playedState = stateName;
        public void SetBool(string name, bool value) => Parameters[name] = value;
        public bool GetBool(string name) => Parameters.TryGetValue(name, out var value) && (bool)value;
        public void SetInteger(string name, int value) => Parameters[name] = value;
        public int GetInteger(string name) => Parameters.TryGetValue(name, out var value) ? (int)value : 0;
        public void SetTrigger(string name) => Parameters[name] = true;
    }

    public enum SpriteDrawMode { Simple, Sliced }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Vector2 size;
        public SpriteDrawMode drawMode;
    }
}

namespace UnityEngine.Playables
{
    public enum DirectorWrapMode { Hold }

    public class PlayableAsset : Object
    {
        public double duration;
    }

    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset { get; private set; }
        public double duration => playableAsset?.duration ?? 0;
        public void Play(PlayableAsset asset, DirectorWrapMode mode) => playableAsset = asset;
    }
}

namespace UnityEngine.Timeline
{
    public class TimelineAsset : Playables.PlayableAsset { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene's objects go and the host's builder for the name runs.</summary>
        public static void LoadScene(string sceneName) => Host.Load(sceneName);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick { get; } = new();

        public class ButtonClickedEvent
        {
            readonly List<UnityAction> _calls = new();
            public void AddListener(UnityAction call) => _calls.Add(call);
            public void RemoveAllListeners() => _calls.Clear();
            public void Invoke() => _calls.ToList().ForEach(call => call());
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class ScrollRect : Behaviour { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
