/*
 * Instantiates the warhead prefab as a child and gives every transform under this object, inactive
 * ones included, this object's layer. Two frames later it sets up the navigator and hands the
 * stored shell and luck levels to the warhead's FireEmitter1 and FireEmitter2 damage components.
 * The levels are read once there, so SetShellLevel has to come first. After setup, Update keeps
 * the navigator idle each frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PopseedController : MonoBehaviour {
	public GameObject itsWarhead = null;
	
	private EnemyNavigator itsNavigator = null;
	
	private int itsShellLebel = 0;
	private int itsLuckLevel = 0;
	
	private bool isShellActive = false;
	
	void Awake() {
		itsNavigator = (EnemyNavigator)GetComponent(typeof(EnemyNavigator));
		isShellActive = false;
	}

	IEnumerator Start() {
		Transform[] theTransforms;
		Transform theTransform;
		GameObject theWarhead;
		CompositeDamage theCompositeDamage;
		
		theTransform = transform;
		
		theWarhead = (GameObject)Instantiate(itsWarhead, theTransform.position, theTransform.rotation);
		theWarhead.transform.parent = theTransform;
		
		theTransforms = GetComponentsInChildren<Transform>(true);
		if(theTransforms != null) {
			foreach(Transform theChild in theTransforms) {
				theChild.gameObject.layer = gameObject.layer;
			}
		}
		
		yield return 0;
		
		itsNavigator.SetupComponents((ThrustMotor)GetComponent(typeof(ThrustMotor)), null);
		yield return 0;
		
		// A missing emitter child or component throws here and ends the coroutine before
		// isShellActive is set.
		theCompositeDamage = (CompositeDamage)(theWarhead.transform.Find("FireEmitter1").GetComponent(typeof(CompositeDamage)));
		theCompositeDamage.SetPowerRate(itsShellLebel);
		theCompositeDamage.SetLuckLevel(itsLuckLevel);
		theCompositeDamage = (CompositeDamage)(theWarhead.transform.Find("FireEmitter2").GetComponent(typeof(CompositeDamage)));
		theCompositeDamage.SetPowerRate(itsShellLebel);
		theCompositeDamage.SetLuckLevel(itsLuckLevel);
		
		isShellActive = true;
	}
	
	void Update() {
		if(isShellActive) {
			itsNavigator.GoIdle();
		}
	}
	
	public void SetShellLevel(int theLevel, int theLuck) {
		itsShellLebel = theLevel;
		itsLuckLevel = theLuck;
	}
}
