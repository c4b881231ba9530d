// Stand-in for the Unity engine, written for this project: camera, colliders, renderers, meshes and immediate-mode GUI.
// Nothing is drawn; GUI calls only record their text so the host can read the screen.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            // Tags are ignored here: the first enabled camera on an active object is returned.
            // Unity returns the first enabled camera tagged MainCamera.
            get { return Engine.objects.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy); }
        }

        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }

        internal Bounds ViewBounds()
        {
            return new Bounds(transform.position, new Vector3(2f * orthographicSize * aspect, 2f * orthographicSize, 0f));
        }
    }

    public class Collider2D : Behaviour
    {
        // Empty while the collider is disabled or its object inactive, as Unity documents.
        public Bounds bounds { get { return enabled && gameObject.activeInHierarchy ? Shape() : new Bounds(); } }

        internal virtual Bounds Shape() { return new Bounds(transform.position, Vector3.zero); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public Vector2 offset { get; set; }

        internal override Bounds Shape()
        {
            var s = Vector3.Abs(transform.lossyScale);
            return new Bounds(transform.position + (Vector3)offset, new Vector3(size.x * s.x, size.y * s.y, 0f));
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        internal bool wasVisible;

        public Sprite sprite { get; set; }

        /// <summary>
        /// These bounds assume a one-unit square scaled by lossyScale and ignore the sprite. Unity
        /// sizes them from the sprite itself.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                var s = Vector3.Abs(transform.lossyScale);
                return new Bounds(transform.position, new Vector3(s.x, s.y, 0f));
            }
        }
    }

    public class Sprite : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public class Material : Object
    {
        public void SetColor(string name, Color value) { }
        public bool SetPass(int pass) { return true; }
    }

    public static class Graphics
    {
        public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
    }

    public static class GUI
    {
        public static void Box(Rect position, string text) { Engine.drawn.Add(text); }
        public static void Label(Rect position, string text) { Engine.drawn.Add(text); }

        public static bool Button(Rect position, string text)
        {
            Engine.drawn.Add(text);
            Vector2 p;
            if (Input.GetMouseButtonDown(0)) p = Input.mousePosition;
            else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) p = Input.GetTouch(0).position;
            else return false;
            return position.Contains(new Vector2(p.x, Screen.height - p.y));
        }
    }
}
