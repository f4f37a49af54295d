// Stand-in for the Unity engine (not the engine): the built-in components. Physics, rendering and
// sound are not simulated: each component keeps what is set on it; the host sets wheel rpm and
// ground contact, texture sizes and clip lengths.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
        public Texture(int width = 64, int height = 64) { this.width = width; this.height = height; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Unlike Unity's Shader.Find, which gives null for a shader name it cannot find, this stub
        /// never gives null: every name yields a new Shader with that name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        internal Material Copy() { var m = (Material)MemberwiseClone(); m.colors = new Dictionary<string, Color>(colors); return m; }
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// On first access Unity's renderer.material hands back a copy of the renderer's shared
        /// material. This stub has no shared material, so it creates a blank Material with no
        /// shader and a white _Color.
        /// </summary>
        public Material material { get => own ??= new Material(); set => own = value; }
        internal override Component Copy() { var r = (Renderer)base.Copy(); r.own = own?.Copy(); return r; }
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
        public float startSize { get; set; } = 1;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;

        // An orthographic camera looking down +z: orthographicSize is half the view's height in
        // world units.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            // Unlike Unity, this stub ignores the camera's rotation and its projection mode. The
            // camera is always treated as orthographic and looking down +z.
            float k = Screen.height / (2 * orthographicSize);
            return new Vector3((p.x - c.x) * k + Screen.width / 2f, (p.y - c.y) * k + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var c = transform.position;
            float k = Screen.height / (2 * orthographicSize);
            return new Vector3((s.x - Screen.width / 2f) / k + c.x, (s.y - Screen.height / 2f) / k + c.y, s.z + c.z);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(float length) { this.length = length; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }
    public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        public bool playOnAwake { get; set; } = true;
        public AudioRolloffMode rolloffMode { get; set; }
        public float minDistance { get; set; } = 1;

        // The clip plays on with game time and stops at its length; without a clip it stops at once.
        public void Play() { isPlaying = clip != null; if (clip != null && time >= clip.length) time = 0; }
        public void Stop() { isPlaying = false; time = 0; }
        /// <summary>
        /// Unity fills the samples with the spectrum of the audio now playing. This stub always
        /// clears the array to zeros.
        /// </summary>
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }

        internal void Advance(float dt)
        {
            if (!isPlaying) return;
            time += dt;
            if (clip == null || time >= clip.length) Stop();
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public struct WheelHit
    {
        public Vector3 point;
    }

    public class WheelCollider : Collider
    {
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }
        public float suspensionDistance { get; set; } = 0.3f;
        public float rpm { get; set; }
        public bool isGrounded { get; set; }

        public bool GetGroundHit(out WheelHit hit)
        {
            // Unity reports the contact point on the ground. This stub always reports the wheel's
            // own position, whether or not isGrounded is set.
            hit = new WheelHit { point = transform.position };
            return isGrounded;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        // Forces change the velocity at once, as an impulse would; nothing moves the body.
        public void AddRelativeForce(float x, float y, float z) { velocity += transform.rotation * new Vector3(x, y, z) / mass; }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            var away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            // With explosionRadius 0, Unity applies the full force at any distance. Here the
            // division gives infinity or NaN, falloff is not above 0, and no velocity is added.
            float falloff = 1 - Vector3.Distance(transform.position, explosionPosition) / explosionRadius;
            if (falloff > 0) velocity += away.normalized * explosionForce * falloff / mass;
        }
    }

    public class Collision
    {
        public Collider collider { get; }
        public Vector3 relativeVelocity { get; }
        public Collision(Collider collider, Vector3 relativeVelocity) { this.collider = collider; this.relativeVelocity = relativeVelocity; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        /// <summary>
        /// Unity stops collisions between the two colliders. This stub ignores both arguments and
        /// does nothing.
        /// </summary>
        public static void IgnoreCollision(Collider collider1, Collider collider2) { }

        /// <summary>
        /// Unlike Unity, this tests only each object's position against the sphere and ignores the
        /// colliders' size and centre. It also returns colliders that are disabled, which Unity
        /// leaves out.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Host.objects.Where(g => g.activeInHierarchy && Vector3.Distance(g.transform.position, position) <= radius)
                .SelectMany(g => g.components.OfType<Collider>()).ToArray();
    }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Rect pixelInset { get; set; }
    }

    public class GUIStyle { }

    public static class GUI
    {
        public static int depth;

        // Answers true when the mouse went down this frame inside the rect (y counts from the top).
        public static bool Button(Rect position, string text, GUIStyle style) =>
            Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));

        public static void DrawTexture(Rect position, Texture image) { Host.drawn.Add((position, image)); }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Resources
    {
        // The art is not here: each path gives one blank placeholder object named, as a loaded
        // asset is, after the path's last part.
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Unlike Unity, which gives null for a path with no asset, this never gives null, and
            // it ignores the type argument.
            if (!Host.resources.TryGetValue(path, out var go)) Host.resources[path] = go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
            return go;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
