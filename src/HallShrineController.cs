/*
 * After 3 s, if shrine luck 1 is already set, it only fades Object5; otherwise it watches a
 * target. It turns to face the target once a second until the target is within 2.1, then samples
 * every 0.1 s. Each sample with the target on local +x adds the angle between the target's local
 * direction and forward. Going beyond 2.3 away or below local x -0.3 drops back to the slow wait,
 * but the sum is only reset at that next approach. Past 1780 degrees it plays the sound, fades
 * Object5 and sets luck 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HallShrineController : MonoBehaviour
{
	public GameObject itsTarget;
	public GameObject itsObject5;
	public LuckyShrine itsLuckyShrine;
	private Transform itsTransform;
	private Transform itsTargetTransform;
	
	public HallShrineController() {}
	
	#region 主処理
	void Awake()
	{
		itsTransform = transform;
		itsTargetTransform = itsTarget.transform;
	}
	
	IEnumerator Start()
	{
		Vector3 theTargetDirection;
		Vector3 theLastTargetDirection;
		float theAngle;
		bool isActive;
		
		yield return new WaitForSeconds(3.0f);
		
		if (itsLuckyShrine.RefLuck(1))
		{
			StartCoroutine(SetObject5());
			isActive = false;
		}
		else
		{
			isActive = true;
		}
		
		while(isActive)
		{
			while(true)
			{
				// The direction is taken before LookAt turns the object, so it measures how far
				// the target moved off the last facing.
				theTargetDirection = itsTransform.InverseTransformPoint(itsTargetTransform.position);
				itsTransform.LookAt(itsTargetTransform, Vector3.up);
				if (theTargetDirection.magnitude < 2.1f) break;
				yield return new WaitForSeconds(1.0f);
			}
			
			yield return null;
			
			theLastTargetDirection = theTargetDirection;
			theAngle = 0.0f;
			while(true)
			{
				theTargetDirection = itsTransform.InverseTransformPoint(itsTargetTransform.position);
				itsTransform.LookAt(itsTargetTransform, Vector3.up);
				if (theTargetDirection.magnitude > 2.3f) break;
				if (theTargetDirection.x < -0.3f) break;
				if (theTargetDirection.x > 0.0f)
				{
					theAngle += Vector3.Angle(theTargetDirection, Vector3.forward);
					// For example, at a steady 10 degrees per sample this takes 179 samples, about
					// 18 s.
					if (theAngle > 1780.0f)
					{
						audio.Play();
						StartCoroutine(SetObject5());
						itsLuckyShrine.SetLuck(1);
						isActive = false;
						break;
					}
				}
				
				theLastTargetDirection = theTargetDirection;
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
	
	private IEnumerator SetObject5()
	{
		Material theMaterial;
		float theStartTime;
		float theFadeRate;
		Color theStartColor;
		Color theEndColor;
		
		// Fades from the material's current colour to orange over 1 s, then snaps to the exact end
		// colour.
		theMaterial = itsObject5.renderer.material;
		theStartTime = Time.time;
		theStartColor = theMaterial.color;
		theEndColor = new Color(1.0f, 0.6f, 0.0f);

		while(true) 
		{
			yield return null;

			theFadeRate = Time.time - theStartTime;
			
			if (theFadeRate >= 1.0f)
			{
				theMaterial.color = theEndColor;
				break;
			}
			else
			{
				theMaterial.color = Color.Lerp(theStartColor, theEndColor, theFadeRate);
			}
		}
	}
	#endregion // 主処理
}
