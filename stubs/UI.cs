// Stand-in for UnityEngine.UI and UnityEngine.Events.
namespace UnityEngine.UI
{
    /// <summary>A screen image.</summary>
    public class Image : Component
    {
        public Color color;
    }
}

namespace UnityEngine.Events
{
    /// <summary>Calls the scene adds.</summary>
    public class UnityEvent
    {
        event Action calls;

        public void AddListener(Action call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}
