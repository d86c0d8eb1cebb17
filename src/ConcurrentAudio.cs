using UnityEngine;

// Plays a sound that restarts or overlaps (fire streams, jets) on the AudioSources of this object
// and its children in turn: each PlayAudio starts the clip afresh on the next source, so the tail
// of the previous one goes on fading out beneath it.
[System.Serializable]
public class ConcurrentAudio : MonoBehaviour {
	// FireAudio holds FireAudio1 and FireAudio2; a source on this object itself counts as well.
	private AudioSource[] itsAudioSources;
	// The volume set on each source: what a fade-in reaches.
	private float[] itsVolumes;
	// 0 silent to 1 full volume, per source.
	private float[] itsLevels;
	// Level per second, per source: positive while fading in, negative while fading out, 0 when still.
	private float[] itsFadeSpeeds;
	// The source the last PlayAudio started.
	private int itsCurrent;

	public virtual void Awake() {
		itsAudioSources = GetComponentsInChildren<AudioSource>();
		itsVolumes = new float[itsAudioSources.Length];
		itsLevels = new float[itsAudioSources.Length];
		itsFadeSpeeds = new float[itsAudioSources.Length];
		for(int i = 0; i < itsAudioSources.Length; i++) {
			itsVolumes[i] = itsAudioSources[i].volume;
			itsLevels[i] = 0;
			itsFadeSpeeds[i] = 0;
		}
		// The first PlayAudio takes the first source.
		itsCurrent = itsAudioSources.Length - 1;
	}

	public virtual void Update() {
		for(int i = 0; i < itsAudioSources.Length; i++) {
			if(itsFadeSpeeds[i] == 0) continue;
			itsLevels[i] = Mathf.Clamp01(itsLevels[i] + itsFadeSpeeds[i] * Time.deltaTime);
			itsAudioSources[i].volume = itsVolumes[i] * itsLevels[i];
			if(0 < itsFadeSpeeds[i]) {
				if(itsLevels[i] == 1) itsFadeSpeeds[i] = 0;
			}
			else if(itsLevels[i] == 0) {
				// A source stops only once it is silent.
				itsFadeSpeeds[i] = 0;
				itsAudioSources[i].Stop();
			}
		}
	}

	public virtual void PlayAudio(float theFadeTime) {
		if(itsAudioSources.Length == 0) return;
		// A fade time of 0 completes in the next frame.
		float mySpeed = 1 / Mathf.Max(theFadeTime, 0.001f);
		// The sound still going fades out under the new one, unless it is fading out already.
		if(0 <= itsFadeSpeeds[itsCurrent] && 0 < itsLevels[itsCurrent]) itsFadeSpeeds[itsCurrent] = -mySpeed;
		// With a single source the restart cuts its own tail.
		itsCurrent = (itsCurrent + 1) % itsAudioSources.Length;
		itsLevels[itsCurrent] = 0;
		itsAudioSources[itsCurrent].volume = 0;
		itsAudioSources[itsCurrent].Play();
		itsFadeSpeeds[itsCurrent] = mySpeed;
	}

	public virtual void StopAudio(float theFadeTime) {
		if(itsAudioSources.Length == 0) return;
		itsFadeSpeeds[itsCurrent] = -1 / Mathf.Max(theFadeTime, 0.001f);
	}
}
