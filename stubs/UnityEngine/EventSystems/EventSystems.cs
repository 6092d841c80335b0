// Stand-in for UnityEngine.EventSystems: the pointer handler interfaces and the EventSystem's click
// routing. EventSystem.Click(go) (stand-in only) delivers a pointer click on go as Unity's input module
// would: refused unless go is active, every CanvasGroup above it blocks raycasts and is interactable,
// and its Button (if any) is enabled and interactable.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                    if (group.enabled && (!group.blocksRaycasts || !group.interactable)) return false;
            UI.Button button = go.GetComponent<UI.Button>();
            if (button != null && !(button.enabled && button.interactable)) return false;

            Vector2 pointer = Input.mousePosition;
            var data = new PointerEventData { position = pointer, pressPosition = pointer };
            // Down, up, then click, in Unity's order; the Button's own click handler invokes onClick.
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb.enabled && mb is IPointerDownHandler h) h.OnPointerDown(data);
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb.enabled && mb is IPointerUpHandler h) h.OnPointerUp(data);
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb.enabled && mb is IPointerClickHandler h) h.OnPointerClick(data);
            return true;
        }
    }
}
