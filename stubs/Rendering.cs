// Stand-in for Unity's engine: renderers, lights, animations and cameras. They keep their state
// (enabled, material, positions, colours, playing) and show nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		[System.NonSerialized] Material itsMaterial;
		public Material sharedMaterial;

		/// <summary>Like Unity, the first read makes the renderer its own copy of the shared material.</summary>
		public Material material {
			get {
				if (itsMaterial == null) {
					itsMaterial = new Material();
					if (sharedMaterial != null) { itsMaterial.color = sharedMaterial.color; itsMaterial.mainTexture = sharedMaterial.mainTexture; itsMaterial.mainTextureOffset = sharedMaterial.mainTextureOffset; }
				}
				return itsMaterial;
			}
			set { itsMaterial = value; }
		}

		/// <summary>Seen by a camera: here, any enabled renderer on an active object.</summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class LineRenderer : Renderer
	{
		[System.NonSerialized] public List<Vector3> itsPositions = new List<Vector3> { Vector3.zero, Vector3.zero };
		public Color itsStartColor = Color.white;
		public Color itsEndColor = Color.white;

		public void SetVertexCount(int theCount)
		{
			while (itsPositions.Count < theCount) itsPositions.Add(Vector3.zero);
			if (itsPositions.Count > theCount) itsPositions.RemoveRange(theCount, itsPositions.Count - theCount);
		}

		public void SetPosition(int theIndex, Vector3 thePosition) { if (theIndex >= 0 && theIndex < itsPositions.Count) itsPositions[theIndex] = thePosition; }
		public void SetColors(Color theStart, Color theEnd) { itsStartColor = theStart; itsEndColor = theEnd; }
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[System.NonSerialized] Mesh itsMesh;

		/// <summary>Like Unity, the first read makes the filter its own copy of the shared mesh.</summary>
		public Mesh mesh {
			get { if (itsMesh == null) itsMesh = sharedMesh != null ? sharedMesh.Copy() : new Mesh(); return itsMesh; }
			set { itsMesh = value; }
		}
	}

	public sealed class Light : Behaviour
	{
	}

	public sealed class Animation : Behaviour
	{
		public float itsClipLength = 1;
		[System.NonSerialized] float itsEndTime = -1;
		[System.NonSerialized] public string itsPlaying;

		public bool isPlaying { get { return Time.time < itsEndTime; } }

		public bool Play(string theName)
		{
			itsPlaying = theName;
			itsEndTime = Time.time + itsClipLength;
			return true;
		}
	}

	public sealed class Camera : Behaviour { }
}
