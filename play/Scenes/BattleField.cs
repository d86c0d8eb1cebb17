// The BattleField scene.
using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		static void BattleField()
		{
			Camera();
			Fader();
		}
	}
}
