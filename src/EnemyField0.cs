/*
 * Sets up the "Exercise Field" through the host manager. It places an enemy ring, a grid of
 * obstacles and one distant obstacle at once. When SortieManager.itsLongLevel is above 10, a
 * scripted second stage follows. That stage waits for the first wave to clear, reacts to the
 * player's position, and then fills rings around (0,-1000) with several enemy kinds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyField0 : EnemyFieldDefinition {
	public override IEnumerator StartEnemies(EnemyFieldManager theHost) {
		for(var i = 0; i < 18; i++) {
			// 18 enemies on a 320-unit circle, 20° apart.
			var myX = 320*Mathf.Sin((20 * i) * Mathf.Deg2Rad);
			var myY = 320*Mathf.Cos((20 * i) * Mathf.Deg2Rad);
			// The spawn point is jittered per axis; the int overload of Random.Range gives -5 to
			// 4.
			theHost.DeployEnemy(0,new Vector2(myX + Random.Range(-5,5),myY + Random.Range(-5,5)),new Vector3(myX,myY,10),0);
		}
		for(var j = 0; j < 4; j++) {
			// Builds a 4x4 grid with rows and columns at -150, -50, 50 and 150.
			var myY = j * 100 - 150;
			for(var i = 0; i < 4; i++) {
				var myX = i * 100 - 150;
				theHost.DeployObstacle(0,new Vector2(myX,myY),0);
			}
		}
		theHost.DeployObstacle(3,new Vector2(0,1000),-15);
		if(10 < SortieManager.itsLongLevel) {
			// Gives the first wave at least 30 seconds before any clear check.
			yield return new WaitForSeconds(30);
			while(GameObject.FindWithTag("EnemyBody")) {
				yield return new WaitForSeconds(1);
			}
			var myObstacles = GameObject.FindGameObjectsWithTag("ObstacleBody");
			// Waits until at most one obstacle remains, then destroys the first one the search
			// returns.
			while(myObstacles != null && 2 <= myObstacles.Length) {
				yield return new WaitForSeconds(1);
				myObstacles = GameObject.FindGameObjectsWithTag("ObstacleBody");
			}
			if(myObstacles != null && 0 < myObstacles.Length) {
				Destroy(myObstacles[0]);
			}
			var myPlayerTransform = GameObject.FindWithTag("Player").transform;
			// Waits until the player is at least 45 units from the origin, where the next obstacle
			// is placed.
			while(myPlayerTransform.position.magnitude < 45) {
				yield return new WaitForSeconds(0.5f);
			}
			theHost.DeployObstacle(4,new Vector2(0,0),-1);
			yield return new WaitForSeconds(2);
			while(GameObject.FindWithTag("ObstacleBody")) {
				yield return new WaitForSeconds(0.5f);
			}
			yield return new WaitForSeconds(0.5f);
			theHost.DeployEnemy(74,new Vector2(0,-1000),new Vector3(0,-1000,250),10);

			// Builds concentric rings around (0,-1000): 36 enemies at radius 380 and 36 at 500,
			// spaced 10°, then 12 at 700 offset by 15°.
			for(var i = 0; i < 36; i++) {
				var myX = Mathf.Sin((10 * i) * Mathf.Deg2Rad) * 380;
				var myY = -1000 + Mathf.Cos((10 * i) * Mathf.Deg2Rad) * 380;
				theHost.DeployEnemy(54,new Vector2(myX,myY),new Vector3(myX,myY,0),0);
			}

			for(var i = 0; i < 36; i++) {
				var myX = Mathf.Sin((10 * i) * Mathf.Deg2Rad) * 500;
				var myY = -1000 + Mathf.Cos((10 * i) * Mathf.Deg2Rad) * 500;
				theHost.DeployEnemy(15,new Vector2(myX,myY),new Vector3(myX,myY,0),0);
			}

			for(var i = 0; i < 12; i++) {
				var myX = Mathf.Sin((30 * i + 15) * Mathf.Deg2Rad) * 700;
				var myY = -1000 + Mathf.Cos((30 * i + 15) * Mathf.Deg2Rad) * 700;
				theHost.DeployEnemy(70,new Vector2(myX,myY),new Vector3(myX,myY,0),0);
			}

			// Yielding one frame splits the large batches across frames before the 120-enemy ring
			// at radius 2100, spaced 3°.
			yield return null;

			for(var i = 0; i < 120; i++) {
				var myX = Mathf.Sin((3 * i) * Mathf.Deg2Rad) * 2100;
				var myY = - 1000 + Mathf.Cos((3 * i) * Mathf.Deg2Rad) * 2100;
				theHost.DeployEnemy(86,new Vector2(myX,myY),new Vector3(myX,myY,0),10);
			}
			theHost.DeployEnemy(38,new Vector2(-1280,-2280),new Vector3(-1280,-2280,0),0);
			theHost.DeployEnemy(38,new Vector2(1280,-2280),new Vector3(1280,-2280,0),0);
			theHost.DeployEnemy(38,new Vector2(-1280,280),new Vector3(-1280,280,0),0);
			theHost.DeployEnemy(38,new Vector2(1280,280),new Vector3(1280,280,0),0);

			yield return null;

			theHost.DeployEnemy(81,new Vector2(-50,-400),new Vector3(-50,0,250),0);
			theHost.DeployEnemy(81,new Vector2(50,-400),new Vector3(50,0,250),-1);
			theHost.DeployEnemy(21,new Vector2(0,-400),new Vector3(0,-400,0),0);
		}
	}

	public override string GetFieldName() {
		return	"Exercise Field";
	}

	public override void Main() {
	}
}
