/*
 * Holds one armament instance on a model and fires it on a timer. Update toggles the trigger
 * between on and off periods and, once an impact time is set, broadcasts ImpactOccurred each
 * second. SetArmament swaps the instance and derives its timing from the armament's range.
 * ClearArmament hands the old instance to a coroutine that destroys it once its status turns
 * false. CloseModel waits for that coroutine before destroying the model.
 */
using UnityEngine;
using System.Collections;

public class DummyModelController : MonoBehaviour {
	ArmamentAction itsArmamentAction;

	Transform itsTransform;
	Vector3 	itsTransformPosition;

	float		itsOnTime;
	float		itsOffTime;
	float		itsSwitchTime;

	float		itsImpactTime;

	bool		itsTriggerStatus;

	bool		isSequenceBusy;

	public virtual void Awake(){
		itsTransform			= transform;
		itsTransformPosition		= itsTransform.position;

		itsOnTime		= 0.5f;
		itsOffTime		= 0.5F;
		itsSwitchTime	= 0;

		// Infinity keeps the impact broadcast off until a negative-range armament sets a time.
		itsImpactTime	= float.PositiveInfinity;

		itsTriggerStatus	= false;

		isSequenceBusy	= false;
	}	

	// Update is called once per frame
		public virtual void Update (){
		if (itsArmamentAction) {

			if (itsSwitchTime >= Time.time){
			} else {
				if (itsTriggerStatus){
					itsArmamentAction.SetTrigger(false);
					itsSwitchTime	= Time.time + itsOffTime;
					itsTriggerStatus= false;
				} else {
					itsArmamentAction.SetTrigger(true);
					itsSwitchTime	= Time.time + itsOnTime;
					itsTriggerStatus= true;
				}
			}

			if (itsImpactTime >= Time.time){
			} else {
				BroadcastMessage("ImpactOccurred",SendMessageOptions.DontRequireReceiver);
				itsImpactTime	= Time.time + 1;
			}

		}
	}

	public virtual void SetArmament(GameObject theArmament){

		GameObject myInstance;
		float myRange;

		ClearArmament();

		if (theArmament) {
			if (theArmament.GetComponent("ArmamentAction") && ((ArmamentAction)theArmament.GetComponent("ArmamentAction")).GetOffsetMode()){
				myInstance = (GameObject)GameObject.Instantiate(theArmament, itsTransformPosition + Vector3.up*1.69392f, Quaternion.identity);
			} else {
				myInstance = (GameObject)GameObject.Instantiate(theArmament, itsTransformPosition, Quaternion.identity);
			}
			myInstance.transform.parent = itsTransform;

			itsArmamentAction = (ArmamentAction)myInstance.GetComponent("ArmamentAction");

			if (itsArmamentAction) {
				itsArmamentAction.SetLayer(gameObject.layer);

				myRange = itsArmamentAction.GetActionRange().w;

				// The range w sets the timing: 0 gives 9 s on and 1 s off; a negative value gives
				// one 0.1 s press with no release and impacts from 0.5 s on; a positive value
				// splits evenly, e.g. w=4 gives 2 s on and 2 s off.
				if (myRange <= 0) {
					if (myRange >= 0){
						itsOnTime		 = 9;
						itsOffTime		 = 1;
					} else {
						itsOnTime		= 0.1F;
						itsOffTime		= float.PositiveInfinity;
						itsImpactTime	= Time.time + 0.5f;
					}
				} else {
					itsOnTime		= myRange*0.5f;
					itsOffTime		= myRange*0.5f;
				}

				// The first trigger press comes 0.1 s after equipping.
				itsSwitchTime	= Time.time + 0.1f;
				itsTriggerStatus= false;
			} else {
				Destroy(myInstance);
			}
		}
	}

	public virtual IEnumerator CloseModel(){
		renderer.enabled=false;

		ClearArmament();

		while (isSequenceBusy){
			yield return null;
		}

		Destroy(gameObject);
	}

	void ClearArmament(){
		if (itsArmamentAction) {
			// For the never-released kind that is still active, the trigger is released if held
			// and pressed once more before the final release below.
			if ((itsOffTime == float.PositiveInfinity) && (itsArmamentAction.GetStatus())){
				if (itsTriggerStatus){
					itsArmamentAction.SetTrigger(false);
				}
				itsArmamentAction.SetTrigger(true);
			}

		    itsArmamentAction.SetTrigger(false);
		    itsSwitchTime	= float.PositiveInfinity;

		    itsImpactTime	= float.PositiveInfinity;

		    itsTriggerStatus= false;

		    StartCoroutine(ArmamentDestroySequence(itsArmamentAction));

		    itsArmamentAction	= null;
		}

	}

	IEnumerator ArmamentDestroySequence(ArmamentAction theArmament){
		isSequenceBusy = true;

		// The instance stays parented and alive until it reports inactive.
		while (theArmament.GetStatus()){
			yield return null;
		}
	    theArmament.transform.parent = null;

		Destroy(theArmament.gameObject);
		yield return null;

		isSequenceBusy = false;


	}
}
