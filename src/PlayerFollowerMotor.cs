using UnityEngine;

/// <summary>
/// The rig that trails the home base player; doors and placards measure their distance to it. It
/// also keeps the shared step clock that every grid character, sprite and map loader reads.
/// </summary>
[System.Serializable]
public class PlayerFollowerMotor : MonoBehaviour
{
	public GameObject itsTarget;
	public float itsFollowRate = 10;
	/// <summary>
	/// Seconds a grid step takes.
	/// </summary>
	public float itsStepTime = 0.25f;
	private Transform itsTransform;
	private Transform itsTargetTransform;
	private float itsStepClock;

	public virtual void Awake()
	{
		itsTransform = transform;
		itsTargetTransform = itsTarget.transform;
		itsTransform.position = itsTargetTransform.position;
	}

	public virtual void Update()
	{
		itsTransform.position = Vector3.Lerp(itsTransform.position, itsTargetTransform.position, Mathf.Clamp01(itsFollowRate * Time.deltaTime));
		// The clock runs 0 to 1 once a step and is exactly 0 on the one frame where steps begin and
		// end; sprites change row at half steps, and map loaders wait for a frame where the count
		// does not rise.
		itsStepClock += Time.deltaTime / itsStepTime;
		if (1 <= itsStepClock) itsStepClock = 0;
		BillboardCharacterMotor.itsMovePhase = itsStepClock;
		BillboardPlaneController.itsPhase = (itsStepClock < 0.5f) ? 0 : 1;
		FieldMapLoader.itsPhase = Mathf.FloorToInt(itsStepClock * 10);
	}
}
