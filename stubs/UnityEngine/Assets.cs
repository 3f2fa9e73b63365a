// Stand-in for Unity's plain assets (TextAsset, Shader, Material, Mesh, Texture, Font, clips): named data, nothing drawn.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public class Shader : Object
	{
		/// <summary>Any name gives a shader of that name.</summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;

		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; color = source.color; shader = source.shader; mainTexture = source.mainTexture; }
		/// <summary>Shader inputs: nothing draws them.</summary>
		public void SetVector(string propertyName, Vector4 value) { }
		public void SetFloat(string propertyName, float value) { }
	}

	public class Mesh : Object
	{
		public Bounds bounds;
		public void RecalculateBounds() { }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Font : Object { }

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public float frameRate = 30;
		public WrapMode wrapMode;
	}

	public class AudioClip : Object
	{
		public float length;
	}
}
