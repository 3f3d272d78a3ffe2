// A plain stand-in for the Unity engine, not the engine: the components that the scripts use, as
// plain values. Nothing is rendered; a renderer only holds its material.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A material: its name and the colours set on it.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        /// <summary>
        /// A colour that was never set reads as default(Color).
        /// </summary>
        public Color GetColor(string name)
        {
            return colors.TryGetValue(name, out Color value) ? value : default(Color);
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get { return points.Length; }
            set { System.Array.Resize(ref points, value); }
        }

        /// <summary>
        /// Takes the first positionCount of positions.
        /// </summary>
        public void SetPositions(Vector3[] positions)
        {
            System.Array.Copy(positions, points, System.Math.Min(positions.Length, points.Length));
        }

        public Vector3 GetPosition(int index)
        {
            return points[index];
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public bool usePhysicalProperties;

        /// <summary>
        /// The scene's first active camera.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Component
    {
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Tells whether the pointer is over UI; the host sets pointerOverGameObject.
    /// </summary>
    public class EventSystem : Component
    {
        public bool pointerOverGameObject;

        /// <summary>
        /// The scene's active EventSystem.
        /// </summary>
        public static EventSystem current
        {
            get { return FindObjectOfType<EventSystem>(); }
        }

        public bool IsPointerOverGameObject()
        {
            return pointerOverGameObject;
        }
    }
}
