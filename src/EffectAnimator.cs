/*
 * Plays a looping sprite effect by stepping UV rects over the four quarters of the texture through
 * UnitPlaneUtil, and can play a sound once per cycle. itsPhase is 0 when idle, 1 when running and
 * 2 when stopping. StartEffect starts the coroutine only from idle. StopEffect lets the current
 * cycle finish; the loop then exits, hides the renderer and returns to idle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EffectAnimator : MonoBehaviour {
	public float itsStepTime;

	private UnitPlaneUtil itsUnitPlaneUtil;
	private Renderer itsRenderer;
	private AudioSource itsAudioSource;
	private int itsPhase;

	public virtual void Awake() {
		itsUnitPlaneUtil = (UnitPlaneUtil)GetComponent(typeof(UnitPlaneUtil));
		itsRenderer = renderer;
		itsAudioSource = audio;
		itsPhase = 0;
	}

	public virtual void Start() {
		if(transform.root.tag == "Player") {
			// A panLevel of 0 makes the sound non-positional when the effect sits under the
			// player's root object.
			if(itsAudioSource) itsAudioSource.panLevel = 0;
		}
	}

	public virtual void StartEffect() {
		switch(itsPhase) {
		case 0:
			itsPhase = 1;
			StartCoroutine(EffectSequence());
			break;
		// Starting again during the stop phase just switches back to running, so the coroutine
		// that is still alive keeps looping and no second one starts.
		case 2:
			itsPhase = 1;
			break;
		default:
			break;
		}
	}

	public virtual void StopEffect() {
		if(1==itsPhase) {
			itsPhase = 2;
		}
	}

	IEnumerator EffectSequence() {
		itsRenderer.enabled = true;
		// The phase is checked only at the end of a cycle, so a stop takes effect after up to
		// eight step times (1+1+1+2+1+1+1).
		while(1==itsPhase) {
			if(itsAudioSource) itsAudioSource.Play();
			// Frames run lower-left, lower-right, upper-left, then upper-right held twice as long,
			// and then play back in reverse.
			itsUnitPlaneUtil.SetUV(new Rect(0,0,0.5f,0.5f),0);
			yield return new WaitForSeconds(itsStepTime);
			itsUnitPlaneUtil.SetUV(new Rect(0.5f,0,0.5f,0.5f),0);
			yield return new WaitForSeconds(itsStepTime);
			itsUnitPlaneUtil.SetUV(new Rect(0,0.5f,0.5f,0.5f),0);
			yield return new WaitForSeconds(itsStepTime);
			itsUnitPlaneUtil.SetUV(new Rect(0.5f,0.5f,0.5f,0.5f),0);
			yield return new WaitForSeconds(itsStepTime * 2);
			itsUnitPlaneUtil.SetUV(new Rect(0,0.5f,0.5f,0.5f),0);
			yield return new WaitForSeconds(itsStepTime);
			itsUnitPlaneUtil.SetUV(new Rect(0.5f,0,0.5f,0.5f),0);
			yield return new WaitForSeconds(itsStepTime);
			itsUnitPlaneUtil.SetUV(new Rect(0,0,0.5f,0.5f),0);
			yield return new WaitForSeconds(itsStepTime);
		}
		itsRenderer.enabled = false;
		itsPhase = 0;
	}

	public virtual void Main() {
	}
}
