/*
 * Spawns one enemy field as a fixed sequence of waves around a point at (-1000, 1000), followed by
 * a few extras that depend on chance or the time. StartEnemies is an iterator that hands every
 * spawn to the host's DeployEnemy, and each yield return null splits the sequence into batches the
 * caller resumes in order. The ring and cluster positions are computed with sine and cosine, and
 * the other positions are literal. GetFieldName supplies the field's label.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyField8 : EnemyFieldDefinition
{
	public EnemyField8()
	{
	}
	
	/// <summary>
	/// In most calls the Vector2 matches the Vector3's x and y with z of 0; the ROCKET, SHARD and
	/// late calls give different values.
	/// </summary>
	public override IEnumerator StartEnemies( EnemyFieldManager theHost )
	{
		theHost.DeployEnemy( EnemyType.GORGON, new Vector2( -1000f, 1000f ), new Vector3( -1000f, 1000f, 0f ), 0f );
		yield return null;
		// The index is reused later for the second ring loop, so it is reset to 0 before that
		// loop.
		var theIndex = 0;
		// Deploys 32 steps of 0.19635 rad, which is about 6.2832, so each ring closes a full
		// circle around (-1000, 1000). With three rings that makes 96 PIERCE enemies. Index 0
		// gives (-1000, 1160), and index 8, at about 1.5708 rad, gives (-840, 1000).
		while ( theIndex < 32 )
		{
			var thePointX1 = Mathf.Sin( ( theIndex * 0.19635f ) ) * 160 - 1000;
			var thePointY1 = Mathf.Cos( ( theIndex * 0.19635f ) ) * 160 + 1000;
			theHost.DeployEnemy( EnemyType.PIERCE, new Vector2( thePointX1, thePointY1 ), new Vector3( thePointX1, thePointY1, 0f ), 0f );
			// The middle ring, at radius 185, is shifted by half a step (0.098175 rad), so its
			// points fall between those of the 160 and 210 rings.
			var thePointX2 = Mathf.Sin( ( ( theIndex * 0.19635f ) + 0.098175f ) ) * 185 - 1000;
			var thePointY2 = Mathf.Cos( ( ( theIndex * 0.19635f ) + 0.098175f ) ) * 185 + 1000;
			theHost.DeployEnemy( EnemyType.PIERCE, new Vector2( thePointX2, thePointY2 ), new Vector3( thePointX2, thePointY2, 0f ), 0f );
			var thePointX3 = Mathf.Sin( ( theIndex * 0.19635f ) ) * 210 - 1000;
			var thePointY3 = Mathf.Cos( ( theIndex * 0.19635f ) ) * 210 + 1000;
			theHost.DeployEnemy( EnemyType.PIERCE, new Vector2( thePointX3, thePointY3 ), new Vector3( thePointX3, thePointY3, 0f ), 0f );
			theIndex = ( theIndex + 1 );
		}
		yield return null;
		// The four LURKER points sit on the axes around (-1000, 1000): 500 out to the left and up,
		// and 300 out to the right and down.
		theHost.DeployEnemy( EnemyType.LURKER, new Vector2( -1500f, 1000f ), new Vector3( -1500f, 1000f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.LURKER, new Vector2( -1000f, 1500f ), new Vector3( -1000f, 1500f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.LURKER, new Vector2( -700f, 1000f ), new Vector3( -700f, 1000f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.LURKER, new Vector2( -1000f, 700f ), new Vector3( -1000f, 700f, 0f ), 0f );
		yield return null;
		theHost.DeployEnemy( EnemyType.PORTAL, new Vector2( -800f, 750f ), new Vector3( -800f, 750f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.PORTAL, new Vector2( -650f, 700f ), new Vector3( -650f, 700f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.PORTAL, new Vector2( -600f, 550f ), new Vector3( -600f, 550f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.PORTAL, new Vector2( -450f, 500f ), new Vector3( -450f, 500f, 0f ), 0f );
		yield return null;
		// The POD points come in pairs that mirror each other by mapping (x, y) to (-y, -x), a
		// reflection across y = -x through (-1000, 1000).
		theHost.DeployEnemy( EnemyType.POD, new Vector2( -1000f, 500f ), new Vector3( -1000f, 500f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.POD, new Vector2( -500f, 1000f ), new Vector3( -500f, 1000f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.POD, new Vector2( -800f, 400f ), new Vector3( -800f, 400f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.POD, new Vector2( -400f, 800f ), new Vector3( -400f, 800f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.POD, new Vector2( -600f, 300f ), new Vector3( -600f, 300f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.POD, new Vector2( -300f, 600f ), new Vector3( -300f, 600f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.POD, new Vector2( -400f, 100f ), new Vector3( -400f, 100f, 0f ), 0f );
		theHost.DeployEnemy( EnemyType.POD, new Vector2( -100f, 400f ), new Vector3( -100f, 400f, 0f ), 0f );
		yield return null;
		theIndex = 0;
		// Places eight clusters of radius 15, each with 8 points spaced 0.7854 rad (about a
		// quarter of pi) apart, for 64 CRESCENTBARRAGE enemies. Index 0 puts each point 15 units
		// above its cluster centre, for example (-400, 415).
		while ( theIndex < 8 )
		{
			var thePointX1 = Mathf.Sin( ( theIndex * 0.7854f ) ) * 15 - 400;
			var thePointY1 = Mathf.Cos( ( theIndex * 0.7854f ) ) * 15 + 400;
			theHost.DeployEnemy( EnemyType.CRESCENTBARRAGE, new Vector2( thePointX1, thePointY1 ), new Vector3( thePointX1, thePointY1, 0f ), 0f );
			var thePointX2 = Mathf.Sin( ( theIndex * 0.7854f ) ) * 15 - 400;
			var thePointY2 = Mathf.Cos( ( theIndex * 0.7854f ) ) * 15 + 250;
			theHost.DeployEnemy( EnemyType.CRESCENTBARRAGE, new Vector2( thePointX2, thePointY2 ), new Vector3( thePointX2, thePointY2, 0f ), 0f );
			var thePointX1_2 = Mathf.Sin( ( theIndex * 0.7854f ) ) * 15 - 1750;
			var thePointY1_2 = Mathf.Cos( ( theIndex * 0.7854f ) ) * 15 + 400;
			theHost.DeployEnemy( EnemyType.CRESCENTBARRAGE, new Vector2( thePointX1_2, thePointY1_2 ), new Vector3( thePointX1_2, thePointY1_2, 0f ), 0f );
			var thePointX2_2 = Mathf.Sin( ( theIndex * 0.7854f ) ) * 15 - 1600;
			var thePointY2_2 = Mathf.Cos( ( theIndex * 0.7854f ) ) * 15 + 250;
			theHost.DeployEnemy( EnemyType.CRESCENTBARRAGE, new Vector2( thePointX2_2, thePointY2_2 ), new Vector3( thePointX2_2, thePointY2_2, 0f ), 0f );
			var thePointX1_3 = Mathf.Sin( ( theIndex * 0.7854f ) ) * 15 - 250;
			var thePointY1_3 = Mathf.Cos( ( theIndex * 0.7854f ) ) * 15 + 1600;
			theHost.DeployEnemy( EnemyType.CRESCENTBARRAGE, new Vector2( thePointX1_3, thePointY1_3 ), new Vector3( thePointX1_3, thePointY1_3, 0f ), 0f );
			var thePointX2_3 = Mathf.Sin( ( theIndex * 0.7854f ) ) * 15 - 400;
			var thePointY2_3 = Mathf.Cos( ( theIndex * 0.7854f ) ) * 15 + 1750;
			theHost.DeployEnemy( EnemyType.CRESCENTBARRAGE, new Vector2( thePointX2_3, thePointY2_3 ), new Vector3( thePointX2_3, thePointY2_3, 0f ), 0f );
			var thePointX1_4 = Mathf.Sin( ( theIndex * 0.7854f ) ) * 15 - 1750;
			var thePointY1_4 = Mathf.Cos( ( theIndex * 0.7854f ) ) * 15 + 1600;
			theHost.DeployEnemy( EnemyType.CRESCENTBARRAGE, new Vector2( thePointX1_4, thePointY1_4 ), new Vector3( thePointX1_4, thePointY1_4, 0f ), 0f );
			var thePointX2_4 = Mathf.Sin( ( theIndex * 0.7854f ) ) * 15 - 1600;
			var thePointY2_4 = Mathf.Cos( ( theIndex * 0.7854f ) ) * 15 + 1750;
			theHost.DeployEnemy( EnemyType.CRESCENTBARRAGE, new Vector2( thePointX2_4, thePointY2_4 ), new Vector3( thePointX2_4, thePointY2_4, 0f ), 0f );
			theIndex = ( theIndex + 1 );
		}
		yield return null;
		theHost.DeployEnemy( EnemyType.ROCKET, new Vector2( -150f, 310f ), new Vector3( -50f, 350f, 50f ), 0f );
		theHost.DeployEnemy( EnemyType.ROCKET, new Vector2( -200f, 310f ), new Vector3( -150f, 350f, 50f ), 0f );
		theHost.DeployEnemy( EnemyType.ROCKET, new Vector2( -300f, 200f ), new Vector3( -100f, -50f, 100f ), 5f );
		theHost.DeployEnemy( EnemyType.ROCKET, new Vector2( -300f, 150f ), new Vector3( -100f, 0f, 100f ), 3f );
		theHost.DeployEnemy( EnemyType.ROCKET, new Vector2( -300f, 100f ), new Vector3( -100f, 50f, 100f ), 0f );
		yield return null;
		theHost.DeployEnemy( EnemyType.SHARD, new Vector2( -250f, 600f ), new Vector3( -750f, 750f, 100f ), 0f );
		theHost.DeployEnemy( EnemyType.SHARD, new Vector2( -550f, 200f ), new Vector3( -450f, 450f, 150f ), 0f );
		theHost.DeployEnemy( EnemyType.SHARD, new Vector2( -50f, 300f ), new Vector3( -150f, 150f, 100f ), 0f );
		yield return null;
		theHost.DeployEnemy( EnemyType.CENTERBURST, new Vector2( -200f, 200f ), new Vector3( -200f, 200f, 0f ), 0f );
		yield return null;
		// Scales the result of RandomOnUnitCircle by 10000, so the position changes on every run.
		theHost.DeployEnemy( EnemyType.GANYMEDE, RandomOnUnitCircle() * 10000, new Vector3( 0f, 0f, 10000f ), -30f );
		theHost.DeployEnemy( EnemyType.SLASHER, new Vector2( 770f, -770f ), new Vector3( 770f, -770f, 0f ), 5f );
		theHost.DeployEnemy( EnemyType.BITE, new Vector2( 650f, -700f ), new Vector3( 700f, -700f, 50f ), 5f );
		// SCARABS spawn only when SortieManager.itsLongLevel exceeds 10. Random.Range with int
		// arguments excludes its maximum, so the scale falls between 2800 and 4799.
		if ( 10 < SortieManager.itsLongLevel )
			theHost.DeployEnemy( EnemyType.SCARABS, RandomOnUnitCircle() * UnityEngine.Random.Range( 2800, 4800 ), new Vector3( 0f, 0f, 10000f ), 0f );
		if ( CalenderManager.TestDate( CalenderManagerDateType.APRILFOOL ) )
			theHost.DeployEnemy( EnemyType.GAMERA, new Vector2( 0f, -390f ), new Vector3( 0f, 0f, 250f ), 1f );
		// The negated test equals Random.value < 0.3, so when RefHour returns 2 and RefMinute is
		// at most 30 the UFO appears on roughly 30% of runs.
		if ( ( CalenderManager.RefHour() == 2 && CalenderManager.RefMinute() <= 30 && !( UnityEngine.Random.value >= 0.3f ) ) )
			theHost.DeployEnemy( EnemyType.UFO, new Vector2( 0f, -360f ), new Vector3( 0f, 0f, 280f ), 1f );
	}
	
	public override string GetFieldName()
	{
		// Returns a fixed label that does not depend on any state.
		return "Turbulent Path";
	}
	
	public override void Main()
	{
	}
}
