/*
 * Builds a swarm of enemies around the point (900, 900). StartEnemies is an iterator that calls
 * the host's DeployEnemy one group at a time and returns null after each group, so the caller
 * decides when the next group is placed. Rings come from the sine and cosine of an index times a
 * fixed angle step. A few fixed placements follow, then a last group that depends on level, date,
 * clock and chance.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyField3 : EnemyFieldDefinition {
	
	
	
	public override IEnumerator StartEnemies (EnemyFieldManager theHost) 
	{
		// The same index and point variables serve every loop, so each loop sets theIndex back to
		// 0 first.
		var theIndex=0;
		var thePointX = 0.0f;
		var thePointY = 0.0f;
		
		theHost.DeployEnemy (35, new Vector2(900, 900), new Vector3(900, 900, 0), 0);	yield return null;
		
		theIndex = 0;
		// 0.3927 is about pi/8 radians, so 16 steps go once round the circle, with one point at
		// radius 150 and one at radius 210 on each angle. Sine gives X and cosine gives Y, so
		// index 0 lands at (900, 1050) and index 4 at (1050, 900).
		while(theIndex < 16){
			thePointX = Mathf.Sin(theIndex * 0.3927f) * 150 + 900;
			thePointY = Mathf.Cos(theIndex * 0.3927f) * 150 + 900;
			theHost.DeployEnemy (29, new Vector2(thePointX, thePointY), new Vector3(thePointX, thePointY, 0), 0);
			thePointX = Mathf.Sin(theIndex * 0.3927f) * 210 + 900;
			thePointY = Mathf.Cos(theIndex * 0.3927f) * 210 + 900;
			theHost.DeployEnemy (29, new Vector2(thePointX, thePointY), new Vector3(thePointX, thePointY, 0), 0);
			theIndex ++;
		} yield return null;
		
		theIndex = 0;
		// 0.7854 is about pi/4, so this loop places 8 points at radius 400.
		while(theIndex < 8){
			thePointX = Mathf.Sin(theIndex * 0.7854f) * 400 + 900;
			thePointY = Mathf.Cos(theIndex * 0.7854f) * 400 + 900;
			theHost.DeployEnemy (95, new Vector2(thePointX, thePointY), new Vector3(thePointX, thePointY, 50), 0);
			theIndex ++;
		} yield return null;
		
		theIndex = 0;
		// theIndex steps by 2, so this loop runs 8 times, for 0 to 14. The 53 entries use theIndex
		// + 1 and so sit on the odd pi/8 angles at radius 650, between the even angles used at
		// radius 700 and 770.
		while(theIndex < 16){
			thePointX = Mathf.Sin((theIndex + 1) * 0.3927f) * 650 + 900;
			thePointY = Mathf.Cos((theIndex + 1) * 0.3927f) * 650 + 900;
			theHost.DeployEnemy (53, new Vector2(thePointX, thePointY), new Vector3(thePointX, thePointY, 50), 0);
			thePointX = Mathf.Sin(theIndex * 0.3927f) * 700 + 900;
			thePointY = Mathf.Cos(theIndex * 0.3927f) * 700 + 900;
			theHost.DeployEnemy (60, new Vector2(thePointX, thePointY), new Vector3(thePointX, thePointY, 0), 0);
			thePointX = Mathf.Sin(theIndex * 0.3927f) * 770 + 900;
			thePointY = Mathf.Cos(theIndex * 0.3927f) * 770 + 900;
			theHost.DeployEnemy (46, new Vector2(thePointX, thePointY), new Vector3(thePointX, thePointY, 50), 0);
			theIndex += 2;
		} yield return null;
		
		theHost.DeployEnemy (53, new Vector2(200, 350), new Vector3(50, 220, 100), 0f);
		theHost.DeployEnemy (53, new Vector2(350, 200), new Vector3(280, 50, 100), 0f);	yield return null;
		
		theHost.DeployEnemy (46, new Vector2(290, 270), new Vector3(200, 10, 100), 7);
		theHost.DeployEnemy (46, new Vector2(270, 290), new Vector3(10, 200, 100), 3);
		theHost.DeployEnemy (33, new Vector2(300, 210), new Vector3(250, 0, 100), 0);	yield return null;
		
		theHost.DeployEnemy (63, new Vector2(200, 200), new Vector3(200, 200, 0), 0);	yield return null;
		
		theHost.DeployEnemy (99, RandomOnUnitCircle() * 10000, new Vector3(0, 0, 10000), -30);
		// The test is strict, so level 10 adds nothing. With int arguments Random.Range leaves out
		// its upper bound, so the radius runs from 2500 to 4499.
		if(10 < SortieManager.itsLongLevel){
			theHost.DeployEnemy (66, RandomOnUnitCircle() * Random.Range(2500, 4500), new Vector3(0, 0, 10000), 0);
		}
		if(CalenderManager.TestDate(CalenderManagerDateType.SEVENSTARS)){
			theHost.DeployEnemy (7, new Vector2(-350,150), new Vector3(-200, 200, 50), 0);
		}
		if(CalenderManager.TestDate(CalenderManagerDateType.APRILFOOL)){
			theHost.DeployEnemy (3, new Vector2(0,-390), new Vector3(0, 0, 250), 1);
		}
		// The hour must be 2 and the minute 0 to 30, and Random.value below 0.3 then passes about
		// 30% of the time.
		if(CalenderManager.RefHour() == 2 && CalenderManager.RefMinute() <= 30 && Random.value < 0.3f ){
			theHost.DeployEnemy (87, new Vector2(0,-360), new Vector3(0, 0, 280), 1);
		}
		
	}
	
	
	
	public override string GetFieldName ()
	{
		return "Frenzy Swarm";
	}
	
	public override void Main ()
	{
		
	}
}
