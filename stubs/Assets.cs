// Stand-in for Unity's engine: asset types (textures, text, clips, meshes, materials, shaders). Art is a
// blank placeholder: a texture has a name and a size, a clip a name and a length, nothing is drawn or heard.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int theWidth, int theHeight) { width = theWidth; height = theHeight; }
	}

	public class TextAsset : Object
	{
		readonly string itsText;
		public TextAsset(string theText) { itsText = theText ?? ""; }
		public string text { get { return itsText; } }
	}

	public sealed class AudioClip : Object
	{
		public const int Frequency = 44100;
		/// <summary>A silent clip of the given length in seconds.</summary>
		public AudioClip(string theName, float theLength) { name = theName; length = theLength; }
		public float length { get; private set; }
		public int samples { get { return Mathf.RoundToInt(length * Frequency); } }
	}

	public class Mesh : Object
	{
		public Vector2[] uv = new Vector2[0];
		internal Mesh Copy() { return new Mesh { name = name, uv = (Vector2[])uv.Clone() }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Texture mainTexture;
	}

	public class Shader : Object
	{
		public static void WarmupAllShaders() { }
	}
}
