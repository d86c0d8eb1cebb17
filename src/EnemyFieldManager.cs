using UnityEngine;
using System.Collections;

// Runs the enemy field of the area chosen in the home base: the field's StartEnemies places the
// spawners through DeployEnemy and DeployObstacle.
[System.Serializable]
public class EnemyFieldManager : MonoBehaviour {
	// EnemyField0 to EnemyField9, indexed by SortieManager.itsRecentBattleArea.
	public EnemyFieldDefinition[] itsFields = new EnemyFieldDefinition[10];
	// Enemy prefabs indexed by enemy id; an empty slot is skipped.
	public GameObject[] itsEnemies = new GameObject[100];
	// Obstacle prefabs indexed by obstacle id (the fields use 0, 1, 3 and 4); an empty slot is skipped.
	public GameObject[] itsObstacles = new GameObject[5];

	private EnemyFieldDefinition itsField;
	private GameObject itsPlayer;

	public virtual void Awake() {
		// The field is chosen here because BattleFieldManager.Start asks RefFieldName, and every
		// Awake runs before any Start.
		int myArea = SortieManager.itsRecentBattleArea;
		itsField = (0 <= myArea && myArea < itsFields.Length) ? itsFields[myArea] : null;
		itsPlayer = null;
	}

	public virtual void Start() {
		// The spawners measure their distance to the player and wait for it to come near.
		itsPlayer = GameObject.FindWithTag("Player");
		if(itsField) StartCoroutine(itsField.StartEnemies(this));
	}

	public virtual string RefFieldName() {
		return itsField ? itsField.GetFieldName() : "unknown";
	}

	// thePosition is the spawn point on the field (z = 0); theProwlArea is the centre (x, y) and
	// radius (z) the enemy roams; a negative theWaitTime spawns it after abs(theWaitTime) seconds
	// wherever the player is.
	public virtual void DeployEnemy(int theEnemyId, Vector2 thePosition, Vector3 theProwlArea, float theWaitTime) {
		GameObject myEnemy = (0 <= theEnemyId && theEnemyId < itsEnemies.Length) ? itsEnemies[theEnemyId] : null;
		// A missing prefab is skipped, so the enemy set can be filled in later; without a player
		// the battle is over.
		if(!myEnemy || !itsPlayer) return;
		GameObject myStarter = new GameObject("EnemyStarter");
		myStarter.transform.position = new Vector3(thePosition.x, thePosition.y, 0);
		myStarter.AddComponent<EnemyStarterController>().Setup(myEnemy, itsPlayer, theProwlArea, theWaitTime);
	}

	public virtual void DeployObstacle(int theObstacleId, Vector2 thePosition, float theWaitTime) {
		GameObject myObstacle = (0 <= theObstacleId && theObstacleId < itsObstacles.Length) ? itsObstacles[theObstacleId] : null;
		if(!myObstacle || !itsPlayer) return;
		GameObject myStarter = new GameObject("ObstacleStarter");
		myStarter.transform.position = new Vector3(thePosition.x, thePosition.y, 0);
		myStarter.AddComponent<ObstacleStarterController>().Setup(myObstacle, itsPlayer, theWaitTime);
	}
}
