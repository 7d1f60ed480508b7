// Stand-in for the Unity engine (not Unity itself): the built-in components that the game's
// scripts call, kept as plain data; nothing is drawn or heard.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Materials are shared with the original until read through materials or material, as in the engine.</summary>
    public class Renderer : Component
    {
        [SerializeField] Material[] shared = new Material[0];
        bool instanced;
        public Material[] materials
        {
            get
            {
                if (!instanced) shared = shared.Select(m => new Material { name = m.name, color = m.color, mainTexture = m.mainTexture }).ToArray();
                instanced = true;
                return (Material[])shared.Clone();
            }
            set { shared = (Material[])value.Clone(); instanced = true; }
        }
        public Material material
        {
            get { if (shared.Length == 0) materials = new[] { new Material() }; return materials[0]; }
            set { Material[] all = shared.Length == 0 ? new Material[1] : materials; all[0] = value; materials = all; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
        public bool flipX;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>Plays no animation; it records the state last asked for.</summary>
    public class Animator : Behaviour
    {
        public string currentState { get; private set; } = "";
        public void Play(string stateName) { currentState = stateName; }
    }

    /// <summary>Plays for its clip's length (over the pitch) on unscaled time; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        float end = float.MinValue;
        public bool isPlaying { get { return Time.unscaledTime < end; } }
        public void Play() { end = Time.unscaledTime + (clip == null ? 0 : clip.length / Math.Abs(pitch)); }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public void Play() { }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor;

        /// <summary>The first active, enabled Camera on an object tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Engine.Live().Where(g => g.activeInHierarchy && g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    /// <summary>The platform's social service is not rebuilt: no user signs in, and every report fails.</summary>
    public static class Social
    {
        public static SocialPlatforms.ILocalUser localUser { get; } = new SocialPlatforms.LocalUser();
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { bool authenticated { get; } }
    class LocalUser : ILocalUser { public bool authenticated { get { return false; } } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class ScreenOverlay : UnityEngine.MonoBehaviour { }

    public class Vortex : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Vector2 radius = new UnityEngine.Vector2(0.4f, 0.4f);
        public float angle = 50;
        public UnityEngine.Shader shader;
    }
}
