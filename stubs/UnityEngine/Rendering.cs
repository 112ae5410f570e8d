// Stand-in for the Unity engine's rendering components: Camera (orthographic picking), renderers, Material and particles; they only hold their fields.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        Material materialValue;

        public int sortingOrder { get; set; }

        public Material material
        {
            get
            {
                if (materialValue == null)
                {
                    materialValue = new Material();
                    materialValue.name = name + " (Instance)";
                }
                return materialValue;
            }
            set { materialValue = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; }
    }

    public sealed class EllipsoidParticleEmitter : ParticleEmitter
    {
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        // The enabled Camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindActive(typeof(Camera)))
                {
                    Camera camera = (Camera)o;
                    if (camera.enabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // Orthographic, screen point == world point: the ray starts at (x, y) on the camera's plane and looks along +z.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(new Vector3(pos.x, pos.y, transform.position.z));
        }
    }
}
