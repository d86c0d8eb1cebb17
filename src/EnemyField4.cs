/*
 * Builds an enemy formation around the point (-800, 800). StartEnemies is an iterator that hands
 * groups to the host's DeployEnemy and returns null after each group, so the caller sets the pace
 * between groups. The first groups are concentric rings made from sine and cosine of an index
 * times a fixed angle step. Several groups with hand-set coordinates follow, then a last group
 * that depends on level, date, clock and chance. GetFieldName supplies the formation's display
 * name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyField4 : EnemyFieldDefinition {
	
	
	
	public override IEnumerator StartEnemies (EnemyFieldManager theHost) 
	{
		var theIndex=0;
		var thePointX = 0.0f;
		var thePointY = 0.0f;
		
		theHost.DeployEnemy (35, new Vector2(-800, 800), new Vector3(-800, 800, 0), 0);	yield return null;
		
		// 0.3927 is about pi/8 radians, so 16 steps make a full circle, with two points on each
		// angle at radius 100 and radius 150. Sine gives X and cosine gives Y, so index 0 gives
		// (-800, 900) and (-800, 950).
		theIndex = 0;
		while(theIndex < 16){
			thePointX = Mathf.Sin(theIndex * 0.3927f) * 100 - 800;
			thePointY = Mathf.Cos(theIndex * 0.3927f) * 100 + 800;
			theHost.DeployEnemy (14, new Vector2(thePointX, thePointY), new Vector3(thePointX, thePointY, 0), 0);
			thePointX = Mathf.Sin(theIndex * 0.3927f) * 150 - 800;
			thePointY = Mathf.Cos(theIndex * 0.3927f) * 150 + 800;
			theHost.DeployEnemy (14, new Vector2(thePointX, thePointY), new Vector3(thePointX, thePointY, 0), 0);
			theIndex ++;
		} yield return null;
		
		// theIndex must be reset here, because the loop before left it at 16.
		theIndex = 0;
		// 0.19635 is about pi/16, so 32 steps close a ring of radius 250. For example, index 8
		// gives an angle of pi/2 and the point (-550, 800).
		while(theIndex < 32){
			thePointX = Mathf.Sin(theIndex * 0.19635f) * 250 - 800;
			thePointY = Mathf.Cos(theIndex * 0.19635f) * 250 + 800;
			theHost.DeployEnemy (14, new Vector2(thePointX, thePointY), new Vector3(thePointX, thePointY, 0), 0);
			theIndex ++;
		} yield return null;
		
		theHost.DeployEnemy (1, new Vector2(-450,0), new Vector3(-400, 200, 50), 0);
		theHost.DeployEnemy (1, new Vector2(-450,100), new Vector3(-400, 250, 50), 0);
		theHost.DeployEnemy (1, new Vector2(-450,200), new Vector3(-400, 300, 50), 0);
		theHost.DeployEnemy (1, new Vector2(0,450), new Vector3(-200, 400, 50), 0);
		theHost.DeployEnemy (1, new Vector2(100,450), new Vector3(-250, 400, 50), 0);
		theHost.DeployEnemy (1, new Vector2(200,450), new Vector3(-300, 400, 50), 0);	yield return null;
		
		theHost.DeployEnemy (40, new Vector2(-700,1400), new Vector3(-800, 1400, 100), 0);
		theHost.DeployEnemy (40, new Vector2(-1400,700), new Vector3(-1400, 800, 100), 0);
		theHost.DeployEnemy (40, new Vector2(-900,400), new Vector3(-800, 300, 100), 0);
		theHost.DeployEnemy (40, new Vector2(-700,400), new Vector3(-600, 300, 100), 0);
		theHost.DeployEnemy (40, new Vector2(-400,900), new Vector3(-300, 800, 100), 0);
		theHost.DeployEnemy (40, new Vector2(-400,700), new Vector3(-300, 600, 100), 0);
		theHost.DeployEnemy (40, new Vector2(-290,310), new Vector3(-50, 350, 50), 0);
		theHost.DeployEnemy (40, new Vector2(-310,290), new Vector3(-350, 50, 50), 0);	yield return null;
		
		theHost.DeployEnemy (58, new Vector2(-800,300), new Vector3(-800, 300, 50), 0);
		theHost.DeployEnemy (58, new Vector2(-300,800), new Vector3(-300, 800, 50), 0);
		theHost.DeployEnemy (58, new Vector2(-500,100), new Vector3(-500, 100, 50), 0);
		theHost.DeployEnemy (58, new Vector2(-100,500), new Vector3(-100, 500, 50), 0);
		theHost.DeployEnemy (58, new Vector2(-200,300), new Vector3(-100, 300, 50), 5);
		theHost.DeployEnemy (58, new Vector2(-300,200), new Vector3(-300, 100, 50), 5);
		theHost.DeployEnemy (58, new Vector2(-200,250), new Vector3(0, 250, 50), 3.5f);
		theHost.DeployEnemy (58, new Vector2(-250,200), new Vector3(-250, 0, 50), 0);	yield return null;
		
		theHost.DeployEnemy (63, new Vector2(-200,200), new Vector3(-200, 200, 0), 0);	yield return null;
		
		// This call has no condition, so it runs on every pass. It places one enemy at a random
		// point 10000 units from the origin.
		theHost.DeployEnemy (99, RandomOnUnitCircle() * 10000, new Vector3(0, 0, 10000), -30);
		// The level must be above 10, not equal to it. The int form of Random.Range gives a radius
		// from 2200 to 4199.
		if(10 < SortieManager.itsLongLevel){
			theHost.DeployEnemy (66, RandomOnUnitCircle() * Random.Range(2200, 4200), new Vector3(0, 0, 10000), 0);
		}
		if(CalenderManager.TestDate(CalenderManagerDateType.APRILFOOL)){
			theHost.DeployEnemy (3, new Vector2(0,-390), new Vector3(0, 0, 250), 1);
		}
		// The spawn needs the hour to be 2 and the minute 30 or less. Random.value must also fall
		// below 0.3, which happens about 30% of the time.
		if(CalenderManager.RefHour() == 2 && CalenderManager.RefMinute() <= 30 && Random.value < 0.3f ){
			theHost.DeployEnemy (87, new Vector2(0,-360), new Vector3(0, 0, 280), 1);
		}
		
	}
	
	
	
	public override string GetFieldName ()
	{
		return "Rushers Front";
	}
	
	public override void Main ()
	{
		
	}
}
