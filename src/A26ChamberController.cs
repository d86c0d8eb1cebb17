/*
 * Switches off all child renderers and lights and stops the audio once the target's z drops to the
 * limit line. It switches them back on when the target returns to or passes the line. Start is an
 * endless coroutine that polls the target's position.
 */
using UnityEngine;
using System.Collections;

public class A26ChamberController : MonoBehaviour{

	public GameObject itsTarget;

	public float itsLimitLine;

	AudioSource itsAudio;

	public virtual void Awake(){
		itsAudio = audio;
	}
	public virtual IEnumerator Start(){
		Transform theTargetTransform = null;
		Renderer[] theRenderers		= null;
		Light[]    theLights		= null;

		theTargetTransform	= itsTarget.transform;

		// Passing true also collects inactive children, so they are toggled with the rest.
		theRenderers		= GetComponentsInChildren<Renderer>(true);
		theLights			= GetComponentsInChildren<Light>(true);

		for (; ; ) {
			while (itsLimitLine < theTargetTransform.position.z){
				// Polls less often the farther the target is past the line: half a second per
				// unit, at least 0.1 s, e.g. 4 units away waits 2 s.
				yield return new WaitForSeconds(Mathf.Max((theTargetTransform.position.z - itsLimitLine) * 0.5f, 0.1f));
			}
			foreach (Renderer theRenderer in theRenderers){
				theRenderer.enabled = false;
			}
			foreach (Light theLight in theLights){
				theLight.enabled = false;
			}
			itsAudio.Stop();

			while (theTargetTransform.position.z < itsLimitLine){
				yield return new WaitForSeconds(Mathf.Min((itsLimitLine - theTargetTransform.position.z) * 0.5f, 0.1f));
			}
			foreach (Renderer theRenderer in theRenderers){
				theRenderer.enabled = true;
			}
			foreach (Light theLight in theLights){
				theLight.enabled = true;
			}
			itsAudio.Play();
		}
	}
}
