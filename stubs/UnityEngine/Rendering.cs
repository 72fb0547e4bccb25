// Stand-in for Unity 4's rendering and physics components, not Unity itself: nothing is drawn or
// simulated; renderers keep their materials, cameras their projection, colliders find their body.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        Material instance;

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new[] { value }; instance = null; }
        }

        /// <summary>The first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (instance == null && sharedMaterial != null)
                {
                    instance = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                    sharedMaterials = new[] { instance };
                }
                return instance;
            }
            set { sharedMaterials = new[] { value }; instance = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; name = ""; }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            shader = source.shader;
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> loaded = new Dictionary<string, Shader>();

        /// <summary>A shader the build holds; Find returns it by name.</summary>
        public Shader(string name)
        {
            this.name = name;
            loaded[name] = this;
        }

        public static Shader Find(string name) { return loaded.TryGetValue(name, out Shader s) ? s : null; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>Nothing is drawn, so the pixels are not kept.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            name = "";
        }

        public void SetPixels(Color[] colors) { }
        public void Apply() { }
    }

    public class Camera : Behaviour
    {
        Matrix4x4? projection;

        public Matrix4x4 projectionMatrix
        {
            get { return projection ?? Matrix4x4.Perspective(60, (float)Screen.width / Screen.height, 0.3f, 1000); }
            set { projection = value; }
        }

        public void ResetProjectionMatrix() { projection = null; }
        public void ResetWorldToCameraMatrix() { }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class Collider : Component
    {
        /// <summary>The Rigidbody on this collider's object or its nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }
}
