// Stands in for the Unity engine: UI components, Animator, colliders, camera and the scene manager.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>Keeps the last SetTrigger/Play name in mLastState so a screen dump can show it.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string mLastState;
        public void SetTrigger(string name) { mLastState = name; }
        public void Play(string stateName) { mLastState = stateName; }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class Camera : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }
    public class Text : Graphic
    {
        public string text = "";
    }
    public class Image : Graphic
    {
        public Sprite sprite;
    }
    public class RawImage : Graphic { public Texture texture; }

    public class Selectable : MonoBehaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public class InputField : Selectable
    {
        public string text = "";
    }
    public class Scrollbar : Selectable { public float value; }
    public class ScrollRect : MonoBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        Vector2 mNormalizedPosition;
        /// <summary>Setting it scrolls the view there, which reports the new position.</summary>
        public Vector2 normalizedPosition { get { return mNormalizedPosition; } set { mNormalizedPosition = value; onValueChanged.Invoke(value); } }
    }
    public class CanvasScaler : MonoBehaviour { public Vector2 referenceResolution = new Vector2(800, 600); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>LoadScene takes effect at the end of the frame: every object not kept by DontDestroyOnLoad goes, then the scene's registered builder runs.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> sBuilders = new Dictionary<string, Action>();
        internal static string sPending, sActive = "";
        public static void RegisterScene(string name, Action builder) { sBuilders[name] = builder; }
        public static void LoadScene(string sceneName) { sPending = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = sActive }; }

        internal static void Flush()
        {
            string name = sPending;
            if (name == null) return;
            sPending = null;
            if (!sBuilders.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered."); return; }
            EngineLoop.UnloadScene();
            sActive = name;
            build();
        }
    }
}
