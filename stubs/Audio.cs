// Stand-in for Unity's engine: audio. Sources keep their state (clip, volume, playing for the clip's
// length) and play nothing.
namespace UnityEngine
{
	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool playOnAwake;
		public float panLevel = 1;
		[System.NonSerialized] float itsStartTime = -1;
		[System.NonSerialized] float itsOneShotEnd = -1;

		public bool isPlaying {
			get {
				if (itsOneShotEnd > Time.time) return true;
				if (itsStartTime < 0 || clip == null) return false;
				return loop || Time.time < itsStartTime + clip.length;
			}
		}

		public int timeSamples {
			get { return isPlaying && clip != null ? Mathf.RoundToInt((Time.time - itsStartTime) * AudioClip.Frequency) % Mathf.Max(1, clip.samples) : 0; }
			set { if (itsStartTime >= 0) itsStartTime = Time.time - value / (float)AudioClip.Frequency; }
		}

		public void Play() { itsStartTime = Time.time; }
		public void Stop() { itsStartTime = -1; }

		public void PlayOneShot(AudioClip theClip, float theVolumeScale)
		{
			if (theClip != null) itsOneShotEnd = Mathf.Max(itsOneShotEnd, Time.time + theClip.length);
		}

		/// <summary>
		/// Does nothing here, unlike Unity, which makes a temporary object whose source plays the
		/// clip at that point and then removes it.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip theClip, Vector3 thePosition, float theVolume) { }
	}
}
