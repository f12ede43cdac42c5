// Stand-in for Unity's rendering types (renderers, materials, shaders, textures, cameras, lights, render settings):
// kept as state; a camera projects points, and a renderer sends the messages Unity sends while rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] private bool _enabled = true;
		[SerializeField] private Material _sharedMaterial;
		private bool visible;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public Material sharedMaterial
		{
			get { return _sharedMaterial; }
			set { _sharedMaterial = value; }
		}

		// Each camera that sees the object's position renders it: OnWillRenderObject with Camera.current set;
		// OnBecameInvisible once no camera does.
		internal override void EngineUpdate()
		{
			bool seen = false;
			if(_enabled)
			{
				foreach(Camera cam in Camera.all.ToArray())
				{
					if(!cam.enabled || !cam.gameObject.activeInHierarchy || !cam.Sees(transform.position)) continue;
					seen = true;
					Camera.current = cam;
					gameObject.SendMessage("OnWillRenderObject", SendMessageOptions.DontRequireReceiver);
					Camera.current = null;
				}
			}
			if(visible && !seen) gameObject.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
			visible = seen;
		}
	}

	public class TrailRenderer : Renderer
	{
	}

	public class ParticleEmitter : Component
	{
		[SerializeField] private bool _emit = true;

		public bool emit
		{
			get { return _emit; }
			set { _emit = value; }
		}
	}

	public class Shader : Object
	{
		private static readonly Dictionary<string, Color> globalColors = new Dictionary<string, Color>();

		public static int globalMaximumLOD { get; set; } = int.MaxValue;

		public static void SetGlobalColor(string propertyName, Color color)
		{
			globalColors[propertyName] = color;
		}

		public static Color GetGlobalColor(string propertyName)
		{
			Color color;
			globalColors.TryGetValue(propertyName, out color);
			return color;
		}
	}

	public class Material : Object
	{
		private Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

		public Material(Shader shader)
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			vectors = new Dictionary<string, Vector4>(source.vectors);
		}

		public Color color { get; set; } = Color.white;

		public void SetVector(string propertyName, Vector4 vector)
		{
			vectors[propertyName] = vector;
		}

		public Vector4 GetVector(string propertyName)
		{
			Vector4 vector;
			vectors.TryGetValue(propertyName, out vector);
			return vector;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public enum LightType
	{
		Directional,
		Point
	}

	public class Light : Behaviour
	{
		[SerializeField] private LightType _type = LightType.Point;

		public LightType type
		{
			get { return _type; }
		}
	}

	public static class RenderSettings
	{
		public static Color fogColor { get; set; }
	}

	public class Camera : Behaviour
	{
		internal static readonly List<Camera> all = new List<Camera>();

		[SerializeField] private float _fieldOfView = 60f;
		[SerializeField] private bool _orthographic;
		[SerializeField] private float _orthographicSize = 5f;
		[SerializeField] private Rect _rect = new Rect(0f, 0f, 1f, 1f);
		[SerializeField] private float nearClipPlane = 0.3f;
		[SerializeField] private float farClipPlane = 1000f;

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach(Camera cam in all)
				{
					if(cam.enabled && cam.gameObject.activeInHierarchy && cam.tag == "MainCamera") return cam;
				}
				return null;
			}
		}

		// The camera rendering right now, null outside rendering.
		public static Camera current { get; internal set; }

		public float orthographicSize
		{
			get { return _orthographicSize; }
			set { _orthographicSize = value; }
		}

		// The viewport part of the screen this camera draws to, from 0 to 1.
		public Rect rect
		{
			get { return _rect; }
			set { _rect = value; }
		}

		// x and y from 0 to 1 across the camera's rect, z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float aspect = (Screen.width * _rect.width) / (Screen.height * _rect.height);
			float halfHeight = _orthographic ? _orthographicSize : local.z * (float)Math.Tan(_fieldOfView * Math.PI / 360.0);
			return new Vector3(0.5f + 0.5f * local.x / (halfHeight * aspect), 0.5f + 0.5f * local.y / halfHeight, local.z);
		}

		// Pixels from the screen's bottom-left, z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3((_rect.x + v.x * _rect.width) * Screen.width, (_rect.y + v.y * _rect.height) * Screen.height, v.z);
		}

		internal bool Sees(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return v.z >= nearClipPlane && v.z <= farClipPlane && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f;
		}

		internal override void EngineAwake()
		{
			all.Add(this);
		}

		internal override void EngineDestroy()
		{
			all.Remove(this);
		}
	}
}
