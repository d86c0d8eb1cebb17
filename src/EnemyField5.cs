/*
 * Builds the field as a coroutine that calls the host to place enemies and obstacles in stages,
 * pausing one frame between stages with yield return null. The layout centres on (800,800): a
 * central enemy, four rings of enemies, a randomly thinned obstacle grid with a hole in the
 * middle, eight enemies around that hole, and a sparse obstacle spiral. After that come spawns
 * near the field edges and extras that depend on level count, calendar date, clock time and
 * chance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class EnemyField5 : EnemyFieldDefinition
{
	public EnemyField5(){
	}
	
	override public System.Collections.IEnumerator StartEnemies(EnemyFieldManager theHost){
		int theIndexX,theIndexY;float thePointX,thePointY;
		theHost.DeployEnemy(35,new Vector2(800,800),new Vector3(800,800,0),0);
		yield return null;
		// Ring of 8 at radius 40, step 0.7854 per index, so 2π/8. The body sets X first, then the
		// increment clause sets Y and deploys, so both use the same angle; for example, index 2
		// gives (840,800).
		for(theIndexX = 0;theIndexX < 8;thePointY = Mathf.Cos(theIndexX*0.7854f)*40+800,theHost.DeployEnemy(14,new Vector2(thePointX,thePointY),new Vector3(thePointX,thePointY,0),0),theIndexX++)
			thePointX = Mathf.Sin(theIndexX*0.7854f)*40+800;
		yield return null;
		// Each later ring adds 8 enemies and 40 radius while the angle step shrinks to match,
		// keeping neighbours about 31.4 apart along the arc.
		for(theIndexX = 0;theIndexX < 16;thePointY = Mathf.Cos(theIndexX*0.3927f)*80+800,theHost.DeployEnemy(14,new Vector2(thePointX,thePointY),new Vector3(thePointX,thePointY,0),0),theIndexX++)
			thePointX = Mathf.Sin(theIndexX*0.3927f)*80+800;
		yield return null;
		for(theIndexX = 0;theIndexX < 24;thePointY = Mathf.Cos(theIndexX*0.2618f)*120+800,theHost.DeployEnemy(14,new Vector2(thePointX,thePointY),new Vector3(thePointX,thePointY,0),0),theIndexX++)
			thePointX = Mathf.Sin(theIndexX*0.2618f)*120+800;
		yield return null;
		// The outermost ring, 32 at radius 160, uses enemy id 16 instead of 14.
		for(theIndexX = 0;theIndexX < 32;thePointY = Mathf.Cos(theIndexX*0.19635f)*160+800,theHost.DeployEnemy(16,new Vector2(thePointX,thePointY),new Vector3(thePointX,thePointY,0),0),theIndexX++)
			thePointX = Mathf.Sin(theIndexX*0.19635f)*160+800;
		yield return null;
		// 40×40 grid at spacing 25, from 212.5 to 1187.5 on both axes.
		for(theIndexY = 0;theIndexY < 40;theIndexY++){
			thePointY = theIndexY*25+212.5f;
			for(theIndexX = 0;theIndexX < 40;theIndexX++){
				thePointX = theIndexX*25+212.5f;
				// Leaves a clear disc of radius 200 around the rings.
				if(200 >= (new Vector2(thePointX-800,thePointY-800)).magnitude)
					continue;
				// Placement chance is 1 − distance/450 from (700,700), so it is about 50% at
				// distance 225 and zero beyond 450.
				if((new Vector2(thePointX-700,thePointY-700)).magnitude/450 < Random.value)
				theHost.DeployObstacle(1,new Vector2(thePointX+Random.Range(-10,10),thePointY+Random.Range(-10,10)),0);
			}
			// One frame per grid row.
			yield return null;
		}
		yield return null;
		// Eight enemies set about 320 out from the centre, on the axes and diagonals.
		theHost.DeployEnemy(60,new Vector2(475,800),new Vector3(475,800,0),0);
		theHost.DeployEnemy(60,new Vector2(575,575),new Vector3(575,575,0),0);
		theHost.DeployEnemy(60,new Vector2(575,1025),new Vector3(575,1025,0),0);
		theHost.DeployEnemy(60,new Vector2(800,475),new Vector3(800,475,0),0);
		theHost.DeployEnemy(60,new Vector2(800,1125),new Vector3(800,1125,0),0);
		theHost.DeployEnemy(60,new Vector2(1025,575),new Vector3(1025,575,0),0);
		theHost.DeployEnemy(60,new Vector2(1025,1025),new Vector3(1025,1025,0),0);
		theHost.DeployEnemy(60,new Vector2(1125,800),new Vector3(1125,800,0),0);
		yield return null;
		// Each of the 40 steps has a 10% chance to place an obstacle; the radius grows 580+2i
		// about (700,700).
		for(theIndexX = 0;theIndexX < 40;theIndexX++){
			if(Random.value >= 0.1f)
				continue;
			thePointX = Mathf.Sin(theIndexX*1.01f)*(580+theIndexX*2)+700;
			thePointY = Mathf.Cos(theIndexX*1.01f)*(580+theIndexX*2)+700;
			theHost.DeployObstacle(1,new Vector2(thePointX+Random.Range(-5,5),thePointY+Random.Range(-5,5)),0);
		}
		yield return null;

		// Edge spawns all share the target argument (800,800,1000) and mode −1.
		theHost.DeployEnemy(32,new Vector2(5,475),new Vector3(800,800,1000),-1);
		theHost.DeployEnemy(32,new Vector2(5,1125),new Vector3(800,800,1000),-1);
		theHost.DeployEnemy(32,new Vector2(475,5),new Vector3(800,800,1000),-1);
		theHost.DeployEnemy(32,new Vector2(475,1595),new Vector3(800,800,1000),-1);
		theHost.DeployEnemy(32,new Vector2(1125,5),new Vector3(800,800,1000),-1);
		theHost.DeployEnemy(32,new Vector2(1125,1595),new Vector3(800,800,1000),-1);
		theHost.DeployEnemy(32,new Vector2(1595,475),new Vector3(800,800,1000),-1);
		theHost.DeployEnemy(32,new Vector2(1595,1125),new Vector3(800,800,1000),-1);

		theHost.DeployEnemy(32,new Vector2(10,380),new Vector3(800,800,1000),-1);
		theHost.DeployEnemy(32,new Vector2(350,0),new Vector3(800,800,1000),-1);
	
		yield return null;
			theHost.DeployEnemy(63,new Vector2(200,200),new Vector3(200,200,0),0);
		yield return null;
		theHost.DeployEnemy(99,RandomOnUnitCircle()*10000,new Vector3(0,0,10000),-30);
		// Only when itsLongLevel exceeds 10.
		if(SortieManager.itsLongLevel > 10)
			theHost.DeployEnemy(66,RandomOnUnitCircle()*Random.Range(2600,4600),new Vector3(0,0,10000),0);
		if(CalenderManager.TestDate(CalenderManagerDateType.APRILFOOL))
			theHost.DeployEnemy(3,new Vector2(0,-390),new Vector3(0,0,250),1);
		// Needs hour 2, minute 30 or less, and then a 30% roll.
		if(CalenderManager.RefHour() == 2)
		if(CalenderManager.RefMinute() <= 30)
		if(Random.value < 0.3f)
			theHost.DeployEnemy(87,new Vector2(0,-360),new Vector3(0,0,280),1);
	}
	
	override public string GetFieldName(){
		return "Asterold Belt";
	}
	
	override public void Main(){
		
	}
}
