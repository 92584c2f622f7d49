// Stand-in for the Unity engine: UnityEngine.UI (Graphic, Image, Text, Button; values only, nothing is drawn)
// and UnityEngine.Events (UnityAction).
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { public Color color = Color.white; }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public void SetNativeSize() { }
    }
    public class Text : Graphic { public string text = ""; }
    public class Button : MonoBehaviour { }
}
