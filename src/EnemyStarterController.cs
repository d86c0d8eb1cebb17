/*
 * Spawns one enemy prefab at this object's position and then destroys itself. Start waits a frame,
 * then until Setup has supplied a target, then the wait time plus 0.05 s. A negative wait time
 * spawns at once. Otherwise it checks once a second until the target is within 400 units in this
 * object's local space, waits a further random 0.05 to 1.05 s, then spawns. If the target
 * disappears first, nothing spawns.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EnemyStarterController : MonoBehaviour
{
	private Transform itsTransform;
	private Transform itsTarget;

	private GameObject itsEnemy;

	private Vector3 itsProwlArea;
	private float itsWaitTime;

	private bool isImmediate;

	public virtual void Awake()
	{
		itsTransform = transform;

		itsTarget = null;

		itsEnemy = null;

		itsProwlArea = new Vector3(0.0f, 0.0f, -1.0f);
		itsWaitTime = 0.0f;

		isImmediate = false;
	}

	public virtual IEnumerator Start()
	{
		//screenの準備ができるまでまつ
		yield return null;

		//targetが見つかるまで待つ
		while (!itsTarget) yield return null;

		//間隔時間だけ待つ
		yield return new WaitForSeconds(itsWaitTime + 0.05f);

		//即発生ならば直接出現
		if (isImmediate) ((GameObject)Instantiate(itsEnemy, itsTransform.position, Quaternion.identity)).GetComponent<EnemyMainController>().SetProwlArea(itsProwlArea);

		else for (;;)
		{
			if (itsTarget)
			{

				//targetが近ければ
				if (itsTransform.InverseTransformPoint(itsTarget.position).magnitude < 400.0f)
				{

					//まちじかん
					yield return new WaitForSeconds(Random.Range(0.05f, 1.05f));

					//出現
					((GameObject)Instantiate(itsEnemy, itsTransform.position, Quaternion.identity)).GetComponent<EnemyMainController>().SetProwlArea(itsProwlArea);

					//終了
					break;
				}
			}
			else
			{
				break;
			}

			yield return new WaitForSeconds(1.0f);
		}

		//スポナー削除
		Destroy(gameObject);
	}

	public virtual void Setup(GameObject theEnemy, GameObject theTarget, Vector3 theProwlArea, float theWaitTime)
	{
		itsEnemy = theEnemy;
		itsTarget = theTarget.transform;

		itsProwlArea = theProwlArea;
		// The sign only chooses the mode: -2 waits 2 s and spawns at once, while 2 waits 2 s and
		// then starts the distance polling.
		itsWaitTime = Mathf.Abs(theWaitTime);

		//マイナスは即発生を表す
		isImmediate = theWaitTime < 0.0f;
	}

	public virtual void Main() {}
}
