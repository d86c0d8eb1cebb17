/*
 * Animates a four-plane sliding door. The right pair FieldDoorR1/R2 and the left pair
 * FieldDoorL1/L2 each receive identical UV rectangles, so both planes of a side move together.
 * Update loops through four phases: closed, opening, open and closing. The door opens when the
 * PlayerFollower comes nearer than 0.7 units and closes when it moves away, with the audio played
 * at the start of each slide. Start must run first, because it derives the halved base rectangles
 * from R1 and L1 only, and these rectangles are also applied to R2 and L2.
 */
using UnityEngine;

[System.Serializable]
public class FieldSideDoorAction : MonoBehaviour
{
	private Transform itsTransform;
	private AudioSource itsAudio;
	private GameObject itsTarget;
	private Transform itsTargetTransform;
	private UnitPlaneUtil itsUnitPlaneR1;
	private UnitPlaneUtil itsUnitPlaneR2;
	private UnitPlaneUtil itsUnitPlaneL1;
	private UnitPlaneUtil itsUnitPlaneL2;
	private Rect itsBaseUvRectR;
	private Rect itsBaseUvRectL;
	private Rect itsCurrentUvRectR;
	private Rect itsCurrentUvRectL;
	private float itsDoorWidthR;
	private float itsDoorWidthL;
	private int itsDoorPhase;
	private float itsDoorMove;
	
	public virtual void Awake()
	{
		itsTransform = transform;
		itsAudio = audio;
		itsDoorPhase = 0;
		itsDoorMove = 0;
	}
	
	public virtual void Start()
	{
		itsTarget = GameObject.Find("PlayerFollower");
		itsTargetTransform = itsTarget.transform;
		itsUnitPlaneR1 = (UnitPlaneUtil)itsTransform.Find("FieldDoorR1").GetComponent(typeof(UnitPlaneUtil));
		itsUnitPlaneR2 = (UnitPlaneUtil)itsTransform.Find("FieldDoorR2").GetComponent(typeof(UnitPlaneUtil));
		// R2's own rect is never read, so it always mirrors R1. A width of 0.5 gives a door width
		// of 0.25 and a base x shifted by 0.25.
		itsBaseUvRectR = itsUnitPlaneR1.itsUvRect;
		itsDoorWidthR = itsBaseUvRectR.width * 0.5f;
		itsBaseUvRectR.width = itsBaseUvRectR.width - itsDoorWidthR;
		itsBaseUvRectR.x = itsBaseUvRectR.x + itsDoorWidthR;
		itsCurrentUvRectR = itsBaseUvRectR;
		itsUnitPlaneL1 = (UnitPlaneUtil)itsTransform.Find("FieldDoorL1").GetComponent(typeof(UnitPlaneUtil));
		itsUnitPlaneL2 = (UnitPlaneUtil)itsTransform.Find("FieldDoorL2").GetComponent(typeof(UnitPlaneUtil));
		// The left side keeps the left half of L1's rect, and its x is unchanged.
		itsBaseUvRectL = itsUnitPlaneL1.itsUvRect;
		itsDoorWidthL = itsBaseUvRectL.width * 0.5f;
		itsBaseUvRectL.width = itsBaseUvRectL.width - itsDoorWidthL;
		itsCurrentUvRectL = itsBaseUvRectL;
		itsUnitPlaneR1.SetUV(itsBaseUvRectR, 0);
		itsUnitPlaneR2.SetUV(itsBaseUvRectR, 0);
		itsUnitPlaneL1.SetUV(itsBaseUvRectL, 0);
		itsUnitPlaneL2.SetUV(itsBaseUvRectL, 0);
	}
	
	public virtual void Update()
	{
		float doorMove;
		switch (itsDoorPhase)
		{
			case 0:
			// Closed: opening starts once the follower is nearer than 0.7 units.
			if (!((itsTargetTransform.position - itsTransform.position).magnitude >= 0.7f))
			{
				itsAudio.Play();
				itsDoorPhase = 1;
			}
			break;
			
			case 1:
			// The move value rises 10 per second and is clamped at 1, so a slide lasts about a
			// tenth of a second.
			doorMove = itsDoorMove + 10 * Time.deltaTime;
			if (1 < doorMove)
			{
				itsDoorMove = 1;
				itsDoorPhase = 2;
			}
			else
			{
				itsDoorMove = doorMove;
			}
			// At a move of 1, the right planes start at the original x and the left planes at
			// original x plus half the width.
			itsCurrentUvRectR.x = itsBaseUvRectR.x - itsDoorMove * itsDoorWidthR;
			itsUnitPlaneR1.SetUV(itsCurrentUvRectR, 0);
			itsUnitPlaneR2.SetUV(itsCurrentUvRectR, 0);
			itsCurrentUvRectL.x = itsBaseUvRectL.x + itsDoorMove * itsDoorWidthL;
			itsUnitPlaneL1.SetUV(itsCurrentUvRectL, 0);
			itsUnitPlaneL2.SetUV(itsCurrentUvRectL, 0);
			break;
			
			case 2:
			// Open: closing starts once the follower is farther than 0.7 units.
			if (!(0.7f >= (itsTargetTransform.position - itsTransform.position).magnitude))
			{
				itsAudio.Play();
				itsDoorPhase = 3;
			}
			break;
			
			case 3:
			// Closing mirrors opening and returns to phase 0 at a move value of 0.
			doorMove = itsDoorMove - 10 * Time.deltaTime;
			if (doorMove < 0)
			{
				itsDoorMove = 0;
				itsDoorPhase = 0;
			}
			else
			{
				itsDoorMove = doorMove;
			}
			itsCurrentUvRectR.x = itsBaseUvRectR.x - itsDoorMove * itsDoorWidthR;
			itsUnitPlaneR1.SetUV(itsCurrentUvRectR, 0);
			itsUnitPlaneR2.SetUV(itsCurrentUvRectR, 0);
			itsCurrentUvRectL.x = itsBaseUvRectL.x + itsDoorMove * itsDoorWidthL;
			itsUnitPlaneL1.SetUV(itsCurrentUvRectL, 0);
			itsUnitPlaneL2.SetUV(itsCurrentUvRectL, 0);
			break;
		}
	}
	
	public virtual void Main()
	{
	}
}
