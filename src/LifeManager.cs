/*
 * Tracks a hull's life and a finite repair pool and runs a phase machine in Update: normal with
 * self-repair, critical with slow decay, ending with faster decay, then dead, when it spawns the
 * explosion and destroys the object. Each change of phase notifies this object and its direct
 * children; children with a DockingController get no message, and on LifeOver they are undocked
 * instead. External repair adds up between Updates and is cleared after each one.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;

[System.Serializable]
public class LifeManager : MonoBehaviour {
	public float itsMaxLife;
	public float itsMaxRepair;
	public float itsCriticalRate;
	public GameObject itsExplosion;
	public bool isImpactMessage;
	//
	private Transform itsTransform;
	private float itsLife;
	private float itsCriticalLife;
	private float itsRepair;
	private int itsPhase; //0:normal, 1:critical, 2:ending, 3:dead
	private float itsExternalRepair;
	private DamageAbsorber itsDamageAbsorber; //ダメージ処理に介入する場合はセット

	public virtual void Awake() {
		itsTransform = transform;
		//
		itsLife = itsMaxLife;
		// Example: max life 100 and critical rate 0.3 give a critical life of 30, and phase 2
		// starts below 15.
		itsCriticalLife = itsMaxLife * Mathf.Clamp(itsCriticalRate, 0.001f, 1);
		itsRepair = itsMaxRepair;
		itsPhase = 0;
		itsExternalRepair = 0;
		itsDamageAbsorber = null;
	}

	public virtual void Update() {
		float myDeltaTime;
		float myRepairPower;
		
		switch(itsPhase) {
		case 0:
			if(itsLife < itsMaxLife) {
				if(itsLife < itsCriticalLife) {
					itsPhase = 1;
					SelectMessage("LifeCritical", false);
				} else if(0 < itsRepair) {
					myDeltaTime = Time.deltaTime;
					// Self-repair restores one unit per second plus any external repair, capped at
					// the missing life. Only the self share drains the pool: with deltaTime 0.02
					// and external 0.08, 0.1 is healed and the pool drops by 0.02. The pool can
					// fall slightly below zero before repair stops.
					myRepairPower = Mathf.Min(myDeltaTime + itsExternalRepair, itsMaxLife - itsLife);
					itsLife += myRepairPower;
					if(0 < myRepairPower) itsRepair -= myRepairPower * (myDeltaTime / (myDeltaTime + itsExternalRepair));
				}
			}
			break;
		case 1:
			// Half a percent of max life per second; in the example above, falling from 30 to 15
			// takes about 30 seconds.
			itsLife -= itsMaxLife * 0.005f * Time.deltaTime;
			if(itsLife < itsCriticalLife * 0.5f) {
				itsPhase = 2;
				SelectMessage("LifeEnding", false);
			}
			break;
		case 2:
			itsLife -= itsMaxLife * 0.01f * Time.deltaTime;
			// One large hit moves through the phases one per frame, so every message is still sent
			// in order.
			if(itsLife < 0) {
				itsPhase = 3;
				SelectMessage("LifeOver", true);
			}
			break;
		case 3:
			if(itsExplosion) {
				Instantiate(itsExplosion, transform.position, Quaternion.identity);
			}
			SelectMessage("LifeGone", false);
			Destroy(gameObject);
			break;
		}
		//アップデート毎に外因修復効果をリセットする
		itsExternalRepair = 0;
	}

	//メッセージ通知用
	private void SelectMessage(string theMessage, bool theDetouchOption) {
		Transform[] myTransforms;
		DockingController myDockingController;
		
		SendMessage(theMessage, SendMessageOptions.DontRequireReceiver);
		myTransforms = GetComponentsInChildren<Transform>();
		if(myTransforms != null) {
			foreach(Transform myTransform in myTransforms) {
				if(myTransform.parent == itsTransform) {
					myDockingController = (DockingController)myTransform.GetComponent(typeof(DockingController));
					//ドッキング機構持ちなら
					if(myDockingController) {
						//切り離しオン時はOffメッセージを送っておく
						if(theDetouchOption) myDockingController.DockOff();
						//ドッキング機構無しなら同じメッセージを送る
					} else {
						myTransform.BroadcastMessage(theMessage, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
	
	//爆破オプション
	public virtual void BombActivate() {
		// Phase 9 matches no case in Update, so life stops changing and no more messages are sent,
		// while GetLifeActive reports false.
		if(itsPhase < 3) itsPhase = 9;
	}
	
	//逃亡オプション
	public virtual void LeaveForHome() {
		if(itsPhase < 3) itsPhase = 9;
	}
	
	//DamageDetector側のダメージを呼び出す
	public virtual void AddDamage(float theDamage, int theType) {
		//Setされていたら間に挟んでライフを減少させる
		if(itsDamageAbsorber) itsLife -= itsDamageAbsorber.TestDamage(theDamage);
		//通常はダメージをそのまま反映
		else itsLife -= theDamage;
		//衝撃被弾時ならメッセージを送信
		if(isImpactMessage && theType == 1) itsTransform.root.BroadcastMessage("ImpactOccurred", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void SetDamageAbsorber(DamageAbsorber theDamageAbsorber) {
		itsDamageAbsorber = theDamageAbsorber;
	}
	
	//自己崩壊誘発
	public virtual void ForceEnding() {
		// 0.49 is just under the 0.5 threshold, so on the next Updates the hull passes through
		// critical into ending.
		if(itsPhase < 2) itsLife = itsCriticalLife * 0.49f;
	}

	//即自発爆
	public virtual void SelfDestroy() {
		if(itsPhase < 3) itsLife = 0;
	}

	//外因修復設定
	public virtual void AddExternalRepair(float theExternalRepair) {
		itsExternalRepair += theExternalRepair;
	}
	
	//生存判定
	public virtual bool GetLifeActive() {
		return itsPhase < 3;
	}
	
	//ライフ残量返却
	public virtual float GetLifeRate() {
		return Mathf.Max(itsLife / itsMaxLife, 0);
	}
	
	//リペア残量返却
	public virtual float GetRepairRate() {
		return Mathf.Max(itsRepair / itsMaxRepair, 0);
	}
}
