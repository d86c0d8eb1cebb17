/// <summary>
/// The granule counts DamageDetector.HitForce takes: BLAST pushes every frame, scaled by deltaTime,
/// as blast damage (kind 2) is.
/// </summary>
public static class DamageType
{
	public const int BLAST = 2;
}
