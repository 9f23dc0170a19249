// Stand-in for the Unity engine: the components and assets the scripts use, each keeping the state its callers read.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public int cullingMask = -1;

        /// <summary>
        /// Unlike Unity, which returns the first enabled camera tagged MainCamera, this stub takes
        /// the first object with that tag and gives null if that object has no Camera.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }

        public static Camera mainCamera { get { return main; } }

        float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

        public Ray ScreenPointToRay(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height, h = HalfHeight(1);
            Vector3 off = new Vector3((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, orthographic ? 0 : 1);
            if (orthographic) return new Ray(transform.position + transform.rotation * off, transform.rotation * Vector3.forward);
            return new Ray(transform.position, transform.rotation * off);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Ray ray = ScreenPointToRay(p);
            return ray.origin + ray.direction * (p.z / Vector3.Dot(ray.direction, transform.rotation * Vector3.forward));
        }

        internal Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float h = HalfHeight(l.z), aspect = (float)Screen.width / Screen.height;
            return new Vector3((l.x / (h * aspect) + 1) / 2 * Screen.width, (l.y / h + 1) / 2 * Screen.height, l.z);
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float pitch = 1;
        float level = 1;
        [NonSerialized] float startTime = -1;

        public float volume { get { return level; } set { level = Mathf.Clamp(value, 0, 1); } }

        public bool isPlaying
        {
            get { return startTime >= 0 && clip != null && (loop || pitch <= 0 || Time.time - startTime < clip.length / pitch); }
        }

        public void Play()
        {
            if (clip == null) return;
            startTime = Time.time;
            Player.Print("sound " + clip.name);
        }

        public void Stop() { startTime = -1; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            color = source.color;
        }

        /// <summary>
        /// Empty in this stub; in Unity SetPass activates the given shader pass for the low-level
        /// drawing that follows.
        /// </summary>
        public void SetPass(int pass) { }
    }

    public class Renderer : Behaviour
    {
        public Material material;
    }

    public class TrailRenderer : Renderer
    {
        public float time;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color = Color.white;
    }

    public class LensFlare : Behaviour
    {
        public Color color = Color.white;
        public float brightness = 1;
    }

    public class GUITexture : Behaviour
    {
        public Color color = Color.white;
        public Rect pixelInset;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Empty here, whereas Unity's ParticleSystem.Play starts the system emitting.
        /// </summary>
        public void Play() { }
    }

    public class Collider : Behaviour { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public static class Physics
    {
        // The nearest enabled sphere collider whose surface the ray enters in front of its origin.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (GameObject g in Player.scene)
            {
                SphereCollider c = g.GetComponent<SphereCollider>();
                if (c == null || !c.enabled) continue;
                Vector3 s = g.transform.lossyScale;
                float r = c.radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                Vector3 oc = ray.origin - g.transform.position;
                float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r, disc = b * b - cc;
                if (cc <= 0 || disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t >= 0 && t < hit.distance) hit = new RaycastHit { transform = g.transform, distance = t };
            }
            return hit.transform != null;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }
}
