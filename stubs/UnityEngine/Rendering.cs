// Stand-in for Unity's cameras and renderers (Camera, Renderer, Material, Light, TextMesh, Texture2D): not Unity's code.
// Nothing is drawn; what a camera would see is computed from positions.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject o in Engine.Active())
					if (o.tag == "MainCamera" && o.camera != null && o.camera.enabled) return o.camera;
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			double tan = Math.Tan(fieldOfView * Math.PI / 360), aspect = (double)Screen.width / Screen.height;
			return new Vector3((float)(Screen.width * (0.5 + c.x / (2 * c.z * tan * aspect))), (float)(Screen.height * (0.5 + c.y / (2 * c.z * tan))), c.z);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		public Material material { get { return shared ?? (shared = new Material()); } set { shared = value; } }

		internal override void Copied() { if (shared != null) shared = new Material(shared); }

		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
				Vector3 p = cam.WorldToScreenPoint(transform.position);
				// Only the pivot point is tested against the main camera's view. Unity counts a
				// renderer as visible when any part of its bounds falls in any camera's view.
				return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
			}
		}
	}

	public class Light : Behaviour
	{
		public float range = 10;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Texture2D : Object { }
}
