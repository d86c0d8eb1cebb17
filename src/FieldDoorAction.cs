/*
 * Animates a two-leaf sliding door by scrolling the UV rectangles of its FieldDoorR and FieldDoorL
 * child planes. The door opens when the PlayerFollower comes within 0.7 units and closes when it
 * moves away. Update loops through four phases: closed, opening, open and closing, and plays the
 * audio at the start of each slide. Start must run first, because it halves each leaf's UV
 * rectangle and stores the base rectangles that both slide phases read.
 */
using UnityEngine;

[System.Serializable]
public class FieldDoorAction : MonoBehaviour
{
	private Transform itsTransform;
	private GameObject itsTarget;
	private Transform itsTargetTransform;
	private AudioSource itsAudio;
	private UnitPlaneUtil itsUnitPlaneR;
	private UnitPlaneUtil itsUnitPlaneL;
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
		itsUnitPlaneR = (UnitPlaneUtil)itsTransform.Find("FieldDoorR").GetComponent(typeof(UnitPlaneUtil));
		// The right leaf keeps the right half of its rect. A width of 0.5 gives a door width of
		// 0.25 and a base rect starting 0.25 further along.
		itsBaseUvRectR = itsUnitPlaneR.itsUvRect;
		itsDoorWidthR = itsBaseUvRectR.width * 0.5f;
		itsBaseUvRectR.width = itsBaseUvRectR.width - itsDoorWidthR;
		itsBaseUvRectR.x = itsBaseUvRectR.x + itsDoorWidthR;
		itsCurrentUvRectR = itsBaseUvRectR;
		itsUnitPlaneL = (UnitPlaneUtil)itsTransform.Find("FieldDoorL").GetComponent(typeof(UnitPlaneUtil));
		// The left leaf keeps the left half, so its x is unchanged.
		itsBaseUvRectL = itsUnitPlaneL.itsUvRect;
		itsDoorWidthL = itsBaseUvRectL.width * 0.5f;
		itsBaseUvRectL.width = itsBaseUvRectL.width - itsDoorWidthL;
		itsCurrentUvRectL = itsBaseUvRectL;
		itsUnitPlaneR.SetUV(itsBaseUvRectR, 0);
		itsUnitPlaneL.SetUV(itsBaseUvRectL, 0);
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
			// Opening: the move value rises 10 per second and is clamped at 1, so a full slide
			// takes about a tenth of a second.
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
			// At a move of 1, the right rect starts at the leaf's original x and the left rect at
			// original x plus half the width. Each leaf then shows the half it hid while closed.
			itsCurrentUvRectR.x = itsBaseUvRectR.x - itsDoorMove * itsDoorWidthR;
			itsUnitPlaneR.SetUV(itsCurrentUvRectR, 0);
			itsCurrentUvRectL.x = itsBaseUvRectL.x + itsDoorMove * itsDoorWidthL;
			itsUnitPlaneL.SetUV(itsCurrentUvRectL, 0);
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
			// Closing mirrors opening and returns to phase 0 when the move value reaches 0.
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
			itsUnitPlaneR.SetUV(itsCurrentUvRectR, 0);
			itsCurrentUvRectL.x = itsBaseUvRectL.x + itsDoorMove * itsDoorWidthL;
			itsUnitPlaneL.SetUV(itsCurrentUvRectL, 0);
			break;
		}
	}
	
	public virtual void Main()
	{
	}
}
