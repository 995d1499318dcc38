// Stand-in for Unity's UI components (Canvas, Graphic, Text, Image, Selectable, Button, Toggle, CanvasGroup), headless: state and pointer hits only.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        // The hit rect: centred on the world position, half size = sizeDelta / 2 scaled by lossyScale.
        internal bool Contains(Vector2 world)
        {
            RectTransform rt = transform as RectTransform;
            if (rt == null) return false;
            Vector3 c = transform.position, s = transform.lossyScale;
            return Mathf.Abs(world.x - c.x) <= rt.sizeDelta.x / 2 * Mathf.Abs(s.x)
                && Mathf.Abs(world.y - c.y) <= rt.sizeDelta.y / 2 * Mathf.Abs(s.y);
        }

        internal bool UnderNonBlockingGroup()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.blocksRaycasts) return true;
            }
            return false;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    // A Selectable takes the press (pointer down/up handler) even when not interactable, as in Unity.
    public class Selectable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable = true;

        public bool IsInteractable() { return interactable; }

        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public bool isOn;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable()) isOn = !isOn;
        }
    }
}
