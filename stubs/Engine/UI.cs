// Stand-in for Unity UI (UnityEngine.UI, .EventSystems, .Events): graphics, texts, toggles and
// buttons as plain state; a Graphic builds its mesh through OnPopulateMesh when it is enabled.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        private readonly List<Vector3> positions = new List<Vector3>();

        public int currentVertCount { get { return positions.Count; } }

        public void Clear() { positions.Clear(); }

        /// <summary>
        /// Keeps only the position; Unity's VertexHelper also stores the color and uv.
        /// </summary>
        public void AddVert(Vector3 position, Color color, Vector2 uv0) { positions.Add(position); }
    }

    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        private readonly VertexHelper mesh = new VertexHelper();

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        /// <summary>Vertices of the mesh built the last time the graphic was enabled.</summary>
        public int vertexCount { get { return mesh.currentVertCount; } }

        /// <summary>
        /// Builds the mesh at once, whereas Unity marks the graphic dirty and rebuilds it at the
        /// next canvas update.
        /// </summary>
        protected virtual void OnEnable() { OnPopulateMesh(mesh); }

        /// <summary>The base draws one quad over the rect.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = rectTransform.rect;
            vh.AddVert(new Vector3(r.x, r.y, 0), color, new Vector2(0, 0));
            vh.AddVert(new Vector3(r.x, r.y + r.height, 0), color, new Vector2(0, 1));
            vh.AddVert(new Vector3(r.x + r.width, r.y + r.height, 0), color, new Vector2(1, 1));
            vh.AddVert(new Vector3(r.x + r.width, r.y, 0), color, new Vector2(1, 0));
        }
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced }

        public Sprite sprite;
        public Type type;
        /// <summary>
        /// Not clamped here, unlike Unity, which clamps fillAmount to 0..1.
        /// </summary>
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class RectMask2D : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}
