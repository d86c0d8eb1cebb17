/*
 * Turns collisions, blast hits and radius hits on one part into damage and passes it to the
 * LifeManager of the part's hull, and turns blasts and pushes into forces on that hull's
 * ThrustMotor. Start finds both on the first ancestor carrying a DockingController, or on the
 * topmost ancestor; if a component is not found, that damage or force is dropped. Every damage
 * path uses (power - defence B) / defence A * luck shift and passes only positive results, tagged
 * 1 for impact, 2 for blast and 3 for radius. When a scapegoat detector is set, hits go to it
 * instead, and piercing radius hits are split between the two.
 */
using UnityEngine;

[System.Serializable]
public class DamageDetector : MonoBehaviour {
	public bool isMainBody; //メインボディならオンにして
	public GameObject itsImpactEffect; //着弾表現
	public float itsImpactDefenceA;
	public float itsImpactDefenceB;
	public float itsBlastDefenceA;
	public float itsBlastDefenceB;
	public float itsRadiusDefenceA;
	public float itsRadiusDefenceB;
	//
	private Transform itsTransform;
	private LifeManager itsLifeManager; //ライフコントローラー
	private ThrustMotor itsThrustMotor; //スラスターコントローラー
	private DamageDetector itsScapegoat; //被害代行装甲
	/// <summary>
	/// Share of a piercing radius hit's power that this part takes itself; the rest goes on to the
	/// scapegoat. SetScapegoat clamps it to 0..1.
	/// </summary>
	private float itsPierceAffect; //貫通時の代行装甲へのダメージ補正率
	/// <summary>
	/// Multiplier on every damage amount; it is 1 until SetLuckLevel changes it.
	/// </summary>
	private float itsLuckShift; //運ダメージ補正値

	public virtual void Awake() {
		itsTransform = transform;
		//
		itsScapegoat = null;
		itsPierceAffect = 1;
		itsLuckShift = 1;
	}
	
	/// <summary>
	/// The search starts at the parent, so a LifeManager or ThrustMotor on this same object is
	/// never found, and a part with no parent keeps both null.
	/// </summary>
	public virtual void Start() {
		Transform myParent;

		//ライフコントローラー、スラスターコントローラーをルートオブジェクト上に探す
		myParent = transform.parent;
		while(myParent) {
			if(myParent.GetComponent<DockingController>()) { //DockControllerが付与されていれば独立した船体なので
				itsLifeManager = myParent.GetComponent<LifeManager>();
				itsThrustMotor = myParent.GetComponent<ThrustMotor>();
				break; //抜ける
			} else {
				Transform myNextParent = myParent.parent;
				if(!myNextParent) { //親が居ない場合もルートオブジェクトと見做す
					itsLifeManager = myParent.GetComponent<LifeManager>();
					itsThrustMotor = myParent.GetComponent<ThrustMotor>();
					break;
				}
				myParent = myNextParent;
			}
		}
	}

	//衝突（プレイヤーの弾着も検知する）
	public virtual void OnCollisionEnter(Collision theCollision) {
		//自身と同じルートに属するものを除外
		if(theCollision.rigidbody && theCollision.transform.root != itsTransform.root) {
			// The other body must have a Rigidbody because HitImpact reads its mass, so hits from
			// static colliders and from parts under the same root are ignored.
			HitImpact(theCollision);
		}
	}

	//インパルスダメージ
	public virtual void HitImpact(Collision theCollision) {
		// Example: a relative speed of 10 times a mass of 2 gives 20; with defence B 5, defence A
		// 3 and luck shift 1 the part takes (20 - 5) / 3 = 5. A result of zero or less deals no
		// damage and spawns no effect.
		float myDamage;

		//代行装甲が存在する時
		if(itsScapegoat) {
			// The whole impact goes to the scapegoat, which may pass it on down its own chain.
			itsScapegoat.HitImpact(theCollision);
		} else { //なければダメージを通す
			//速度（相対）×重量=ダメージ　より、防御力と運ダメージ補正値を減算して自身へのダメージとする
			myDamage = (theCollision.relativeVelocity.magnitude * theCollision.rigidbody.mass - itsImpactDefenceB) / itsImpactDefenceA * itsLuckShift;
			
			//ダメージ量が0を超えていればダメージを通す
			if(0 < myDamage) {
				//表現追加
				if(itsImpactEffect) MakeImpactEffect(theCollision);
				//ライフマネージャがセットされていればダメージを伝える
				RaiseDamage(myDamage, 1);
			}
		}
	}
	
	//爆発表現ーインパクトポイントの分だけ生成
	private void MakeImpactEffect(Collision theCollision) {
		ContactPoint[] myPoints = theCollision.contacts;
		Vector3 myImpactPoint;
		Vector3 myTransformPos = itsTransform.position;
		GameObject myEffect;
		
		foreach(ContactPoint myContact in myPoints) {
			myImpactPoint = myContact.point;
			// One effect per contact point, turned to face away from this part's centre and
			// parented to the part so it moves with it.
			myEffect = (GameObject)Instantiate(itsImpactEffect, myImpactPoint, Quaternion.LookRotation(myImpactPoint - myTransformPos));
			myEffect.layer = gameObject.layer;
			myEffect.transform.parent = itsTransform;
			// Tells the spawned effect which object hit; a missing receiver is allowed.
			myEffect.SendMessage("SetImpactTarget", theCollision.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	//ブラスト（爆発）ダメージ
	public virtual void HitBlast(Vector3 thePower, int theGranuleCount) {
		// A positive granule count makes the hit continuous: damage is scaled by deltaTime times
		// the count, so it builds up per second rather than per call.
		float myDamage;

		//代行装甲が存在する時
		if(itsScapegoat) {
			itsScapegoat.HitBlast(thePower, theGranuleCount);
		} else { //なければダメージを通す
			//パワーの大きさからダメージ計算
			myDamage = (thePower.magnitude - itsBlastDefenceB) / itsBlastDefenceA * itsLuckShift;
			
			//Update内等の理由で複数回接触している場合
			if(0 < theGranuleCount) myDamage *= Time.deltaTime * theGranuleCount;

			//ダメージ量が0を超えていればダメージを通す
			if(0 < myDamage) RaiseDamage(myDamage, 2);

			//スラスターコントローラーがセットされていれば吹き飛ばしの慣性を伝える
			if(itsThrustMotor) {
				// Knockback is twenty times the blast vector; the conversion from Vector3 to
				// Vector2 drops z. A positive granule count scales it per frame in the same way as
				// the damage.
				if(0 < theGranuleCount) itsThrustMotor.AddExternalForce(thePower * 20 * Time.deltaTime * theGranuleCount);
				else itsThrustMotor.AddExternalForce(thePower * 20);
			}
		}
	}
	
	//レーザーダメージ
	public virtual void HitRadius(Vector3 thePower, int theGranuleCount, bool isPiercing) {
		float myPower;
		float myPiercePower;
		float myRestPower;
		float myDamage;

		myPower = thePower.magnitude;

		//代行装甲が存在する時
		if(itsScapegoat) {
			if(isPiercing) {
				//被貫通のときは
				//代行装甲を通過する分を減算
				myPiercePower = myPower * itsPierceAffect;
				// Example: power 100 with pierce affect 0.3 means 30 is taken here and 70 is left,
				// so the scapegoat gets the original vector scaled to length 70. With pierce
				// affect 1 nothing is left and the scapegoat is not called.
				myRestPower = myPower - myPiercePower;
				//被害ダメージを計算して受ける
				myDamage = (myPiercePower - itsRadiusDefenceB) / itsRadiusDefenceA * itsLuckShift;
				//Update内か等の理由で複数回接触している場合
				if(0 < theGranuleCount) myDamage *= Time.deltaTime * theGranuleCount;
				if(0 < myDamage) RaiseDamage(myDamage, 3);
				//貫通分の攻撃が残っていれば代行装甲に被弾処理を送る
				if(0 < myRestPower) itsScapegoat.HitRadius(thePower * myRestPower / myPower, theGranuleCount, isPiercing);
			} else {
				//貫通攻撃でないなら代行装甲に被弾処理を送る
				itsScapegoat.HitRadius(thePower, theGranuleCount, isPiercing);
			}
		} else { //代行装甲がなければ
			//パワーの大きさからダメージ計算
			myDamage = (myPower - itsRadiusDefenceB) / itsRadiusDefenceA * itsLuckShift;
			
			//Update内か等の理由で複数回接触している場合
			if(0 < theGranuleCount) myDamage *= Time.deltaTime * theGranuleCount;
			
			//ダメージ量が0を超えていればダメージを通す
			if(0 < myDamage) RaiseDamage(myDamage, 3);
		}
	}
	
	//ライフマネージャがセットされていればダメージを伝える
	private void RaiseDamage(float theDamege, int theType) {
		// With no LifeManager the damage is discarded.
		if(itsLifeManager) itsLifeManager.AddDamage(theDamege, theType);
	}

	//代行装甲とその情報をセットする
	public virtual void SetScapegoat(DamageDetector theScapegoat, float thePierceAffect) {
		itsScapegoat = theScapegoat;
		itsPierceAffect = Mathf.Clamp01(thePierceAffect);
	}

	//スラスターの慣性を操作する
	public virtual void HitForce(Vector3 thePower, int theGranuleCount) {
		if(itsThrustMotor) {
			// Unlike HitBlast, the force is not multiplied by twenty; only the granule factor
			// scales it.
			if(0 < theGranuleCount) itsThrustMotor.AddExternalForce(thePower * Time.deltaTime * theGranuleCount);
			else itsThrustMotor.AddExternalForce(thePower);
		}
	}
	
	//スラスターの角慣性を操作する（やっちゃだめだが）
	public virtual void HitTorque(float thePower, int theGranuleCount) {
		if(itsThrustMotor) {
			// The torque acts only about the z axis, with the sign of the power.
			if(0 < theGranuleCount) itsThrustMotor.AddExternalTorque(Vector3.forward * thePower * Time.deltaTime * theGranuleCount);
			else itsThrustMotor.AddExternalTorque(Vector3.forward * thePower);
		}
	}
	
	//幸運レベルをセットする
	public virtual void SetLuckLevel(int theLevel) {
		// Each level removes 1% of the damage: level 10 gives 0.9 and level 100 gives 0. Above 100
		// every computed damage is negative, so none is passed on.
		itsLuckShift = 1 - theLevel * 0.01f;
	}
	
	//自称メインボディを返す
	public virtual bool RefMainBody() {
		return isMainBody;
	}
}
