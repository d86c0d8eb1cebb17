/*
 * Supplies another enemy field with the same structure as EnemyField6: StartEnemies steps through
 * batches of DeployEnemy calls separated by yield return null, and GetFieldName returns its
 * display string. The opening batches centre on (800, 800), with a paired ring of 32 and an
 * eight-point ring whose Vector3 arguments all name that centre. Later batches place fixed groups
 * closer to the origin, and a final batch adds random and condition-gated calls.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class EnemyField7: EnemyFieldDefinition
{
	public override IEnumerator StartEnemies(EnemyFieldManager theHost)
	{
		// 大雑把にspawnさせます

		theHost.DeployEnemy (35, new Vector2(800, 800), new Vector3(800, 800, 0), 0);

		yield return null;

		// An inner ring of 32 at radius 160 and an outer ring at radius 185, rotated by PI/32
		// (half the inner step) so the two interleave. For example, theIndex 8 gives the inner
		// point (960, 800).
		for(int theIndex = 0; theIndex < 32; theIndex++)
		{
			float thePointX = Mathf.Sin(theIndex * Mathf.PI / 16) * 160 + 800;
			float thePointY = Mathf.Cos(theIndex * Mathf.PI / 16) * 160 + 800;
			theHost.DeployEnemy(19, new Vector2(thePointX, thePointY), new Vector3(thePointX, thePointY, 0), 0);

			float thePointX2 = Mathf.Sin(theIndex * Mathf.PI / 16 + Mathf.PI / 32) * 185 + 800;
			float thePointY2 = Mathf.Cos(theIndex * Mathf.PI / 16 + Mathf.PI / 32) * 185 + 800;
			theHost.DeployEnemy(19, new Vector2(thePointX2, thePointY2), new Vector3(thePointX2, thePointY2, 0), 0);
		}

		yield return null;

		// Eight points at radius 250 with their y centre raised to 820, all sharing Vector3 (800,
		// 800, 270) and a last argument of -1. For example, theIndex 0 gives (800, 1070).
		for(int theIndex = 0; theIndex < 8; theIndex++)
		{
			float thePointX = Mathf.Sin(theIndex * Mathf.PI / 4) * 250 + 800;
			float thePointY = Mathf.Cos(theIndex * Mathf.PI / 4) * 250 + 820;

			theHost.DeployEnemy(32, new Vector2(thePointX, thePointY), new Vector3(800, 800, 270), -1);
		}

		yield return null;

		theHost.DeployEnemy(47, new Vector2(800, 1400), new Vector3(800, 1350, 50), 0);
		theHost.DeployEnemy(47, new Vector2(1400, 800), new Vector3(1350, 800, 50), 0);
		theHost.DeployEnemy(47, new Vector2(580, 560),  new Vector3(650, 350, 100), 0);
		theHost.DeployEnemy(47, new Vector2(520, 540),  new Vector3(350, 650, 100), 0);
		theHost.DeployEnemy(47, new Vector2(490, 490),  new Vector3(425, 425, 50), 0);


		yield return null;
		
		theHost.DeployEnemy(89, new Vector2(100, 390), new Vector3(50,  330, 50), 0);
		theHost.DeployEnemy(89, new Vector2(150, 390), new Vector3(75,  340, 50), 0);
		theHost.DeployEnemy(89, new Vector2(200, 390), new Vector3(100, 350, 50), 0);
		
		yield return null;
		
		// Four calls that step the Vector2 y by 10, the Vector3 x by 25 and the last argument by
		// 3.
		theHost.DeployEnemy(67, new Vector2(300, 200), new Vector3(100, 0, 100), 0);
		theHost.DeployEnemy(67, new Vector2(300, 210), new Vector3(125, 0, 100), 3);
		theHost.DeployEnemy(67, new Vector2(300, 220), new Vector3(150, 0, 100), 6);
		theHost.DeployEnemy(67, new Vector2(300, 230), new Vector3(175, 0, 100), 9);
		
		yield return null;
		
		theHost.DeployEnemy(94, new Vector2(550, 200), new Vector3(400, 400, 100), 0);
		theHost.DeployEnemy(94, new Vector2(50, 300), new Vector3(150, 150, 100), 0);
		
		yield return null;
		
		theHost.DeployEnemy(63, new Vector2(200, 200), new Vector3(200, 200, 0), 0);
		
		yield return null;
		
		theHost.DeployEnemy(99, RandomOnUnitCircle() * 10000, new Vector3(0, 0, 10000), -30);
		theHost.DeployEnemy(98, new Vector2(-770, -770), new Vector3(-770, -770, 0), 5);
		theHost.DeployEnemy(93, new Vector2(-750, -700), new Vector3(-700, -700, 50), 5);
		// Runs only when SortieManager.itsLongLevel is above 10. The distance is an integer from
		// 2100 to 4099, which is 200 farther than in EnemyField6.
		if(10 < SortieManager.itsLongLevel) theHost.DeployEnemy(66, RandomOnUnitCircle() * Random.Range(2100, 4100), new Vector3(0, 0, 10000), 0);

		// 特殊スポーン
		
		if(CalenderManager.TestDate(CalenderManagerDateType.APRILFOOL))theHost.DeployEnemy(3, new Vector2(0, -390), new Vector3(0, 0, 250), 1);
		// Fires only between 2:00 and 2:30 by CalenderManager's clock, and then only on a 30
		// percent Random.value roll.
		if(CalenderManager.RefHour() == 2 && CalenderManager.RefMinute() <= 30 && Random.value < 0.3f)theHost.DeployEnemy(87, new Vector2(0, -360), new Vector3(0, 0, 280), 1);
	}
	
	public override string GetFieldName()
	{
		return "Obstinate Troop";
	}

	public override void Main(){}
}
