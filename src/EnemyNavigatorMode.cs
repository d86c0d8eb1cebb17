// Movement modes of EnemyNavigator.MoveDirection, which takes the mode as a number, so the values
// are fixed: SHOOTINGn is n. The E94 passes 5 when it chases, a number no mode names, so it runs as
// NORMAL.
public enum EnemyNavigatorMode {
	NORMAL = 0,		// chase straight at the target
	SHOOTING1 = 1,	// keep the target in front, close in to a quarter of the gun's range
	SHOOTING2 = 2,	// the same at 0.4 of the range
	SHOOTING3 = 3,	// the same at 0.55 of the range
	ESCAPE = 4,		// run away from the target; only ever passed by name
	FREE = 7,		// ignore the target and fly on
	FLYBY = 8,		// run at the target once facing it; the callers' ESCAPE and FREE legs make the passes
	DISTANCE = 12	// hold a distance, circling the target
}
