/*
 * Plays the clip once at spawn: full volume within 30 units of the GameMonitor object, fading to
 * silence at 150, and half volume at 90.
 */
using UnityEngine;

[System.Serializable]
public class EchoSoundCaster : MonoBehaviour {
	public AudioClip itsAudioClip;
	public float itsAudioVolume;
	
	public virtual void Start() {
		float myDistance;
		
		myDistance = Vector2.Distance(GameObject.Find("GameMonitor").transform.position, transform.position);
		AudioSource.PlayClipAtPoint(itsAudioClip, transform.position, itsAudioVolume * Mathf.Clamp01(1.25f - myDistance / 120));
	}
}
