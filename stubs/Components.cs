// Stand-in for the Unity engine: the built-in components that the game's scripts use. There is no
// renderer: meshes, sounds, animations and UI only hold their values.
using System;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box around the transform's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 d = transform.TransformPoint(center) - other.transform.TransformPoint(other.center);
            Vector3 reach = Vector3.Scale(size, transform.lossyScale) * 0.5f + Vector3.Scale(other.size, other.transform.lossyScale) * 0.5f;
            return MathF.Abs(d.x) < MathF.Abs(reach.x) && MathF.Abs(d.y) < MathF.Abs(reach.y) && MathF.Abs(d.z) < MathF.Abs(reach.z);
        }
    }

    public class Rigidbody : Component
    {
        Vector3 velocity, angularVelocity, force, torque;

        public void AddForce(Vector3 f) => force += f;
        public void AddRelativeForce(Vector3 f) => force += transform.rotation * f;
        public void AddTorque(Vector3 t) => torque += t;

        /// <summary>One fixed step with gravity: a force changes the velocity by force × step ÷ mass, mass 1.</summary>
        internal void Step()
        {
            velocity += (new Vector3(0, -9.81f, 0) + force) * Time.deltaTime;
            angularVelocity += torque * Time.deltaTime;
            force = torque = Vector3.zero;
            transform.position += velocity * Time.deltaTime;
            float angle = angularVelocity.magnitude * Time.deltaTime;
            if (angle > 0) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh => mesh;
    }

    /// <summary>Its arrays are copied in and out, as Unity's are.</summary>
    public class Mesh : Object
    {
        Vector3[] v;
        Vector2[] u;
        int[] t;
        public Vector3[] vertices { get => (Vector3[])v?.Clone(); set => v = (Vector3[])value?.Clone(); }
        public Vector2[] uv { get => (Vector2[])u?.Clone(); set => u = (Vector2[])value?.Clone(); }
        public int[] triangles { get => (int[])t?.Clone(); set => t = (int[])value?.Clone(); }
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>A plain projection: 100 pixels a unit around the screen's centre.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(Screen.width / 2 + d.x * 100, Screen.height / 2 + d.y * 100, d.z);
        }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
