// Stand-in for Unity's engine: renderers, effects and animation components that draw or play nothing, vibration and the immediate-mode GUI.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_Material;

        /// <summary>As Unity: this renderer's own material, made on the first read.</summary>
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material { name = name }); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    public class TextMesh : Component
    {
        [SerializeField]
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }

    public enum PlayMode
    {
        StopAll = 4,
    }

    public class Animation : Behaviour
    {
        public bool Play(string animation)
        {
            return true;
        }

        public bool Play(string animation, PlayMode mode)
        {
            return true;
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("[vibrate]");
        }
    }

    /// <summary>No immediate-mode GUI is drawn, so nothing is ever pressed.</summary>
    public static class GUILayout
    {
        public static bool Button(string text)
        {
            return false;
        }
    }
}
