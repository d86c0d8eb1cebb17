using UnityEngine;

// The icons GameMonitorController shows for a held wreck, by the id of the enemy it came from.
[System.Serializable]
public class EnemyIconArrey : MonoBehaviour {
	// Icons indexed by enemy id.
	public Texture2D[] itsIcons = new Texture2D[100];

	public virtual Texture2D GetIcon(int theEnemyId) {
		// An id outside the table, or an empty slot, gives null: no icon is drawn.
		return (0 <= theEnemyId && theEnemyId < itsIcons.Length) ? itsIcons[theEnemyId] : null;
	}
}
