/*
 * Each frame, picks the texture region shown by the attached UnitPlaneUtil. The column comes from
 * the facing direction and the row from itsPhase, which is shared by every instance.
 */
using UnityEngine;

[System.Serializable]
public class BillboardPlaneController : MonoBehaviour
{
	public static int itsPhase;
	private UnitPlaneUtil itsUnitPlaneUtil;
	private int itsDirection;
	private float itsBaseX;
	private float itsBaseY;
	private float itsBaseWidth;
	private float itsBaseHeight;
	
	public virtual void Awake()
	{
		itsDirection = 0;
		itsBaseX = 0.03125f;
		itsBaseY = 0.0625f;
		itsBaseWidth = 0.1875f;
		itsBaseHeight = 0.375f;
	}
	
	public virtual void Start()
	{
		itsUnitPlaneUtil = (UnitPlaneUtil)GetComponent(typeof(UnitPlaneUtil));
	}
	
	public virtual void Update()
	{
		// The column is Repeat(6 - direction, 4) quarters wide. Direction 0 gives column 2, so x =
		// 0.03125 + 0.5. Direction 2 gives column 0. Each phase step moves the region up by half
		// the texture.
		itsUnitPlaneUtil.SetUV(new Rect(itsBaseX + (Mathf.Repeat(6 - itsDirection, 4) * 0.25f), itsBaseY + itsPhase * 0.5f, itsBaseWidth, itsBaseHeight), 0);
	}
	
	public virtual void SetDirection(int theDirection)
	{
		itsDirection = theDirection;
	}
	
	public virtual void Main()
	{
	}
}
