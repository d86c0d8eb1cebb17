/*
 * Spawns the warhead prefab as a child of this shell and moves every transform under the shell,
 * inactive ones included, onto the shell's layer. Over the next two frames it sets up the
 * navigator with this object's ThrustMotor and passes the stored shell and luck levels to the
 * warhead's two emitter damage components. Once that is done, Update holds the navigator idle
 * every frame, and LifeCritical makes the warhead self-fire.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MaelstromController : MonoBehaviour {
	public GameObject itsWarhead = null;
	
	private EnemyNavigator itsNavigator = null;
	private WarheadAction itsWarheadAction = null;
	
	private int itsShellLebel = 0;
	private int itsLuckLevel = 0;
	
	private bool isShellActive = false;
	
	void Awake() {
		itsNavigator = GetComponent<EnemyNavigator>();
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
		itsWarheadAction = theWarhead.GetComponent<WarheadAction>();
		
		theTransforms = GetComponentsInChildren<Transform>(true);
		if(theTransforms != null) {
			foreach(Transform theChild in theTransforms) {
				theChild.gameObject.layer = gameObject.layer;
			}
		}
		
		// The levels are read only after both frame waits, so SetShellLevel must be called before
		// that point, such as right after spawning.
		yield return 0;
		
		itsNavigator.SetupComponents((ThrustMotor)GetComponent(typeof(ThrustMotor)), null);
		yield return 0;
		
		// FireEmitter1 and FireEmitter2 must exist under the warhead with CompositeDamage, or the
		// coroutine throws here and isShellActive stays false.
		theCompositeDamage = theWarhead.transform.Find("FireEmitter1").GetComponent<CompositeDamage>();
		theCompositeDamage.SetPowerRate(itsShellLebel);
		theCompositeDamage.SetLuckLevel(itsLuckLevel);
		theCompositeDamage = theWarhead.transform.Find("FireEmitter2").GetComponent<CompositeDamage>();
		theCompositeDamage.SetPowerRate(itsShellLebel);
		theCompositeDamage.SetLuckLevel(itsLuckLevel);
		
		isShellActive = true;
	}
	
	void Update() {
		if(isShellActive) {
			itsNavigator.GoIdle();
		}
	}
	
	public void LifeCritical() {
		itsWarheadAction.SelfFire(0.05f);
	}
	
	public void SetShellLevel(int theLevel, int theLuck) {
		itsShellLebel = theLevel;
		itsLuckLevel = theLuck;
	}
}
