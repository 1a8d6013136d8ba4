// Stand-in for Unity's engine: renderers, effects, animation, camera, canvas and audio components that draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private bool m_Enabled = true;
        [SerializeField]
        private Material m_Material;

        private bool m_OwnMaterial;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>As Unity: the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!m_OwnMaterial)
                {
                    m_Material = m_Material != null ? new Material(m_Material) : new Material { name = name };
                    m_OwnMaterial = true;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                m_OwnMaterial = true;
            }
        }

        public Material sharedMaterial
        {
            get { return m_Material; }
            set
            {
                m_Material = value;
                m_OwnMaterial = false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        [SerializeField]
        private float m_Time = 5;

        public float time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public bool emitting { get; set; } = true;

        public void Clear()
        {
        }
    }

    public class LineRenderer : Renderer
    {
        [SerializeField]
        private Vector3[] m_Positions = new Vector3[0];
        [SerializeField]
        private float m_StartWidth = 1;
        [SerializeField]
        private float m_EndWidth = 1;
        [SerializeField]
        private bool m_UseWorldSpace = true;

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
        }

        public float startWidth
        {
            get { return m_StartWidth; }
            set { m_StartWidth = value; }
        }

        public float endWidth
        {
            get { return m_EndWidth; }
            set { m_EndWidth = value; }
        }

        public bool useWorldSpace
        {
            get { return m_UseWorldSpace; }
            set { m_UseWorldSpace = value; }
        }

        /// <summary>An index past the end grows the line, where Unity would only log an error.</summary>
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0)
                return;
            if (index >= m_Positions.Length)
                Array.Resize(ref m_Positions, index + 1);
            m_Positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return index >= 0 && index < m_Positions.Length ? m_Positions[index] : Vector3.zero;
        }

        public void SetPositions(Vector3[] positions)
        {
            m_Positions = (Vector3[])positions.Clone();
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class MeshFilter : Component
    {
    }

    public class TextMesh : Component
    {
        [SerializeField]
        private string m_Text = "";
        [SerializeField]
        private Color m_Color = Color.white;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class ParticleSystem : Component
    {
        private bool m_IsPlaying;

        public bool isPlaying
        {
            get { return m_IsPlaying; }
        }

        public void Play()
        {
            m_IsPlaying = true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }

        public void Clear()
        {
        }
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4,
    }

    /// <summary>Remembers the clip asked for; nothing moves.</summary>
    public class Animation : Behaviour
    {
        private string m_Playing;

        public bool isPlaying
        {
            get { return m_Playing != null; }
        }

        public bool IsPlaying(string name)
        {
            return m_Playing == name;
        }

        public bool Play()
        {
            return false;
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        public bool Play(string animation, PlayMode mode)
        {
            m_Playing = animation;
            return true;
        }

        public void Stop()
        {
            m_Playing = null;
        }
    }

    /// <summary>Keeps the parameters set on it; there is no state machine.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1;

        public void SetTrigger(string name)
        {
            m_Parameters[name] = true;
        }

        public void ResetTrigger(string name)
        {
            m_Parameters.Remove(name);
        }

        public void SetBool(string name, bool value)
        {
            m_Parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            object v;
            return m_Parameters.TryGetValue(name, out v) && v is bool b && b;
        }

        public void SetInteger(string name, int value)
        {
            m_Parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_Parameters[name] = value;
        }

        public void Play(string stateName)
        {
        }

        public void Play(string stateName, int layer)
        {
        }
    }

    /// <summary>
    /// A pinhole camera looking along its forward axis; the screen is Screen.width x height with
    /// y up.
    /// </summary>
    public class Camera : Behaviour
    {
        [SerializeField]
        private float m_FieldOfView = 60;
        [SerializeField]
        private bool m_Orthographic;
        [SerializeField]
        private float m_OrthographicSize = 5;

        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (var cam in FindObjectsOfType<Camera>())
                {
                    if (!cam.enabled || !cam.gameObject.activeInHierarchy)
                        continue;
                    if (cam.CompareTag("MainCamera"))
                        return cam;
                    if (any == null)
                        any = cam;
                }
                return any;
            }
        }

        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        private float PixelsPerUnitAt(float depth)
        {
            var halfHeight = m_Orthographic ? m_OrthographicSize : depth * (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            return Screen.height * 0.5f / Mathf.Max(1e-5f, halfHeight);
        }

        /// <summary>Screen pixels in x and y, distance in front of the camera in z.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var scale = PixelsPerUnitAt(local.z);
            return new Vector3(Screen.width * 0.5f + local.x * scale, Screen.height * 0.5f + local.y * scale, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var scale = PixelsPerUnitAt(position.z);
            var local = new Vector3((position.x - Screen.width * 0.5f) / scale, (position.y - Screen.height * 0.5f) / scale, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = WorldToScreenPoint(position);
            return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        }
    }

    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
    }

    public class Light : Behaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;
        [SerializeField]
        private float m_Intensity = 1;

        public LightType type { get; set; } = LightType.Directional;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public float intensity
        {
            get { return m_Intensity; }
            set { m_Intensity = value; }
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }

    public class Canvas : Behaviour
    {
        [SerializeField]
        private int m_SortingOrder;

        public RenderMode renderMode { get; set; }

        public Camera worldCamera { get; set; }

        public bool overrideSorting { get; set; }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField]
        private float m_Alpha = 1;
        [SerializeField]
        private bool m_Interactable = true;
        [SerializeField]
        private bool m_BlocksRaycasts = true;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }
    }

    /// <summary>Plays nothing; the game's AudioMgr prints what it plays.</summary>
    public class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_Clip;
        [SerializeField]
        private bool m_Loop;
        [SerializeField]
        private float m_Volume = 1;
        [SerializeField]
        private bool m_Mute;

        private bool m_IsPlaying;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public bool playOnAwake { get; set; }

        /// <summary>Only a looping source stays playing; a one-shot is over at once.</summary>
        public bool isPlaying
        {
            get { return m_IsPlaying && m_Loop; }
        }

        public void Play()
        {
            m_IsPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }

        public void Pause()
        {
            m_IsPlaying = false;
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

        public static void Label(string text)
        {
        }

        public static void BeginVertical()
        {
        }

        public static void EndVertical()
        {
        }

        public static void BeginHorizontal()
        {
        }

        public static void EndHorizontal()
        {
        }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static bool enabled { get; set; } = true;
    }
}
