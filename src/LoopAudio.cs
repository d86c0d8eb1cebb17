using UnityEngine;

// Fades the looping AudioSource on this object in and out (beams, the monitor's buzz).
[System.Serializable]
public class LoopAudio : MonoBehaviour {
	private AudioSource itsAudioSource;
	// The volume set on the AudioSource: what a fade-in reaches.
	private float itsVolume;
	// 0 silent to 1 full volume.
	private float itsLevel;
	// Level per second: positive while fading in, negative while fading out, 0 when still.
	private float itsFadeSpeed;

	public virtual void Awake() {
		itsAudioSource = audio;
		itsVolume = itsAudioSource.volume;
		itsAudioSource.loop = true;
		itsLevel = 0;
		itsFadeSpeed = 0;
	}

	public virtual void Update() {
		if(itsFadeSpeed == 0) return;
		itsLevel = Mathf.Clamp01(itsLevel + itsFadeSpeed * Time.deltaTime);
		itsAudioSource.volume = itsVolume * itsLevel;
		if(0 < itsFadeSpeed) {
			if(itsLevel == 1) itsFadeSpeed = 0;
		}
		else if(itsLevel == 0) {
			// The loop stops only once it is silent.
			itsFadeSpeed = 0;
			itsAudioSource.Stop();
		}
	}

	public virtual void PlayAudio(float theFadeTime) {
		// A loop still fading out is turned back up where it is, not restarted.
		if(!itsAudioSource.isPlaying) {
			itsLevel = 0;
			itsAudioSource.volume = 0;
			itsAudioSource.Play();
		}
		// A fade time of 0 completes in the next frame.
		itsFadeSpeed = 1 / Mathf.Max(theFadeTime, 0.001f);
	}

	public virtual void StopAudio(float theFadeTime) {
		itsFadeSpeed = -1 / Mathf.Max(theFadeTime, 0.001f);
	}
}
