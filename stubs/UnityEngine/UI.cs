// Stand-in for Unity's UI scripts (UnityEngine.UI): each keeps what a player would see.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        float fill = 1;
        public Sprite sprite;
        /// <summary>Clamped to 0..1, as in Unity.</summary>
        public float fillAmount { get => fill; set => fill = value < 0 ? 0 : value > 1 ? 1 : value; }
        public void SetNativeSize() { }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Slider : MonoBehaviour
    {
        public float value { get; set; }
    }
}
