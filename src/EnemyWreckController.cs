/*
 * Turns an enemy into a wreck that can be collected, using the phase field: 0 until SetWreckId is
 * called, 1 while it waits to be collected, 2 once it is leaving or has expired, and 3 after the
 * player takes it. In phase 1, each frame checks the lifetime, whether the player still exists,
 * and the planar distance to the player. Within 3.6 it offers its id to the player's
 * WreckCatcherP. Within 310 it lets a WreckCatcherE closer than 1.5 take it. Farther away it
 * expires. All wrecks share the static player reference.
 */
using UnityEngine;

[System.Serializable]
public class EnemyWreckController : MonoBehaviour
{
	public GameObject itsPickupEffect;
	public GameObject itsRetrieverEffect;

	public static GameObject itsTarget;

	private Transform itsTransform;
	private ThrustMotor itsThrustMotor;

	private Transform itsTargetTransform;
	private WreckCatcherP itsWreckCatcherP;

	private int itsPhase;
	private float itsLifeLimit;

	private int itsWreckId;

	private Collider[] itsNearEnemies;

	public virtual void Awake()
	{
		itsTransform = transform;
		itsThrustMotor = GetComponent<ThrustMotor>();

		itsPhase = 0;
		itsLifeLimit = Mathf.Infinity;
		itsWreckId = 0;

		itsNearEnemies = null;
	}

	public virtual void Start()
	{
		//プレイヤーを探す
		if (!itsTarget) itsTarget = GameObject.FindWithTag("Player");

		//見つかったら
		if (itsTarget)
		{
			itsTargetTransform = itsTarget.transform;
			itsWreckCatcherP = itsTarget.GetComponent<WreckCatcherP>();
		}
	}

	public virtual void Update()
	{
		float theDistance;
		WreckCatcherE theWreckCatcherE;

		switch (itsPhase)
		{
		//残骸としてじゅんびちゅう
		case 1:

			//寿命が尽きた
			if (itsLifeLimit < Time.time)
			{
				itsPhase = 2;

				GetComponent<LifeManager>().SelfDestroy();

				break;
			}

			//プレイヤーがいない
			if (!itsTarget)
			{
				itsPhase = 2;
				break;
			}

			//距離を求める
			theDistance = Vector2.Distance(itsTargetTransform.position, itsTransform.position);

			//プレイヤが残骸回収器の近距離以内
			if (theDistance < 3.6f)
			{
				//プレイヤの残骸受取に成功
				if (itsWreckCatcherP.PickupWreck(itsWreckId))
				{
					//脱出
					itsPhase = 3;

					//エフェクト
					Instantiate(itsPickupEffect, itsTransform.position, itsTransform.rotation);
					//消滅
					Destroy(this.gameObject);
				}
			}

			//プレイヤが残骸回収器の中距離以内
			else if (theDistance < 310.0f)
			{
				//近くの敵回収器の探査
				itsNearEnemies = Physics.OverlapSphere(itsTransform.position, 2.0f);

				//敵回収器がある
				if (null != itsNearEnemies)
				{
					//それぞれの敵回収器について
					foreach (Collider theCollider in itsNearEnemies)
					{
						//敵回収器が近いか
						if (Vector2.Distance(theCollider.transform.position, itsTransform.position) < 1.5f)
						{
							//敵回収器の残骸受取装置
							theWreckCatcherE = theCollider.transform.parent.GetComponent<WreckCatcherE>();

							//敵回収器の残骸受取に成功
							if (theWreckCatcherE && theWreckCatcherE.PickupWreck())
							{
								//脱出
								itsPhase = 2;

								//エフェクト
								Instantiate(itsRetrieverEffect, itsTransform.position, itsTransform.rotation);
								//消滅
								Destroy(this.gameObject);

								// Returning stops a second catcher in the same overlap result from
								// also taking this wreck, and skips the motor reset.
								return;
							}
						}
					}
				}
			}

			//プレイヤが残骸回収器の遠距離以遠
			else
			{
				// Setting the limit to the current time makes the lifetime check at the top of
				// phase 1 pass on the next frame, which self-destroys the wreck through
				// LifeManager.
				itsLifeLimit = Time.time;
			}

			break;

		//脱出中
		case 2:
			break;

		default:
			return;
		}

		//停止
		itsThrustMotor.SetThrust(0.0f);
		itsThrustMotor.SetRotate(1.0f);
	}


	public virtual void SetWreckId(int theWreckId)
	{
		//未残骸化時のみ残骸化
		if (0 < itsPhase) return;

		// Only the first call has any effect. The lifetime is a whole number of seconds from 30 to
		// 59, because the int overload of Random.Range excludes its upper bound.
		itsPhase = 1;

		//拾われるID
		itsWreckId = theWreckId;

		//生きている時間
		itsLifeLimit = Time.time + Random.Range(30, 60);
	}

	public virtual void Main() {}
}
