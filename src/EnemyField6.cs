/*
 * Supplies one enemy field as an EnemyFieldDefinition. StartEnemies is an iterator that the given
 * EnemyFieldManager steps through, making batches of DeployEnemy calls separated by yield return
 * null, and GetFieldName returns its display string. Most early batches centre on (-700, 700): a
 * single call there, then nested and staggered rings computed with sine and cosine. Later batches
 * place fixed groups nearer the origin, and a final batch adds random and condition-gated calls.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class EnemyField6: EnemyFieldDefinition
{
	/// <summary>
	/// Each yield return null ends one step of the iterator. When run as a Unity coroutine, the
	/// batches come one frame apart rather than all at once.
	/// </summary>
	public override IEnumerator StartEnemies(EnemyFieldManager theHost)
	{
		// 大雑把にspawnさせます

		theHost.DeployEnemy (35, new Vector2(-700, 700), new Vector3(-700, 700, 0), 0);

		yield return null;

		// Eight centres at 45-degree steps on a radius-75 circle around (-700, 700), each with
		// eight points on a radius-15 circle around it, give 64 calls. For example, theIndex 2
		// puts the centre at (-625, 700).
		for(int theIndex = 0; theIndex < 8; theIndex++)
		{
			float thePointX = Mathf.Sin(theIndex * Mathf.PI / 4) * 75 - 700;
			float thePointY = Mathf.Cos(theIndex * Mathf.PI / 4) * 75 + 700;

			for(int theIndex2 = 0; theIndex2 < 8; theIndex2++)
			{
				float thePointX2 = Mathf.Sin(theIndex2 * Mathf.PI / 4) * 15 + thePointX;
				float thePointY2 = Mathf.Cos(theIndex2 * Mathf.PI / 4) * 15 + thePointY;

				theHost.DeployEnemy(22, new Vector2(thePointX2, thePointY2), new Vector3(thePointX2, thePointY2, 0), 0);
			}
		}

		yield return null;

		// Two rings of 32 each: one at radius 160 in 11.25-degree steps, and one at radius 185
		// shifted by half a step (PI/32) so each outer point sits between two inner ones. For
		// example, theIndex 0 puts the inner point at (-700, 860).
		for(int theIndex = 0; theIndex < 32; theIndex++)
		{
			float thePointX = Mathf.Sin(theIndex * Mathf.PI / 16) * 160 - 700;
			float thePointY = Mathf.Cos(theIndex * Mathf.PI / 16) * 160 + 700;
			theHost.DeployEnemy(16, new Vector2(thePointX, thePointY), new Vector3(thePointX, thePointY, 0), 0);

			float thePointX2 = Mathf.Sin(theIndex * Mathf.PI / 16 + Mathf.PI / 32) * 185 - 700;
			float thePointY2 = Mathf.Cos(theIndex * Mathf.PI / 16 + Mathf.PI / 32) * 185 + 700;
			theHost.DeployEnemy(16, new Vector2(thePointX2, thePointY2), new Vector3(thePointX2, thePointY2, 0), 0);
		}

		yield return null;
		
		theHost.DeployEnemy(84, new Vector2(-700, 1220), new Vector3(-700, 1220, 0), 0);
		theHost.DeployEnemy(84, new Vector2(-1220, 700), new Vector3(-1220, 700, 0), 0);
		theHost.DeployEnemy(84, new Vector2(-700, 180), new Vector3(-700, 180, 0), 0);
		theHost.DeployEnemy(84, new Vector2(-180, 700), new Vector3(-180 , 700, 0), 0);
		theHost.DeployEnemy(84, new Vector2(-390, 100), new Vector3(-200, 50, 100), 0);
		theHost.DeployEnemy(84, new Vector2(-350, 200), new Vector3(-200, 150, 100), 0);
		
		yield return null;
		
		theHost.DeployEnemy(72, new Vector2(-430, 450), new Vector3(-430, 450, 0), 0);
		theHost.DeployEnemy(72, new Vector2(-450, 430), new Vector3(-450, 430, 0), 0);
		theHost.DeployEnemy(72, new Vector2(-350, 180), new Vector3(-100, 50 , 0), 5);
		theHost.DeployEnemy(72, new Vector2(-300, 250), new Vector3(-200, 100, 100), 3);
		theHost.DeployEnemy(72, new Vector2(-250, 300), new Vector3(-100, 200, 100), 0);
		
		yield return null;
		
		theHost.DeployEnemy(94, new Vector2(-550, 200), new Vector3(-350, 350, 100), 0);
		theHost.DeployEnemy(94, new Vector2(-50, 300), new Vector3(-150, 150, 100), 0);
		
		yield return null;
		
		theHost.DeployEnemy(63, new Vector2(-200, 200), new Vector3(-200, 200, 0), 0);
		
		yield return null;
		
		theHost.DeployEnemy(99, RandomOnUnitCircle() * 10000, new Vector3(0, 0, 10000), -30);
		theHost.DeployEnemy(98, new Vector2(770, -770), new Vector3(770, -770, 0), 5);
		theHost.DeployEnemy(93, new Vector2(650, -700), new Vector3(700, -700, 50), 5);
		// Runs only when SortieManager.itsLongLevel exceeds 10. The integer overload of
		// Random.Range gives a distance from 1900 to 3899.
		if(10 < SortieManager.itsLongLevel) theHost.DeployEnemy(66, RandomOnUnitCircle() * Random.Range(1900, 3900), new Vector3(0, 0, 10000), 0);

		// 特殊スポーン
		
		if(CalenderManager.TestDate(CalenderManagerDateType.APRILFOOL))theHost.DeployEnemy(3, new Vector2(0, -390), new Vector3(0, 0, 250), 1);
		// Requires CalenderManager's hour to be 2 and its minute to be at most 30, and then passes
		// only on a 30 percent Random.value roll.
		if(CalenderManager.RefHour() == 2 && CalenderManager.RefMinute() <= 30 && Random.value < 0.3f)theHost.DeployEnemy(87, new Vector2(0, -360), new Vector3(0, 0, 280), 1);
	}
	
	public override string GetFieldName()
	{
		return "Tricky Base";
	}

	public override void Main(){}
}
