// Stand-in for Unity's UI components: Text, Image, Button and CanvasGroup hold their values; the
// host prints and clicks them.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Material material;
        public Color color = Color.white;
        public float fillAmount = 1f;
        public bool preserveAspect;
        public float alphaHitTestMinimumThreshold;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        // The Image on the button's object.
        public Image image
        {
            get { return GetComponent<Image>() ?? gameObject.AddComponent<Image>(); }
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}
