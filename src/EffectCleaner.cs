/*
 * Destroys its own object after one second, then waits for its audio to finish and for every child
 * to be gone, polling every 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EffectCleaner : MonoBehaviour {
	public virtual IEnumerator Start() {
		Transform theTransform;
		AudioSource theAudioSource;

		yield return new WaitForSeconds(1);

		theAudioSource = audio;
		if(theAudioSource) {
			while(theAudioSource.isPlaying) {
				yield return new WaitForSeconds(0.1f);
			}
		}

		theTransform = transform;
		// Waits until no child remains, so nothing attached beneath this object is destroyed along
		// with it.
		while(0 < theTransform.childCount) {
			yield return new WaitForSeconds(0.1f);
		}

		Destroy(gameObject);
	}

	public virtual void Main() {
	}
}
