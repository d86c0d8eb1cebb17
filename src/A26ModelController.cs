/*
 * Plays a one-shot warp animation driven by a shared mode counter. GoWarp, run as a coroutine,
 * flips both lamps and then advances the counter. Update reads the counter to lift the model 0.2
 * units along a cosine curve, then fades every child material's alpha from 1 to 0. GoWarp waits on
 * the counter between stages, plays the audio after the lift, and resets the lamps once the fade
 * is done.
 */
using UnityEngine;
using System.Collections;

public class A26ModelController : MonoBehaviour{

	public GameObject itsLampR;
	public GameObject itsLampL;

	/// <summary>
	/// Per-renderer material instances gathered in Start and faded by SetMateralAlpha.
	/// </summary>
	Material[] itsMaterials;

	Transform itsTransform;

	Transform itsLampTransformR;
	Transform itsLampTransformL;

	/// <summary>
	/// 0 idle, 1 lamp flip, 2 lifting, 3 lift done, 4 fading, 5 faded; Update acts only in 2 and 4.
	/// </summary>
	int itsWarpMode;

	float itsInitialPosY;
	float itsShiftValue;
	float itsFadeValue;

	public virtual void Awake(){

		itsWarpMode	= 0;
	}
	public virtual void Start(){
		Renderer[] theRenderers = null;
		int allRenderer;
		int i;

		theRenderers = GetComponentsInChildren<Renderer>(true);

		if (theRenderers != null) {
			allRenderer = theRenderers.Length;
			itsMaterials= new Material[allRenderer];
			for (i=0; i < allRenderer; i++) {
				itsMaterials[i]		= theRenderers[i].material;
			}
		}
	}
	public virtual void Update(){
		switch (itsWarpMode) {
			case 2:
				itsShiftValue += 5f * Time.deltaTime;
				if (3.14f < itsShiftValue){
					itsWarpMode	= 3;

					itsTransform.position = new Vector3(itsTransform.position.x, itsInitialPosY + 0.2f, itsTransform.position.z);
				} else {
					// Shift runs from 0 to π at 5 per second (about 0.63 s), so 0.1 - cos*0.1
					// rises smoothly from 0 to 0.2; the end branch snaps to exactly 0.2.
					itsTransform.position = new Vector3(itsTransform.position.x, itsInitialPosY + 0.1f - Mathf.Cos(itsShiftValue)*0.1f, itsTransform.position.z);
				}
			break;
			case 4:
				itsFadeValue -= Time.deltaTime;
				if (itsFadeValue <= 0){
					itsWarpMode	= 5;

					SetMateralAlpha(0);
				} else {
					SetMateralAlpha(itsFadeValue);
				}
			break;
		}
	}

	void SetMateralAlpha(float theValue){
		foreach (Material tmp_material in itsMaterials){
			tmp_material.color = new Color(tmp_material.color.r, tmp_material.color.g, tmp_material.color.b, theValue);
		}

	}

	public virtual IEnumerator GoWarp(){
		// Only the first call runs; later calls see a mode above 0 and return at once.
		if (itsWarpMode < 1) {
			itsWarpMode	= 1;

			itsTransform= transform;

			itsLampTransformR	= itsLampR.transform;
			itsLampTransformL	= itsLampL.transform;
			itsInitialPosY		= itsTransform.position.y;
			itsShiftValue		= 0;
			itsFadeValue		= 1;

			yield return new WaitForSeconds(0.1f);

			itsLampTransformR.eulerAngles = Vector3.right*180f;
			itsLampTransformL.eulerAngles = Vector3.right*180f;

			yield return new WaitForSeconds(0.1f);

			itsWarpMode	= 2;

			while (itsWarpMode < 3){
				yield return null;
			}

			audio.Play();

			itsWarpMode	= 4;

			while (itsWarpMode < 5){
				yield return null;
			}

			yield return new WaitForSeconds(0.3f);

			itsLampTransformR.rotation = Quaternion.identity;
			itsLampTransformL.rotation = Quaternion.identity;

			yield return new WaitForSeconds(0.5f);
		}
	}
}
