// Stands in for part of Unity's engine: Screen (the 750x1334 design screen) and Camera (screen/world conversion).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 750; } }
        public static int height { get { return 1334; } }
    }

    public sealed class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;

        // The first enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindLive(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        // World units per screen pixel at distance z in front of the camera.
        private float Unit(float z)
        {
            if (orthographic) return 2f * orthographicSize / Screen.height;
            return 2f * z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) / Screen.height;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float u = Unit(position.z);
            Vector3 local = new Vector3((position.x - Screen.width / 2f) * u, (position.y - Screen.height / 2f) * u, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float u = Unit(local.z);
            if (u == 0f) return new Vector3(Screen.width / 2f, Screen.height / 2f, local.z);
            return new Vector3(local.x / u + Screen.width / 2f, local.y / u + Screen.height / 2f, local.z);
        }
    }
}
