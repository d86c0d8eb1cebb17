/*
 * Binds a part to its parent's Rigidbody in Start and releases it in DockOff, choosing the link
 * from what the part already has: an existing Joint (type 1), an added unbreakable FixedJoint
 * (type 2), or a kinematic body (type 3). Type 0 stays when the part has no Rigidbody of its own,
 * and the part still counts as docked. Each change sends DockingAction with the new status to this
 * object and into its direct children that have no DockingController.
 */
using UnityEngine;

//パーツの繋ぎ替えのためのコンポーネント
[System.Serializable]
public class DockingController : MonoBehaviour {
	public bool isFreeJoint;
	//
	private Transform itsTransform;
	private Rigidbody itsRigidbody;
	private Rigidbody itsParentBody;
	private int itsLinkType;
	private Joint itsJoint;
	private bool isDockOn;

	public virtual void Awake() {
		itsTransform = transform;
		itsRigidbody = rigidbody;
		//
		itsLinkType = 0;
	}

	public virtual void Start() {
		//親指定
		if(itsTransform.parent) {
			itsParentBody = itsTransform.parent.rigidbody;
			// Docking happens only when the parent has a Rigidbody; otherwise isDockOn stays false
			// and DockOff does nothing.
			isDockOn = itsParentBody;
		}
		//リンク処理
		if(isDockOn) {
			if(itsRigidbody) {
				//ジョイント処理
				itsJoint = (Joint)GetComponent(typeof(Joint));
				if(itsJoint) {
					itsLinkType = 1;
				//Jointがなければ自身もしくは子に含まれるRigidbodyが非キネマティックかで分岐
				} else if(itsRigidbody.isKinematic) { //ジョイントも無いのにキネマティックなら自身の再帰性運動を停止させる作りだと判断
					itsLinkType = 3;
					SetKinematic(true);
				} else { //ジョイント無し非キネマティックの時はFixedJointによる結合処理
					itsLinkType = 2;
					itsJoint = gameObject.AddComponent<FixedJoint>();
					itsJoint.connectedBody = itsParentBody;
					itsJoint.breakForce = Mathf.Infinity;
					itsJoint.breakTorque = Mathf.Infinity;
				}
			}
			DockingMessage(true);
		}
	}

	//結合解除
	public virtual void DockOff() {
		if(isDockOn) {
			isDockOn = false;
			// The part is unparented first, so it is already free in the hierarchy when its joint
			// is destroyed or its bodies turn dynamic again.
			itsTransform.parent = null;
			switch(itsLinkType) {
			case 1: //ジョイント結合
			case 2:	//FixedJoint結合
				Destroy(itsJoint);
				break;
			case 3: //キネマティック利用
				SetKinematic(false);
				break;
			}
			DockingMessage(false);
		}
	}

	//自分と子のRigidbodyのキネマティック変更
	//ただし親以外の子がヒンジジョイントで動く物元であれば当然設定は無視する
	private void SetKinematic(bool theValue) {
		Rigidbody[] myBodies;
		
		myBodies = GetComponentsInChildren<Rigidbody>();
		if(myBodies != null) {
			foreach(Rigidbody myBody in myBodies) {
				//自身なら
				if(myBody.transform == itsTransform) {
					myBody.isKinematic = theValue;
				//子でヒンジだが、独自ドッキングオブジェクトで無ければ
				} else if(myBody.transform.parent == itsTransform
					&& !myBody.GetComponent(typeof(DockingController))) {
					// With isFreeJoint set, hinged children keep their own kinematic setting;
					// deeper descendants are never changed.
					if(!isFreeJoint || !myBody.hingeJoint) myBody.isKinematic = theValue;
				}
			}
		}
	}

	//通達
	private void DockingMessage(bool theStatus) {
		Transform[] myTransforms;

		SendMessage("DockingAction", theStatus, SendMessageOptions.DontRequireReceiver);
		myTransforms = GetComponentsInChildren<Transform>();
		if(myTransforms != null) {
			foreach(Transform myTransform in myTransforms) {
				if(myTransform.parent == itsTransform && !myTransform.GetComponent(typeof(DockingController))) {
					myTransform.BroadcastMessage("DockingAction", theStatus, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
