// Stands in for Unity's UnityEngine.Camera: viewport rect and a plain orthographic screen/world mapping.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public float orthographicSize { get; set; } = 5f;

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                    if (c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> cameras = new List<Camera>();
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled)
                        cameras.Add(c);
                return cameras.ToArray();
            }
        }

        /// <summary>
        /// Always maps as an unrotated orthographic camera here; Unity follows the camera's
        /// rotation and projects with perspective when it is not orthographic.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float w = rect.width * Screen.width, h = rect.height * Screen.height;
            Vector3 c = transform.position;
            return new Vector3(
                c.x + ((p.x - rect.x * Screen.width) / w - 0.5f) * 2f * orthographicSize * w / h,
                c.y + ((p.y - rect.y * Screen.height) / h - 0.5f) * 2f * orthographicSize,
                c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float w = rect.width * Screen.width, h = rect.height * Screen.height;
            Vector3 c = transform.position;
            return new Vector3(
                rect.x * Screen.width + ((p.x - c.x) / (2f * orthographicSize * w / h) + 0.5f) * w,
                rect.y * Screen.height + ((p.y - c.y) / (2f * orthographicSize) + 0.5f) * h,
                p.z - c.z);
        }
    }
}
