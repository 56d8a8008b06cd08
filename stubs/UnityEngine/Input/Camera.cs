// Stand-in for Unity's Camera / Screen (engine is absent): an orthographic-by-default camera with real world/viewport/screen maths; screen 720 x 1280.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Camera() { StandIn.Registry<Camera>.Add(this); StandIn.Rendering.Hook(); }
        public enum MonoOrStereoscopicEye { Left = 0, Right = 1, Mono = 2 }

        /// <summary>
        /// A new camera here is orthographic, whereas a camera newly added in Unity is perspective.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float depth { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        float? m_aspect;
        public float aspect { get => m_aspect ?? (float)pixelWidth / Math.Max(1, pixelHeight); set => m_aspect = value; }
        public int pixelWidth => Mathf.RoundToInt(Screen.width * rect.width);
        public int pixelHeight => Mathf.RoundToInt(Screen.height * rect.height);
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight);

        // Main: the first enabled camera tagged MainCamera, else the first enabled camera; null when the scene has none.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in allCameras)
                {
                    if (c.CompareTag("MainCamera")) return c;
                    // When no enabled camera is tagged MainCamera, this stub falls back to the
                    // first enabled camera, while Unity returns null.
                    if (first == null) first = c;
                }
                return first;
            }
        }
        /// <summary>
        /// This always gives the main camera, while Unity gives the camera currently rendering and
        /// null outside rendering callbacks.
        /// </summary>
        public static Camera current => main;
        public static Camera[] allCameras => StandIn.Registry<Camera>.Live().Where(c => c.enabled).OrderBy(c => c.depth).ToArray();

        /// <summary>
        /// Nothing is drawn here, whereas Unity renders the camera's view on this call.
        /// </summary>
        public void Render() { }

        // ---- conversions: camera space is the transform's frame, looking along its forward (+z) ----
        Vector3 Pos => transform != null ? transform.position : Vector3.zero;
        Quaternion Rot => transform != null ? transform.rotation : Quaternion.identity;

        // Half-extents of the view at distance z in front of the camera.
        void HalfSize(float z, out float hw, out float hh)
        {
            hh = orthographic ? orthographicSize : Math.Abs(z) * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            hw = hh * aspect;
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            HalfSize(v.z, out float hw, out float hh);
            Vector3 local = new Vector3((v.x * 2f - 1f) * hw, (v.y * 2f - 1f) * hh, v.z);
            return Pos + Rot * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(Rot) * (p - Pos);
            HalfSize(local.z, out float hw, out float hh);
            if (hw == 0f || hh == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / hw * 0.5f + 0.5f, local.y / hh * 0.5f + 0.5f, local.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth + pixelRect.x, v.y * pixelHeight + pixelRect.y, v.z);
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3((s.x - pixelRect.x) / pixelWidth, (s.y - pixelRect.y) / pixelHeight, s.z);
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 WorldToScreenPoint(Vector3 p, MonoOrStereoscopicEye eye) => WorldToScreenPoint(p);
        public Ray ViewportPointToRay(Vector3 v)
        {
            if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), Rot * Vector3.forward);
            Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1f));
            return new Ray(Pos, far - Pos);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    // Stand-in for Unity's Screen: a 720 x 1280 portrait phone screen; settings keep what the game sets.
    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
