/*
 * Plays an arrival effect and then removes the portal. Run OpenPortal as a coroutine. It parents
 * the effect at world z -1, and after one second moves the root object to z 0 and keeps the effect
 * one unit in front. It then waits until the effect object is gone and destroys itself.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EntryPortalController : MonoBehaviour
{
	public GameObject itsEffect;

	public virtual IEnumerator OpenPortal()
	{
		//座標を一時保持
		Transform theTransform;
		GameObject theEffectInstance;

		theTransform = transform;

		//エントリーポータルを生成
		theEffectInstance = (GameObject)Instantiate(itsEffect, theTransform.position - Vector3.forward * (theTransform.position.z + 1.0f), Quaternion.identity);
		theEffectInstance.transform.parent = theTransform;

		//一秒待って
		yield return new WaitForSeconds(1.0f);

		//親の奥行きを元に戻して
		Vector3 theRootPosition = theTransform.root.position;
		theRootPosition.z = 0;
		theTransform.root.position = theRootPosition;

		//エフェクトを手前に
		Vector3 theEffectPosition = theEffectInstance.transform.localPosition;
		theEffectPosition.z = -1;
		theEffectInstance.transform.localPosition = theEffectPosition;

		//待って
		yield return new WaitForSeconds(0.95f);

		//エフェクト存在中は待つ
		while (theEffectInstance) yield return null;

		//消去
		Destroy(gameObject);
	}

	public virtual void Main() {}
}
