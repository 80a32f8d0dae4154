// Part of the Unity engine stand-in: Camera (orthographic and perspective conversions between world, viewport and screen from its transform, size, field of view, rect and Screen), CameraClearFlags, TransparencySortMode.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		float? customAspect;

		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);
		public TransparencySortMode transparencySortMode = TransparencySortMode.Default;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public bool useOcclusionCulling = true;

		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }

		public static Camera main
		{
			get { return EngineHost.ActiveComponents<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
		}

		public static Camera[] allCameras
		{
			get { return EngineHost.ActiveComponents<Camera>().Where(c => c.enabled).OrderBy(c => c.depth).ToArray(); }
		}

		float PixelX { get { return rect.x * Screen.width; } }
		float PixelY { get { return rect.y * Screen.height; } }
		float PixelWidth { get { return rect.width * Screen.width; } }
		float PixelHeight { get { return rect.height * Screen.height; } }

		public int pixelHeight { get { return (int)PixelHeight; } }

		public float aspect
		{
			get { return customAspect ?? (PixelHeight > 0f ? PixelWidth / PixelHeight : 1f); }
			set { customAspect = value; }
		}

		public Matrix4x4 projectionMatrix
		{
			get
			{
				return orthographic
					? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane)
					: Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
		}

		// Half the view's height at a distance along the forward axis (orthographic: at any distance).
		float HalfHeight(float distance) { return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0); }

		// Camera space: the transform's position and rotation, scale ignored, looking along +z.
		Vector3 ToCamera(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
		Vector3 FromCamera(Vector3 local) { return transform.position + transform.rotation * local; }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = ToCamera(position);
			float h = HalfHeight(c.z);
			if (Math.Abs(h) < 1e-12f) h = 1e-12f;
			return new Vector3(0.5f + 0.5f * c.x / (h * aspect), 0.5f + 0.5f * c.y / h, c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(PixelX + v.x * PixelWidth, PixelY + v.y * PixelHeight, v.z);
		}

		Vector3 ViewportToWorld(float vx, float vy, float distance)
		{
			float h = HalfHeight(distance);
			return FromCamera(new Vector3((vx - 0.5f) * 2f * h * aspect, (vy - 0.5f) * 2f * h, distance));
		}

		float ViewportX(float screenX) { return PixelWidth > 0f ? (screenX - PixelX) / PixelWidth : 0f; }
		float ViewportY(float screenY) { return PixelHeight > 0f ? (screenY - PixelY) / PixelHeight : 0f; }

		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorld(ViewportX(position.x), ViewportY(position.y), position.z); }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorld(ViewportX(position.x), ViewportY(position.y), nearClipPlane);
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2 }
}
