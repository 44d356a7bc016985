// Stand-in for the Unity engine (UnityEngine): camera, colliders, bodies, renderers, animation,
// particles and audio. Nothing is drawn; a played clip prints a line instead of sounding.
using System;

namespace UnityEngine
{
    /// <summary>Orthographic: a screen pixel maps to the world point under it.</summary>
    public class Camera : Behaviour
    {
        /// <summary>Host side: half the height of the view in world units.</summary>
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    // Only the object's activity is checked here, not the camera's own enabled
                    // flag; Unity's Camera.main also skips disabled cameras.
                    if (camera != null && go.tag == "MainCamera" && go.activeInHierarchy)
                        return camera;
                }
                return null;
            }
        }

        private float PixelsPerUnit
        {
            get { return Screen.height / (2 * orthographicSize); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 eye = transform.position;
            Vector3 origin = new Vector3(eye.x + (position.x - Screen.width / 2f) / PixelsPerUnit, eye.y + (position.y - Screen.height / 2f) / PixelsPerUnit, eye.z);
            // The ray always points along +z from a point on the camera's plane, ignoring the
            // camera's rotation; Unity builds it from the camera's projection and orientation.
            return new Ray(origin, new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) * PixelsPerUnit + Screen.width / 2f, (position.y - eye.y) * PixelsPerUnit + Screen.height / 2f, position.z - eye.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>Hits the nearest enabled box collider under the ray's point, seen along z.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject go in Engine.Objects)
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled || !go.activeInHierarchy)
                    continue;
                Vector3 s = box.transform.lossyScale;
                Vector3 center = box.transform.position + new Vector3(box.center.x * s.x, box.center.y * s.y, box.center.z * s.z);
                // Only BoxColliders are tested, by x and y alone: the ray's direction and the
                // box's rotation are ignored, and the smallest centre z wins. Unity casts along
                // the ray against every 3D collider and reports the nearest hit.
                if (Math.Abs(ray.origin.x - center.x) <= Math.Abs(box.size.x * s.x) / 2 && Math.Abs(ray.origin.y - center.y) <= Math.Abs(box.size.y * s.y) / 2 && center.z < nearest)
                {
                    nearest = center.z;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        /// <summary>Host side: the box, in local units.</summary>
        public Vector3 size = new Vector3(1, 1, 1);
        public Vector3 center;
    }

    /// <summary>A 2D box, with size and offset in local units; scale stretches it, rotation does not turn it.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Overlaps(Collider2D other)
        {
            Vector2 a = Center, b = other.Center, sa = Size, sb = other.Size;
            return Math.Abs(a.x - b.x) * 2 < sa.x + sb.x && Math.Abs(a.y - b.y) * 2 < sa.y + sb.y;
        }

        private Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return transform.position + new Vector3(offset.x * s.x, offset.y * s.y);
            }
        }

        private Vector2 Size
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1;
        public float gravityScale = 1;

        /// <summary>The force acts for one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force)
        {
            velocity = velocity + force / mass * 0.02f;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        private string state = string.Empty;

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            // The layer and normalizedTime are ignored, so the state does not start at the given
            // point of its clip as it would in Unity.
            state = stateName;
        }

        /// <summary>Host side: the state playing, as the screen shows it.</summary>
        public string playingState
        {
            get { return state; }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class ParticleSystem : Component
    {
        public float startSpeed;
        private bool playing;
        private MinMaxCurve rate;

        public bool isPlaying
        {
            get { return playing; }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve rate
            {
                get { return system.rate; }
                set { system.rate = value; }
            }
        }

        public struct MinMaxCurve
        {
            public float constantMax { get; set; }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("audio: " + (clip == null ? "(no clip)" : clip.name));
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }
}
