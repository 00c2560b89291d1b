// Unity stand-in: Unity cannot run here. Events, UI, EventSystems, the Input System, SceneManagement and U2D, with Unity's names.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }

    public class Image : Component
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class Text : Component
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static readonly List<InputAction> all = new();
        private bool enabled;

        public InputAction(string name = null)
        {
            this.name = name;
            all.Add(this);
        }

        public string name { get; }

        public event Action<CallbackContext> started, performed, canceled;

        public void Enable() => enabled = true;

        internal void Trigger(bool isPressed, Vector2 value)
        {
            var context = new CallbackContext { value = value };
            if (enabled && isPressed)
            {
                started?.Invoke(context);
                performed?.Invoke(context);
            }
            else if (enabled)
            {
                canceled?.Invoke(context);
            }
        }

        public struct CallbackContext
        {
            internal object value;

            public TValue ReadValue<TValue>() where TValue : struct => value is TValue v ? v : default;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int buildIndex) => this.buildIndex = buildIndex;

        public int buildIndex { get; }

        public string name => IsValid() ? UnityPlayer.BuildScenes[buildIndex] : null;

        public bool IsValid() => buildIndex >= 0 && buildIndex < UnityPlayer.BuildScenes.Length;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => UnityPlayer.activeScene;

        public static Scene GetSceneByName(string name) => GetActiveScene().name == name ? GetActiveScene() : new Scene(-1);

        public static void LoadScene(int sceneBuildIndex) => UnityPlayer.pendingScene = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(UnityPlayer.BuildScenes, sceneName));
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        /// <summary>Stand-in only: the names of the sprites the atlas packs; the art itself is blank.</summary>
        public string[] sprites;

        public Sprite GetSprite(string name) => Array.IndexOf(sprites, name) < 0 ? null : new Sprite { name = name, atlas = this.name };
    }
}
