// Stand-in for the Unity engine's data components (UnityEngine, UnityEngine.UI,
// UnityEngine.SceneManagement): renderers, materials, meshes, lights, particles, the camera, UI
// images and texts, and scene loading. Nothing is drawn; each only holds what the scripts set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material _material;

		public Material material
		{
			get { return _material ?? (_material = new Material()); }
			set { _material = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material
	{
		HashSet<string> _keywords = new HashSet<string>();
		Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();

		public Material() { }

		public Material(Material source)
		{
			_keywords = new HashSet<string>(source._keywords);
			_colors = new Dictionary<string, Color>(source._colors);
			_offsets = new Dictionary<string, Vector2>(source._offsets);
			_scales = new Dictionary<string, Vector2>(source._scales);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void EnableKeyword(string keyword) { _keywords.Add(keyword); }
		public bool IsKeywordEnabled(string keyword) { return _keywords.Contains(keyword); }

		public Color GetColor(string name) { return _colors.GetValueOrDefault(name); }
		public void SetColor(string name, Color value) { _colors[name] = value; }

		public Vector2 GetTextureOffset(string name) { return _offsets.GetValueOrDefault(name); }
		public void SetTextureOffset(string name, Vector2 value) { _offsets[name] = value; }

		public Vector2 GetTextureScale(string name) { return _scales.GetValueOrDefault(name, new Vector2(1, 1)); }
		public void SetTextureScale(string name, Vector2 value) { _scales[name] = value; }
	}

	public enum MeshTopology { Triangles, Lines, LineStrip, Points }

	public class Mesh
	{
		int[] _indices = new int[0];
		MeshTopology _topology = MeshTopology.Triangles;

		public int[] GetIndices(int submesh) { return _indices; }
		public MeshTopology GetTopology(int submesh) { return _topology; }

		public void SetIndices(int[] indices, MeshTopology topology, int submesh)
		{
			_indices = indices;
			_topology = topology;
		}
	}

	public class MeshFilter : Component
	{
		Mesh _mesh;

		public Mesh mesh
		{
			get { return _mesh ?? (_mesh = new Mesh()); }
			set { _mesh = value; }
		}
	}

	public class Light : Behaviour
	{
		public float range { get; set; } = 10;
		public float intensity { get; set; } = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; } = true;

		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public float aspect { get; set; } = 4 / 3f;

		// The first active object tagged MainCamera that has a Camera.
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		// x and y from 0 to 1 across the view, 0.5 at the centre; z the distance along the view.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float height = local.z * (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(0.5f + local.x / (height * aspect) / 2, 0.5f + local.y / height / 2, local.z);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color { get; set; } = new Color(1, 1, 1);
	}

	public class Text : Behaviour
	{
		public string text { get; set; } = string.Empty;
		public Color color { get; set; } = new Color(0, 0, 0);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static Scene _activeScene;

		public static Scene GetActiveScene() { return _activeScene; }

		// There are no scene files: every object goes and the new scene is empty.
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject obj in GameObject._scene) Object.Destroy(obj);
			_activeScene.name = sceneName;
		}
	}
}
