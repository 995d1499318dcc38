// Stand-in for Unity's EventSystem and its pointer input module: raycasts the host-fed pointers and sends pointer and drag events.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        // The first enabled EventSystem.
        public static EventSystem current
        {
            get
            {
                foreach (EventSystem s in systems)
                {
                    if (s != null) return s;
                }
                return null;
            }
        }

        // The first active and enabled input module on this object.
        public BaseInputModule currentInputModule
        {
            get
            {
                foreach (BaseInputModule m in GetComponents<BaseInputModule>())
                {
                    if (m.isActiveAndEnabled) return m;
                }
                return null;
            }
        }

        private void OnEnable() { systems.Add(this); }
        private void OnDisable() { systems.Remove(this); }

        internal static void RunFrame()
        {
            EventSystem es = current;
            BaseInputModule module = es != null && es.isActiveAndEnabled ? es.currentInputModule : null;
            if (module != null) module.Process();
        }

        internal static void ResetAll() { systems.Clear(); }

        // What the pointer is over: the topmost UI graphic (last in hierarchy order; none under a CanvasGroup
        // that does not block raycasts), else the enabled collider with the lowest world z (the last of equals).
        internal static RaycastResult Raycast(Vector2 screen)
        {
            RaycastResult result = new RaycastResult();
            Camera cam = Camera.main;
            if (cam == null) return result;
            Vector2 p = cam.ScreenToWorldPoint(screen);
            GameObject hit = null;
            foreach (GameObject go in World.Objects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Graphic g in go.GetComponents<Graphic>())
                {
                    if (g.enabled && g.raycastTarget && g.Contains(p) && !g.UnderNonBlockingGroup()) hit = go;
                }
            }
            if (hit == null)
            {
                float z = float.PositiveInfinity;
                foreach (Collider2D c in Physics2D.Active())
                {
                    if (c.transform.position.z <= z && c.Contains(p))
                    {
                        hit = c.gameObject;
                        z = c.transform.position.z;
                    }
                }
            }
            if (hit == null) return result;
            result.gameObject = hit;
            result.worldPosition = new Vector3(p.x, p.y, hit.transform.position.z);
            return result;
        }
    }

    public abstract class BaseInputModule : MonoBehaviour
    {
        public abstract void Process();
    }

    public class StandaloneInputModule : BaseInputModule
    {
        // EventSystem.pixelDragThreshold's default: a drag begins once the pointer is this far from the press.
        private const float DragThreshold = 10f;
        // The pressed pointers by id, each with its event data from the press on.
        private readonly Dictionary<int, PointerEventData> _pressed = new Dictionary<int, PointerEventData>();

        // One step per pointer per frame, in id order: a press, a move while pressed, or a release (at the
        // last position), fed by the host through Input.
        public override void Process()
        {
            SortedSet<int> ids = new SortedSet<int>(Input.Pointers.Keys);
            ids.UnionWith(_pressed.Keys);
            foreach (int id in ids)
            {
                PointerEventData e;
                bool wasPressed = _pressed.TryGetValue(id, out e);
                if (!wasPressed) _pressed[id] = e = new PointerEventData(GetComponent<EventSystem>());
                Vector2 pos;
                bool down = Input.Pointers.TryGetValue(id, out pos);
                if (!down)
                {
                    pos = e.position;
                    _pressed.Remove(id);
                }
                e.delta = wasPressed ? pos - e.position : Vector2.zero;
                e.position = pos;
                e.pointerCurrentRaycast = EventSystem.Raycast(pos);
                if (!wasPressed) ProcessPress(e);
                else if (!down) ProcessRelease(e);
                else if (e.delta != Vector2.zero) ProcessDrag(e);
            }
        }

        // Pointer down up the hierarchy from the hit; remembers the pressed and the drag handler objects.
        protected virtual void ProcessPress(PointerEventData e)
        {
            e.eligibleForClick = true;
            e.delta = Vector2.zero;
            e.dragging = false;
            e.pressPosition = e.position;
            GameObject over = e.pointerCurrentRaycast.gameObject;
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(over, e, ExecuteEvents.pointerDownHandler);
            e.pointerPress = pressed != null ? pressed : ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            e.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
        }

        // Begin drag once past the threshold (a press on another object than the drag handler ends there:
        // pointer up, no click), then drag on every move.
        protected virtual void ProcessDrag(PointerEventData e)
        {
            if (e.pointerDrag == null) return;
            if (!e.dragging && (e.position - e.pressPosition).sqrMagnitude >= DragThreshold * DragThreshold)
            {
                ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.beginDragHandler);
                e.dragging = true;
            }
            if (!e.dragging) return;
            if (e.pointerPress != e.pointerDrag)
            {
                ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
                e.eligibleForClick = false;
                e.pointerPress = null;
            }
            ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.dragHandler);
        }

        // Pointer up to the pressed object, click when released over that same handler, then end drag.
        protected virtual void ProcessRelease(PointerEventData e)
        {
            ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(e.pointerCurrentRaycast.gameObject);
            if (e.pointerPress != null && e.pointerPress == clickHandler && e.eligibleForClick)
            {
                ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerClickHandler);
            }
            e.eligibleForClick = false;
            e.pointerPress = null;
            if (e.pointerDrag != null && e.dragging) ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.endDragHandler);
            e.dragging = false;
            e.pointerDrag = null;
        }
    }
}
