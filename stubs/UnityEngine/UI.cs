// Stand-in for the game engine's UI and event types and the namespaces the scripts name in usings;
// the engine is not on these machines and is not rebuilt.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        internal override string Shows() => "sprite " + (sprite?.name ?? "none") + (fillAmount < 1 ? $" fill {fillAmount:0.00}" : "");
    }

    public class Text : Behaviour
    {
        public string text;
        internal override string Shows() => $"\"{text}\"";
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.SceneManagement { public class SceneManager { } }
namespace UnityEngine.Advertisements { public class Advertisement { } }
namespace UnityEngine.Analytics { public class Analytics { } }
