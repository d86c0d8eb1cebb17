// Enemy ids under the names EnemyField1, EnemyField2 and EnemyField8 use (the other fields pass the
// ids as numbers); some ids have two names. Each id
// is an Enemy*Controller's GetEnemyId, chosen by matching the placement with the numeric fields.
public static class EnemyType {
	// EnemyField1 and EnemyField2
	public const int K5 = 35;			// the hub at the field centre, as 35 in fields 3-7
	public const int K6 = 73;			// prowlers (range 100) on the checker grid and near the start
	public const int K7 = 88;			// close-in brawlers, one pair prowling within 10
	public const int K8 = 61;			// the other half of the checker grid
	public const int K10 = 43;			// prowlers of the Blast Zone
	public const int K13 = 55;			// 24 still posts (range 0) on a 300 grid: spinning mines
	public const int K14 = 14;			// rings round the hub, as 14 in fields 4 and 5
	public const int Sm49mB = 63;		// the single craft at (+-200, 200), as 63 in fields 3-7
	public const int S30Gsty = 66;		// the long-level boss
	public const int Wiltpfhur = 99;	// 10000 out, after 30 s
	public const int F15Eherpa = 3;		// April Fool
	public const int Cv96Amrgis = 87;	// 2:00 to 2:30
	public const int Cs42Homon = 48;	// Halloween: Pumpkinbelch
	public const int Suzuya = 26;		// New Year: an A26, the player's own type
	// EnemyField8
	public const int GORGON = 35;
	public const int PIERCE = 16;			// rings of 32 at 160 and 185, as 16 in field 6
	public const int LURKER = 84;			// four still posts on the axes round the hub, as 84 in field 6
	public const int PORTAL = 19;			// a still carrier that launches its bombers
	public const int POD = 31;				// Popseed
	public const int CRESCENTBARRAGE = 22;	// clusters of 8 within 15, as 22 in fields 6 and 9
	public const int ROCKET = 59;			// Stickyfire
	public const int SHARD = 94;			// the wreck collectors, as 94 in fields 6 and 7
	public const int CENTERBURST = 63;
	public const int GANYMEDE = 99;
	public const int SLASHER = 98;			// wait 5 far to the south-east, as 98 in fields 6, 7 and 9
	public const int BITE = 93;
	public const int SCARABS = 66;
	public const int GAMERA = 3;
	public const int UFO = 87;
}
