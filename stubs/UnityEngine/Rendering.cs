// Stand-in for Unity 4's UnityEngine (engine not available here): cameras, lights, renderers, materials, textures and lens flares (nothing is drawn; state is kept).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		static IEnumerable<Camera> Live()
		{
			foreach (Object o in FindObjectsOfType(typeof(Camera)))
			{
				var c = (Camera)o;
				if (c.enabled) yield return c;
			}
		}

		// First enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in Live()) if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public static Camera[] allCameras { get { return new List<Camera>(Live()).ToArray(); } }

		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		// Ray from the near plane through a viewport point (0..1 on both axes) of this perspective camera.
		public Ray ViewportPointToRay(Vector3 position)
		{
			float h = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			var local = new Vector3((position.x * 2f - 1f) * h * aspect, (position.y * 2f - 1f) * h, 1f);
			Vector3 dir = transform.rotation * local;
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1f;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; textures = new Dictionary<string, Texture>(source.textures); }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material own;

		// As in Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (own == null) own = sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
				return own;
			}
		}
	}

	public class MeshRenderer : Renderer { }
}
