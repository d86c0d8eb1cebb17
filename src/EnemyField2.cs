/*
 * Builds the "Blast Zone" enemy layout as an enumerator that deploys batches through
 * theHost.DeployEnemy and yields between them. A K5 comes first, then four rings of K14 centred on
 * (-700,700), then nearby K7 and K10 groups and a few K6 closer to the origin. The last batch adds
 * a randomly placed Wiltpfhur and extras that depend on the level, the date or the clock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EnemyField2 : EnemyFieldDefinition
{
    public EnemyField2() {}

    public override string GetFieldName()
    {
        return "Blast Zone";
    }

    public override System.Collections.IEnumerator StartEnemies(EnemyFieldManager theHost)
    {
		theHost.DeployEnemy(EnemyType.K5,new Vector2(-700,700),new Vector3(700,700,0),0);
		yield return null;

		// Sixteen steps of 0.3927 radians add up to about 6.28, one full turn, so the K14 sit
		// evenly on a circle of radius 100. Index 0 falls straight above the centre at (-700,800),
		// since its sine is 0 and its cosine is 1.
		for(int theIndex = 0; theIndex<16; theIndex++){
			float thePointX = Mathf.Sin(theIndex * 0.3927f) * 100 -700;
			float thePointY = Mathf.Cos(theIndex * 0.3927f) * 100 +700;
			theHost.DeployEnemy(EnemyType.K14,new Vector2(thePointX,thePointY),new Vector3(thePointX,thePointY,0),0);
		}
		yield return null;

		for(int theIndex = 0; theIndex<16; theIndex++){
			// Adding 0.19635, half the step, rotates this radius-150 ring so its K14 fall between
			// the angles used by the rings of radius 100 and 200.
			float thePointX = Mathf.Sin(theIndex * 0.3927f +0.19635f) * 150 -700;
			float thePointY = Mathf.Cos(theIndex * 0.3927f +0.19635f) * 150 +700;
			theHost.DeployEnemy(EnemyType.K14,new Vector2(thePointX,thePointY),new Vector3(thePointX,thePointY,0),0);
		}
		yield return null;

		for(int theIndex = 0; theIndex<16; theIndex++){
			float thePointX = Mathf.Sin(theIndex * 0.3927f) * 200 -700;
			float thePointY = Mathf.Cos(theIndex * 0.3927f) * 200 +700;
			theHost.DeployEnemy(EnemyType.K14,new Vector2(thePointX,thePointY),new Vector3(thePointX,thePointY,0),0);
		}
		yield return null;

		// The outer ring of radius 280 doubles the count to 32 and halves the step, so it still
		// covers about 6.28 radians.
		for(int theIndex = 0; theIndex<32; theIndex++){
			float thePointX = Mathf.Sin(theIndex*0.19635f) * 280 -700;
			float thePointY = Mathf.Cos(theIndex*0.19635f) * 280 +700;
			theHost.DeployEnemy(EnemyType.K14,new Vector2(thePointX,thePointY),new Vector3(thePointX,thePointY,0),0);
		}
		yield return null;

		theHost.DeployEnemy(EnemyType.K7,new Vector2( -450,450),new Vector3(-400,445,10), 0);
		theHost.DeployEnemy(EnemyType.K7,new Vector2( -430,430),new Vector3(-435,400,10), 0);
		theHost.DeployEnemy(EnemyType.K10,new Vector2(-300,700),new Vector3(-300,550,100),0);
		theHost.DeployEnemy(EnemyType.K10,new Vector2(-700,300),new Vector3(-450,300,100),0);
		theHost.DeployEnemy(EnemyType.K7,new Vector2( -700,1400),new Vector3(-700,1250,100),0);
		theHost.DeployEnemy(EnemyType.K10,new Vector2(-1400,700),new Vector3(-1250,700,100),0);
		yield return null;

		theHost.DeployEnemy(EnemyType.K7,new Vector2(-400,200),new Vector3(-400,200,100),0);
		theHost.DeployEnemy(EnemyType.K10,new Vector2(-200,400),new Vector3(-200,400,100),0);
		yield return null;

		theHost.DeployEnemy(EnemyType.K6,new Vector2(-200,350),new Vector3(-100,250,100),0);
		theHost.DeployEnemy(EnemyType.K6,new Vector2(-300,250),new Vector3(-200,150,100),0);
		yield return null;

		theHost.DeployEnemy(EnemyType.Sm49mB,new Vector2(-200,200),new Vector3(-200,200,0),0);
		yield return null;

		theHost.DeployEnemy(EnemyType.Wiltpfhur,RandomOnUnitCircle()*10000.0f,new Vector3(0,0,10000),-30.0f);
		// S30Gsty needs an itsLongLevel of 11 or more. Its distance factor is an integer from 2000
		// to 3999, because the integer Random.Range excludes its maximum.
		if (10 < SortieManager.itsLongLevel){
			theHost.DeployEnemy(EnemyType.S30Gsty, RandomOnUnitCircle() *Random.Range(2000,4000), new Vector3(0,0,10000),0);
		}


		if (CalenderManager.TestDate(CalenderManagerDateType.NEWYEARS))
			theHost.DeployEnemy(EnemyType.Suzuya,new Vector2( 280,280),new Vector3(220,220, 80),0);

		if (CalenderManager.TestDate(CalenderManagerDateType.APRILFOOL))
			theHost.DeployEnemy(EnemyType.F15Eherpa,new Vector2(   0,-390),new Vector3(  0,  0, 250),1);

		// Between 2:00 and 2:30 this extra has about a 30 percent chance. No yield follows, so the
		// date and clock extras join the Wiltpfhur in the final step before the enumerator ends.
		if (CalenderManager.RefHour() == 2 &&
			CalenderManager.RefMinute() <= 30 &&
			Random.value < 0.3f)
			theHost.DeployEnemy(EnemyType.Cv96Amrgis,new Vector2(0,-360),new Vector3(0,0,280),1);
    }

    public override void Main()
    {
    }

}
