/*
 * Moves a planar Rigidbody from thrust and turn inputs plus external forces, torques and drag
 * changes that other components add during the frame. FixedUpdate uses and clears the summed force
 * and torque, and LateUpdate applies and clears the drag changes, so each one lasts a single step
 * and must be added again to last. A kinematic part passes a fifth of its external push to its
 * parent's ThrustMotor instead of moving. LifeEnding ends all control and sets the body spinning.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ThrustMotor : MonoBehaviour {
	public GameObject itsBody; //バランスボールなどの本体指定用
	public GameObject[] itsJets; //ジェット部分のゲームオブジェクト。子パーティクルを持たせると探して処理する。
	/// <summary>
	/// Speed limiting is applied only when this is above zero; 0 leaves the speed unlimited.
	/// </summary>
	public float itsMaxSpeed; //0で速度リミットなし
	public float itsMaxThrust;
	public float itsMaxRotate;
	/// <summary>
	/// Scales all summed external force and torque, including the spin added by LifeEnding.
	/// </summary>
	public float itsExternalForceRate;
	//
	private Transform itsTransform;
	private Rigidbody itsRigidbody;
	private ParticleEmitter[] itsJetEmitters;
	private ConcurrentAudio itsJetAudio;
	private HingeJoint itsBodyJoint;
	/// <summary>
	/// Swing range for the body's hinge spring; it is above 1 only when a sprung hinge about a
	/// mostly vertical axis was found.
	/// </summary>
	private float itsJointLimit;
	private GameObject itsShieldObject; //擬似シールド用
	private float itsShieldBoost; //擬似シールド用
	private Vector2 itsSpeed;
	private bool isThrustDown;
	private bool isJetActive;
	private float itsThrust;
	private float itsRotate;
	//重力と等しく掛かる外因の力、及び外因から来るトルクを扱う
	private Vector2 itsExternalForce;
	private Vector3 itsExternalTorque;
	private float itsExternalDrag;
	private float itsExternalDragAdd;
	private float itsExternalAdrag;
	private float itsExternalAdragAdd;
	//外因による抵抗値の増減を扱う
	private float itsDragRate;
	private float itsDragAdd;
	private float itsAdragRate;
	private float itsAdragAdd;
	private float itsBaseDrag;
	private float itsBaseAdrag;
	
	public virtual void Awake() {
		itsTransform = transform;
		itsRigidbody = rigidbody;
		//
		itsShieldObject = null;
		itsShieldBoost = 1;
		itsSpeed = Vector2.zero;
		isThrustDown = false;
		isJetActive = false;
		itsThrust = 0;
		itsRotate = 0;
		itsExternalForce = Vector2.zero;
		itsExternalTorque = Vector3.zero;
		itsExternalDrag = 1;
		itsExternalDragAdd = 0;
		itsExternalAdrag = 1;
		itsExternalAdragAdd = 0;
		itsDragRate = 1;
		itsDragAdd = 0;
		itsAdragRate = 1;
		itsAdragAdd = 0;
		// The base drag values are read once, and LateUpdate always rebuilds drag from them, not
		// from the current value.
		itsBaseDrag = itsRigidbody.drag;
		itsBaseAdrag = itsRigidbody.angularDrag;
	}
	
	//スタート処理
	public virtual IEnumerator Start() {
		//パーティクルを探す
		if(0 < itsJets.Length) {
			itsJetEmitters = new ParticleEmitter[itsJets.Length];
			for(int i=0; i<itsJets.Length; i++) {
				itsJetEmitters[i] = itsJets[i].particleEmitter;
			}
			Transform myAudioTransform = itsTransform.Find("JetAudio");
			itsJetAudio = !myAudioTransform ? null : myAudioTransform.GetComponent<ConcurrentAudio>();
		} else {
			itsJetEmitters = null;
			itsJetAudio = null;
		}
		//ジョイント判定
		itsBodyJoint = itsBody.hingeJoint;
		// itsBody must be set, since it is read here and in LifeEnding. A sprung hinge without
		// limits uses 40; otherwise its upper limit is used.
		if(itsBodyJoint && itsBodyJoint.useSpring && 0.5f < itsBodyJoint.axis.y) itsJointLimit = !itsBodyJoint.useLimits ? 40 : itsBodyJoint.limits.max;
		else itsJointLimit = 0;

		while(true) {
			// Runs every 0.2 s for the life of the object and drops the 1.5 boost once the shield
			// object has been destroyed.
			if(1 < itsShieldBoost && !itsShieldObject) itsShieldBoost = 1;
			yield return new WaitForSeconds(0.2f);
		}
	}

	//定時処理
	public virtual void FixedUpdate() {
		ThrustMotor myParentThrust;
		float myForwardSpeed;
		float myThrustDecrement;
		Vector2 totalForce;
		Vector3 totalTorque;

		totalForce = itsExternalForce * itsExternalForceRate;
		totalTorque = itsExternalTorque * itsExternalForceRate;
		//役目を終えたら
		itsExternalForce = Vector2.zero;
		itsExternalTorque = Vector3.zero;

		//身体ルートでキネマティックが立っている時は再帰的に親の挙動を制御する
		if(itsRigidbody.isKinematic) {
			// This branch needs a parent transform; if the parent has no ThrustMotor, the summed
			// push is discarded.
			myParentThrust = itsTransform.parent.GetComponent<ThrustMotor>();
			if(myParentThrust) {
				myParentThrust.AddExternalForce(totalForce * 0.2f);
				myParentThrust.AddExternalTorque(totalTorque * 0.2f);
			}
		//キネマティックでないなら物理挙動主導
		} else {
			if(!isThrustDown) {
				//自前移動制御
				// Thrust slows toward the max speed only when one is set.
				if(0.001f < Mathf.Abs(itsThrust)) {
					//機体の上方向への速度
					myForwardSpeed = itsTransform.InverseTransformDirection(itsRigidbody.velocity).y;
					//推進方向で前後で挙動を変える
					if(0 < itsThrust) {
						//move up
						if(0 < myForwardSpeed) {
							// Thrust fades as forward speed nears the limit: with max speed 10 and
							// speed 5 it keeps 1 - 0.25 = 0.75, and at 10 or more it is zero.
							// Thrust against the current motion is never reduced.
							myThrustDecrement = (0 < itsMaxSpeed) ? 1 - Mathf.Clamp01(Mathf.Pow(myForwardSpeed / itsMaxSpeed, 2)) : 1;
						//move down
						} else {
							myThrustDecrement = 1;
						}
					} else {
						//move up
						if(0 < myForwardSpeed) {
							myThrustDecrement = 1;
						//move down
						} else {
							myThrustDecrement = (0 < itsMaxSpeed) ? 1 - Mathf.Clamp01(Mathf.Pow(myForwardSpeed / itsMaxSpeed, 2)) : 1;
						}
					}
					totalForce += (Vector2)(itsTransform.up * (itsThrust * myThrustDecrement * itsShieldBoost));
				}
				// Drives angular velocity toward -forward times the rotate value, so with zero
				// rotate this term damps any spin. It is skipped after LifeEnding, so the spin
				// then continues.
				totalTorque += (-itsTransform.forward * itsRotate - itsRigidbody.angularVelocity) * 30;
			}
			// Acceleration mode makes both independent of mass; totals of 0.1 or less are ignored.
			if(0.1f < totalTorque.magnitude) itsRigidbody.AddTorque(totalTorque, ForceMode.Acceleration);
			if(0.1f < totalForce.magnitude)	itsRigidbody.AddForce(totalForce, ForceMode.Acceleration);
		}
	}
	
	//追定処理
	public virtual void LateUpdate() {
		bool isDragDirty;
		bool isAdragDirty;

		//デフォルトと現在値の違いを埋める
		isDragDirty = false;
		if(itsExternalDrag != itsDragRate) {
			itsDragRate = itsExternalDrag;
			isDragDirty = true;
		}
		if(itsExternalDragAdd != itsDragAdd) {
			itsDragAdd = itsExternalDragAdd;
			isDragDirty = true;
		}
		// Example: base drag 0.5, AddExternalDrag calls with 2 and 1.5, and an added 0.2 give 0.5
		// * 3 + 0.2 = 1.7.
		if(isDragDirty) itsRigidbody.drag = itsBaseDrag * itsDragRate + itsDragAdd;
		//
		itsExternalDrag = 1;
		itsExternalDragAdd = 0;

		//デフォルトと現在値の違いを埋める
		isAdragDirty = false;
		if(itsExternalAdrag != itsAdragRate) {
			itsAdragRate = itsExternalAdrag;
			isAdragDirty = true;
		}
		if(itsExternalAdragAdd != itsAdragAdd) {
			itsAdragAdd = itsExternalAdragAdd;
			isAdragDirty = true;
		}
		if(isAdragDirty) itsRigidbody.angularDrag = itsBaseAdrag * itsAdragRate + itsAdragAdd;
		//
		itsExternalAdrag = 1;
		itsExternalAdragAdd = 0;
	}
	
	//出力を変更
	public virtual void SetThrust(float theValue) {
		if(!isThrustDown) {
			itsThrust = theValue * itsMaxThrust;
			// Reverse thrust is halved, so GetThrust reports -0.5 for full reverse input.
			if(0 > itsThrust) itsThrust *= 0.5f;
		}
		
		//オンオフ切替
		if(isJetActive) {
			// Jets turn on above 0.2 and off below 0.1, in scaled thrust units; between the two
			// the state is kept, and any reverse thrust turns them off.
			if(itsThrust < 0.1f) {
				isJetActive = false;
				if(itsJetEmitters != null) {
					foreach(ParticleEmitter myEmitter in itsJetEmitters) {
						myEmitter.emit = isJetActive;
					}
					if(itsJetAudio) itsJetAudio.StopAudio(0.3f);
				}
			}
		} else {
			if(0.2f < itsThrust) {
				isJetActive = true;
				if(itsJetEmitters != null) {
					foreach(ParticleEmitter myEmitter in itsJetEmitters) {
						myEmitter.emit = isJetActive;
					}
					if(itsJetAudio) itsJetAudio.PlayAudio(0.1f);
				}
			}
		}
	}
	
	//方向転換を変更する
	public virtual void SetRotate(float theValue) {
		if(!isThrustDown) {
			itsRotate = theValue * itsMaxRotate;
			if(1 < itsJointLimit) {
				// Example: limit 40 and input 0.3 give a spring target of -12; input 1 gives -40,
				// clamped to -20.
				float mySpringRate = Mathf.Clamp(-theValue * itsJointLimit, -itsJointLimit * 0.5f, itsJointLimit * 0.5f);
				JointSpring myJointSpring = itsBodyJoint.spring;
				myJointSpring.targetPosition = mySpringRate;
				itsBodyJoint.spring = myJointSpring;
			}
		}
	}
	
	//挙動に影響を加える(2次元的なので二次元ベクトルでの力)
	public virtual void AddExternalForce(Vector2 theExternalForce) {
		itsExternalForce += theExternalForce;
	}
	
	//挙動に影響を加える(3次元的なので三次元ベクトルでの回転力)
	public virtual void AddExternalTorque(Vector3 theExternalTorque) {
		itsExternalTorque += theExternalTorque;
	}
	
	//抵抗の増減(掛ける方の増減)
	public virtual void AddExternalDrag(float theExternalDrag) {
		// Values of 1 or less are ignored, so these calls can only raise drag, and several calls
		// in one frame multiply.
		if(1 < theExternalDrag) itsExternalDrag *= theExternalDrag;
	}
	
	//抵抗の増減(足す方の増減)
	public virtual void AddExternalDragAdd(float theExternalDragAdd) {
		if(0 < theExternalDragAdd) itsExternalDragAdd += theExternalDragAdd;
	}
	
	//回転抵抗の増減(掛ける方の増減)
	public virtual void AddExternalAdrag(float theExternalAdrag) {
		if(1 < theExternalAdrag) itsExternalAdrag *= theExternalAdrag;
	}
	
	//回転抵抗の増減(足す方の増減)
	public virtual void AddExternalAdragAdd(float theExternalAdragAdd) {
		if(0 < theExternalAdragAdd) itsExternalAdragAdd += theExternalAdragAdd;
	}
	
	//シールドの疑似実現
	public virtual void SetShieldObject(GameObject theShieldObject) {
		if(theShieldObject) {
			itsShieldObject = theShieldObject;
			// The boost multiplies forward thrust only, not rotation.
			itsShieldBoost = 1.5f;	//決めうち
		} else {
			itsShieldObject = null;
			itsShieldBoost = 1;
		}
	}
	
	//推力設定値を返却する
	public virtual float GetThrust() {
		return itsThrust / itsMaxThrust;
	}

	//-------LifeManagerからメッセージ受領
	
	public virtual void LifeEnding() {
		Vector3 myTorque;
		
		// Thrust and rotate inputs are ignored from now on; the stored thrust stays as it was but
		// is no longer applied.
		isThrustDown = true;
		// Replacing the constraints frees every rotation axis and keeps only the z position
		// locked.
		itsRigidbody.constraints = RigidbodyConstraints.FreezePositionZ;	//Z位置固定
		itsBody.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ; //バランスボールもZ位置固定
		// The random spin is scaled by mass and goes through the external torque sum, so it is
		// applied on the next FixedUpdate.
		myTorque = Random.onUnitSphere * 70 * itsRigidbody.mass;
		AddExternalTorque(myTorque);
	}
}
