// Stand-in for the Unity game engine's UI and image-effect parts (namespaces UnityEngine.UI,
// UnityEngine.EventSystems, UnityStandardAssets.ImageEffects): components that hold what the
// scripts set, with nothing drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic { }

    public class RawImage : Graphic { }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        private static EventSystem currentValue;

        /// <summary>The scene's event system, made on first use when the scene has none.</summary>
        public static EventSystem current
        {
            get
            {
                if (!currentValue)
                    currentValue = new GameObject("EventSystem").AddComponent<EventSystem>();
                return currentValue;
            }
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer = null) { }
    }

    public class BaseEventData { }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.Behaviour { }
}
