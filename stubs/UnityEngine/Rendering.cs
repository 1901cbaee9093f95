// Stand-in for the Unity engine: Renderer, MeshRenderer, Material, Shader, Texture, Texture2D
// and AudioClip. They hold state only; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material m_SharedMaterial;
        private bool m_HasInstance;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        // The first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!m_HasInstance)
                {
                    Material instance = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material((Shader)null);
                    instance.name = (m_SharedMaterial != null ? m_SharedMaterial.name : "Default-Material") + " (Instance)";
                    m_SharedMaterial = instance;
                    m_HasInstance = true;
                }
                return m_SharedMaterial;
            }
            set
            {
                m_SharedMaterial = value;
                m_HasInstance = value != null;
            }
        }

        public Material sharedMaterial
        {
            get { return m_SharedMaterial; }
            set
            {
                m_SharedMaterial = value;
                m_HasInstance = false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        private Shader m_Shader;
        private Color m_Color = Color.white;
        private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            m_Shader = shader;
            name = "";
        }

        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            m_Color = source.m_Color;
            foreach (KeyValuePair<string, Texture> pair in source.m_Textures)
                m_Textures[pair.Key] = pair.Value;
            name = source.name;
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        public void SetTexture(string name, Texture value)
        {
            m_Textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            return m_Textures.TryGetValue(name, out value) ? value : null;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Registry = new Dictionary<string, Shader>();

        private Shader(string shaderName)
        {
            name = shaderName;
        }

        // The shader the host registered under that name, else null.
        public static Shader Find(string name)
        {
            Shader shader;
            return name != null && s_Registry.TryGetValue(name, out shader) ? shader : null;
        }

        // Stand-in only: makes a shader that Find will return.
        public static Shader Register(string name)
        {
            Shader shader = new Shader(name);
            s_Registry[name] = shader;
            return shader;
        }

        // Stand-in only: forgets every registered shader.
        public static void ClearRegistry()
        {
            s_Registry.Clear();
        }
    }

    public class Texture : Object
    {
        private int m_Width;
        private int m_Height;

        public virtual int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public virtual int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            name = "";
        }
    }

    public sealed class AudioClip : Object
    {
        private float m_Length;

        private AudioClip()
        {
        }

        public float length
        {
            get { return m_Length; }
        }

        // Stand-in only: a clip with a name and a length in seconds (no samples).
        public static AudioClip Create(string name, float length)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Length = length;
            return clip;
        }
    }
}
