// The enemy and obstacle prefabs the battle field's EnemyFieldManager deploys by id.
using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>Fills the manager's tables: enemy prefabs by enemy id, obstacle prefabs by obstacle id.</summary>
		internal static void Enemies(EnemyFieldManager theManager, GameObject[] theArmaments, GameObject theWreck)
		{
		}
	}
}
