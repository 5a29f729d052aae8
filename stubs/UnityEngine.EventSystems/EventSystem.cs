// Stand-in for UnityEngine.EventSystems: the EventSystem holds the selection; its static methods let the host deliver pointer and navigation events.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();
        private static readonly List<GameObject> hovered = new List<GameObject>();
        private static PointerEventData pointer;
        private static GameObject lastPress;
        private static GameObject[] objectsUnderPointer = new GameObject[0];

        private GameObject selected;

        public static EventSystem current { get { return systems.Count > 0 ? systems[0] : null; } }

        public GameObject currentSelectedGameObject { get { return selected; } }

        public bool alreadySelecting { get; private set; }

        protected virtual void OnEnable()
        {
            systems.Add(this);
        }

        protected virtual void OnDisable()
        {
            systems.Remove(this);
        }

        /// <summary>Sends deselect to the old selection and select to the new one.</summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (alreadySelecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            alreadySelecting = true;
            if (selected != this.selected)
            {
                BaseEventData data = new BaseEventData(this);
                ExecuteEvents.Execute(this.selected, data, ExecuteEvents.deselectHandler);
                this.selected = selected;
                ExecuteEvents.Execute(selected, data, ExecuteEvents.selectHandler);
            }
            alreadySelecting = false;
        }

        /// <summary>Host: fixes what RaycastAll answers (topmost first); with none given, RaycastAll hit-tests the UI rects again.</summary>
        public static void SetObjectsUnderPointer(params GameObject[] topmostFirst)
        {
            objectsUnderPointer = topmostFirst ?? new GameObject[0];
        }

        /// <summary>
        /// The objects under eventData.position, topmost first: the host's list when set, else every raycast-target
        /// Graphic whose rect contains the point and whose canvas has an enabled GraphicRaycaster, ordered as drawn.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (objectsUnderPointer.Length > 0)
            {
                foreach (GameObject go in objectsUnderPointer)
                {
                    if (go != null && go.activeInHierarchy)
                    {
                        raycastResults.Add(new RaycastResult { gameObject = go });
                    }
                }
                return;
            }
            List<KeyValuePair<string, GameObject>> hits = new List<KeyValuePair<string, GameObject>>();
            foreach (Graphic graphic in FindObjectsOfType<Graphic>())
            {
                Canvas canvas = graphic.GetComponentInParent<Canvas>();
                GraphicRaycaster raycaster = canvas != null ? canvas.GetComponent<GraphicRaycaster>() : null;
                if (!graphic.isActiveAndEnabled || !graphic.raycastTarget || raycaster == null || !raycaster.isActiveAndEnabled || !BlocksRaycasts(graphic.transform))
                {
                    continue;
                }
                Canvas root = RootCanvas(canvas.transform);
                Camera cam = EventCamera(root);
                Vector2 local;
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(graphic.rectTransform, eventData.position, cam, out local) && graphic.rectTransform.rect.Contains(local))
                {
                    Canvas sorting = canvas.overrideSorting ? canvas : root;
                    string key = (cam == null ? "1" : "0") + (sorting.sortingOrder + 100000).ToString("D6") + DrawOrder(graphic.transform);
                    hits.Add(new KeyValuePair<string, GameObject>(key, graphic.gameObject));
                }
            }
            hits.Sort((a, b) => string.CompareOrdinal(b.Key, a.Key));
            foreach (KeyValuePair<string, GameObject> hit in hits)
            {
                raycastResults.Add(new RaycastResult { gameObject = hit.Value });
            }
        }

        /// <summary>The outermost canvas that holds t (t itself counts); null when none does.</summary>
        private static Canvas RootCanvas(Transform t)
        {
            Canvas root = null;
            for (; t != null; t = t.parent)
            {
                root = t.GetComponent<Canvas>() ?? root;
            }
            return root;
        }

        /// <summary>Host: the camera that go takes pointer events with, its root canvas's: none for an overlay or outside a canvas.</summary>
        public static Camera EventCameraOf(GameObject go)
        {
            return EventCamera(go != null ? RootCanvas(go.transform) : null);
        }

        /// <summary>The camera a root canvas takes its events with: none for an overlay.</summary>
        private static Camera EventCamera(Canvas root)
        {
            return root == null || root.renderMode == RenderMode.ScreenSpaceOverlay ? null : root.worldCamera;
        }

        private static bool BlocksRaycasts(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.blocksRaycasts)
                    {
                        return false;
                    }
                    if (group.enabled && group.ignoreParentGroups)
                    {
                        return true;
                    }
                }
            }
            return true;
        }

        private static string DrawOrder(Transform t)
        {
            string order = "";
            for (; t.parent != null; t = t.parent)
            {
                order = "." + t.GetSiblingIndex().ToString("D5") + order;
            }
            return order;
        }

        private static PointerEventData Pointer()
        {
            if (pointer == null)
            {
                pointer = new PointerEventData(current);
            }
            pointer.currentEventSystem = current;
            return pointer;
        }

        private static List<GameObject> Chain(GameObject go)
        {
            List<GameObject> chain = new List<GameObject>();
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
            {
                chain.Add(t.gameObject);
            }
            return chain;
        }

        /// <summary>Host: the pointer moves onto go (null: onto nothing). Objects left behind get exit; go and its parents not yet hovered get enter.</summary>
        public static void PointerEnter(GameObject go)
        {
            PointerEventData data = Pointer();
            List<GameObject> chain = Chain(go);
            foreach (GameObject old in hovered.ToArray())
            {
                if (!chain.Contains(old))
                {
                    hovered.Remove(old);
                    ExecuteEvents.Execute(old, data, ExecuteEvents.pointerExitHandler);
                }
            }
            data.pointerEnter = go;
            data.pointerCurrentRaycast = new RaycastResult { gameObject = go };
            foreach (GameObject target in chain)
            {
                if (!hovered.Contains(target))
                {
                    hovered.Add(target);
                    ExecuteEvents.Execute(target, data, ExecuteEvents.pointerEnterHandler);
                }
            }
        }

        /// <summary>Host: the pointer leaves go. go and its hovered parents get exit.</summary>
        public static void PointerExit(GameObject go)
        {
            PointerEventData data = Pointer();
            data.pointerEnter = null;
            data.pointerCurrentRaycast = new RaycastResult();
            foreach (GameObject target in Chain(go))
            {
                if (hovered.Remove(target))
                {
                    ExecuteEvents.Execute(target, data, ExecuteEvents.pointerExitHandler);
                }
            }
        }

        /// <summary>Host: a button is pressed over go (the pointer moves onto it first). Returns the object that took the press.</summary>
        public static GameObject PointerDown(GameObject go, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            PointerEnter(go);
            PointerEventData data = Pointer();
            data.button = button;
            data.eligibleForClick = true;
            data.dragging = false;
            data.delta = Vector2.zero;
            data.pressEventCamera = EventCameraOf(go);
            EventSystem system = current;
            if (system != null && ExecuteEvents.GetEventHandler<ISelectHandler>(go) != system.currentSelectedGameObject)
            {
                system.SetSelectedGameObject(null);
            }
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
            if (pressed == null)
            {
                pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            }
            float time = Time.unscaledTime;
            data.clickCount = pressed != null && pressed == lastPress && time - data.clickTime < 0.3f ? data.clickCount + 1 : 1;
            data.clickTime = time;
            data.pointerPress = pressed;
            lastPress = pressed;
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            return pressed;
        }

        /// <summary>Host: the button is released over go (may be null). Sends up to the pressed object, then click when released over it, or else drop onto go after a drag, then end drag.</summary>
        public static void PointerUp(GameObject go, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            PointerEnter(go);
            PointerEventData data = Pointer();
            data.button = button;
            GameObject pressed = data.pointerPress;
            ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
            if (pressed != null && data.eligibleForClick && ExecuteEvents.GetEventHandler<IPointerClickHandler>(go) == pressed)
            {
                ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerClickHandler);
            }
            else if (data.dragging)
            {
                ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.dropHandler);
            }
            if (data.dragging)
            {
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            }
            data.dragging = false;
            data.eligibleForClick = false;
            data.pointerDrag = null;
            data.pointerPress = null;
        }

        /// <summary>Host: press and release over go.</summary>
        public static void Click(GameObject go, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            PointerDown(go, button);
            PointerUp(go, button);
        }

        /// <summary>Host: press and release over go, the pointer being at position.</summary>
        public static void Click(GameObject go, Vector2 position, PointerEventData.InputButton button)
        {
            Pointer().position = position;
            Click(go, button);
        }

        /// <summary>
        /// Host: the pointer moves to position. What is now topmost under it gets enter, what it left gets exit; with a button
        /// held on a draggable object, the first move begins the drag and each move drags. Returns the object under the pointer.
        /// </summary>
        public static GameObject PointerMove(Vector2 position)
        {
            PointerEventData data = Pointer();
            data.delta = position - data.position;
            data.position = position;
            List<RaycastResult> hits = new List<RaycastResult>();
            if (current != null)
            {
                current.RaycastAll(data, hits);
            }
            GameObject over = hits.Count > 0 ? hits[0].gameObject : null;
            PointerEnter(over);
            if ((data.eligibleForClick || data.dragging) && data.pointerDrag != null && data.delta != Vector2.zero)
            {
                if (!data.dragging)
                {
                    StartDrag(data);
                }
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
            }
            return over;
        }

        /// <summary>Host: press over go at position and start dragging (begin drag goes to go's drag handler).</summary>
        public static void BeginDrag(GameObject go, Vector2 position, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            PointerEventData data = Pointer();
            data.position = position;
            PointerDown(go, button);
            if (data.pointerDrag != null)
            {
                StartDrag(data);
            }
        }

        private static void StartDrag(PointerEventData data)
        {
            data.dragging = true;
            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
            if (data.pointerPress != data.pointerDrag)
            {
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                data.eligibleForClick = false;
                data.pointerPress = null;
            }
        }

        /// <summary>Host: the dragging pointer moves to position.</summary>
        public static void DragTo(Vector2 position)
        {
            PointerEventData data = Pointer();
            data.delta = position - data.position;
            data.position = position;
            if (data.dragging)
            {
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
            }
        }

        /// <summary>Host: the dragging pointer is released at position over the object dropTarget (may be null).</summary>
        public static void EndDrag(GameObject dropTarget, Vector2 position)
        {
            if (position != Pointer().position)
            {
                DragTo(position);
            }
            PointerUp(dropTarget, Pointer().button);
        }

        /// <summary>Host: a whole drag of go from one point to another within one frame, released over dropTarget (may be null).</summary>
        public static void Drag(GameObject go, Vector2 from, Vector2 to, GameObject dropTarget = null)
        {
            BeginDrag(go, from);
            DragTo(to);
            EndDrag(dropTarget, to);
        }

        /// <summary>Host: the scroll wheel turns over go.</summary>
        public static GameObject Scroll(GameObject go, Vector2 scrollDelta)
        {
            PointerEventData data = Pointer();
            data.scrollDelta = scrollDelta;
            return ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.scrollHandler);
        }

        /// <summary>Host: submit (Enter / gamepad A) to go, or to the current selection when go is null.</summary>
        public static bool Submit(GameObject go = null)
        {
            EventSystem system = current;
            GameObject target = go != null ? go : system != null ? system.currentSelectedGameObject : null;
            return ExecuteEvents.Execute(target, new BaseEventData(system), ExecuteEvents.submitHandler);
        }

        /// <summary>Host: cancel (Escape / gamepad B) to go, or to the current selection when go is null.</summary>
        public static bool Cancel(GameObject go = null)
        {
            EventSystem system = current;
            GameObject target = go != null ? go : system != null ? system.currentSelectedGameObject : null;
            return ExecuteEvents.Execute(target, new BaseEventData(system), ExecuteEvents.cancelHandler);
        }
    }
}
