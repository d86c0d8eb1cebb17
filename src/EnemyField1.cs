/*
 * Builds the "Boundary Area" enemy layout as an enumerator that receives an EnemyFieldManager and
 * places every enemy through theHost.DeployEnemy. Each batch is followed by a yield, so it is
 * deployed on a separate advance of the enumerator. Fixed placements come first, and the last
 * batch adds a randomly placed Wiltpfhur plus extras that depend on the level, the date or the
 * clock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EnemyField1 : EnemyFieldDefinition
{
    public EnemyField1() {}

    public override string GetFieldName()
    {
        return "Boundary Area";
    }
    public override System.Collections.IEnumerator StartEnemies(EnemyFieldManager theHost)
    {
		// The K5 sits at (1000,1000), the centre cell of the grid built next, which is why that
		// grid skips its middle cell.
		theHost.DeployEnemy(EnemyType.K5,new Vector2(1000,1000),new Vector3(1000,1000,0),0);
		yield return null;

		// Indices 0 to 4 give coordinates 400, 700, 1000, 1300 and 1600, so skipping the centre
		// leaves 24 K13.
		for(int theIndexY=0; theIndexY<5; theIndexY++){
			float thePointY=theIndexY*300.0f+400;
			for(int theIndexX=0; theIndexX<5; theIndexX++){
				if(theIndexX==2 && theIndexY==2){
					continue;
				}else{
					float thePointX=theIndexX*300.0f+400;
					theHost.DeployEnemy(EnemyType.K13,new Vector2(thePointX,thePointY),new Vector3(thePointX,thePointY,0),0);
				}
			}
		}
		yield return null;

		// These four batches fill a 4 by 4 lattice from 550 to 1450, halfway between the K13
		// points, and alternate K6 and K8 so that no row or column neighbours share a type.
		theHost.DeployEnemy(EnemyType.K6,new Vector2(550,550), new Vector3(550,550,100),0);
		theHost.DeployEnemy(EnemyType.K8,new Vector2(550,850), new Vector3(550,850,100),0);
		theHost.DeployEnemy(EnemyType.K6,new Vector2(550,1150),new Vector3(550,1150,100),0);
		theHost.DeployEnemy(EnemyType.K8,new Vector2(550,1450),new Vector3(550,1450,100),0);
		yield return null;

		theHost.DeployEnemy(EnemyType.K8,new Vector2(850,550), new Vector3(850,550,100),0);
		theHost.DeployEnemy(EnemyType.K6,new Vector2(850,850), new Vector3(850,850,100),0);
		theHost.DeployEnemy(EnemyType.K8,new Vector2(850,1150),new Vector3(850,1150,100),0);
		theHost.DeployEnemy(EnemyType.K6,new Vector2(850,1450),new Vector3(850,1450,100),0);
		yield return null;

		theHost.DeployEnemy(EnemyType.K6,new Vector2(1150,550), new Vector3(1150,550,100),0);
		theHost.DeployEnemy(EnemyType.K8,new Vector2(1150,850), new Vector3(1150,850,100),0);
		theHost.DeployEnemy(EnemyType.K6,new Vector2(1150,1150),new Vector3(1150,1150,100),0);
		theHost.DeployEnemy(EnemyType.K8,new Vector2(1150,1450),new Vector3(1150,1450,100),0);
		yield return null;

		theHost.DeployEnemy(EnemyType.K8,new Vector2(1450,550), new Vector3(1450,550,100),0);
		theHost.DeployEnemy(EnemyType.K6,new Vector2(1450,850), new Vector3(1450,850,100),0);
		theHost.DeployEnemy(EnemyType.K8,new Vector2(1450,1150),new Vector3(1450,1150,100),0);
		theHost.DeployEnemy(EnemyType.K6,new Vector2(1450,1450),new Vector3(1450,1450,100),0);
		yield return null;

		theHost.DeployEnemy(EnemyType.K8,new Vector2(200,320),new Vector3(0,55,100),0);
		theHost.DeployEnemy(EnemyType.K8,new Vector2(320,200),new Vector3(0,45,100),7);
		theHost.DeployEnemy(EnemyType.K6,new Vector2(200,350),new Vector3(100,250,100),0);
		theHost.DeployEnemy(EnemyType.K6,new Vector2(400,200),new Vector3(300,100,100),0);
		yield return null;

		theHost.DeployEnemy(EnemyType.Sm49mB,new Vector2(200,200),new Vector3(200,200,0),0);
		yield return null;

		theHost.DeployEnemy(EnemyType.Wiltpfhur,RandomOnUnitCircle()*10000.0f,new Vector3(0,0,10000),-30.0f);
		// S30Gsty appears only when itsLongLevel is 11 or more. Its distance factor is an integer
		// from 2700 to 4699, because the integer overload of Random.Range excludes its maximum.
		if (10 < SortieManager.itsLongLevel)
		{
			theHost.DeployEnemy(EnemyType.S30Gsty, RandomOnUnitCircle() *Random.Range(2700,4700), new Vector3(0,0,10000),0);
		}

		if (CalenderManager.TestDate(CalenderManagerDateType.HALLOWEEN))
			theHost.DeployEnemy(EnemyType.Cs42Homon,new Vector2(   0,350),new Vector3(  0,300, 100),0);

		if (CalenderManager.TestDate(CalenderManagerDateType.APRILFOOL))
			theHost.DeployEnemy(EnemyType.F15Eherpa,new Vector2(   0,-390),new Vector3(  0,  0, 250),1);

		// Random.value lies between 0 and 1, so between 2:00 and 2:30 this extra has about a 30
		// percent chance each time the field starts. No yield follows, so the enumerator ends
		// after this batch.
		if (CalenderManager.RefHour() == 2 &&
			CalenderManager.RefMinute() <= 30 &&
			Random.value < 0.3f)
			theHost.DeployEnemy(EnemyType.Cv96Amrgis,new Vector2(0,-360),new Vector3(0,0,280),1);
    }

    public override void Main()
    {
    }
}
