/*
 * Opens and closes a door on request rather than on proximity. DoorOpen records the request, and
 * Update walks an eight-phase cycle. The cycle swaps the closed model FieldDoorX for the sliding
 * leaves and floor plane and disables the wall collider. It then slides the leaves by UV and later
 * reverses each step. RefDoorStatus reports eStatus.Close or eStatus.Open only at rest and 0
 * during any transition. A request is cleared only when acted on, in phase 0 for opening and phase
 * 4 for closing. A close request made while opening therefore runs as soon as the door is open.
 */
using UnityEngine;

[System.Serializable]
public class FieldLockedDoorAction : MonoBehaviour
{
	/// <summary>
	/// The values RefDoorStatus reports for a closed and an open door.
	/// </summary>
	public static class eStatus
	{
		public const int Close = 1;
		public const int Open = 2;
	}

	private AudioSource itsAudio;
	private Renderer itsRendererX;
	private Renderer itsRendererR;
	private Renderer itsRendererL;
	private Renderer itsRendererF;
	private Collider itsCollider;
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
	private int itsDoorStatus;
	/// <summary>
	/// 0 means none, 1 close and 2 open. DoorOpen sets it and Update clears it.
	/// </summary>
	private int itsDoorRequest;
	
	public virtual void Awake()
	{
		itsAudio = audio;
		itsDoorPhase = 0;
		itsDoorMove = 0;
		itsDoorStatus = eStatus.Close;
		itsDoorRequest = 0;
	}
	
	public virtual void Start()
	{
		Transform theTransform;
		theTransform = transform;
		itsRendererX = theTransform.Find("FieldDoorX").renderer;
		itsRendererR = theTransform.Find("FieldDoorR").renderer;
		itsUnitPlaneR = (UnitPlaneUtil)itsRendererR.GetComponent(typeof(UnitPlaneUtil));
		itsBaseUvRectR = itsUnitPlaneR.itsUvRect;
		// As with the proximity doors, the right leaf shows the right half of its rect and the
		// left leaf the left half.
		itsDoorWidthR = itsBaseUvRectR.width * 0.5f;
		itsBaseUvRectR.width = itsBaseUvRectR.width - itsDoorWidthR;
		itsBaseUvRectR.x = itsBaseUvRectR.x + itsDoorWidthR;
		itsCurrentUvRectR = itsBaseUvRectR;
		itsRendererL = theTransform.Find("FieldDoorL").renderer;
		itsUnitPlaneL = (UnitPlaneUtil)itsRendererL.GetComponent(typeof(UnitPlaneUtil));
		itsBaseUvRectL = itsUnitPlaneL.itsUvRect;
		itsDoorWidthL = itsBaseUvRectL.width * 0.5f;
		itsBaseUvRectL.width = itsBaseUvRectL.width - itsDoorWidthL;
		itsCurrentUvRectL = itsBaseUvRectL;
		itsUnitPlaneR.SetUV(itsBaseUvRectR, 0);
		itsUnitPlaneL.SetUV(itsBaseUvRectL, 0);
		itsRendererF = theTransform.Find("FloorPlane").renderer;
		itsCollider = theTransform.Find("WallCollision").collider;
	}
	
	public virtual void Update()
	{
		float doorMove;
		switch (itsDoorPhase)
		{
			case 0:
			// A close request here is ignored and stays pending until overwritten.
			if (2 == itsDoorRequest)
			{
				itsDoorPhase = 1;
				// Status stays 0 for the whole opening, so pollers see neither Close nor Open.
				itsDoorStatus = 0;
				itsDoorRequest = 0;
			}
			break;
			
			case 1:
			// The model swap and the disabling of the collider happen one frame before the sound
			// and slide start.
			itsRendererX.enabled = false;
			itsRendererR.enabled = true;
			itsRendererL.enabled = true;
			itsRendererF.enabled = true;
			itsCollider.enabled = false;
			itsDoorPhase = 2;
			break;
			
			case 2:
			itsAudio.Play();
			itsDoorPhase = 3;
			break;
			
			case 3:
			// The move value rises 10 per second and is clamped at 1, when Open is reported.
			doorMove = itsDoorMove + 10 * Time.deltaTime;
			if (1 < doorMove)
			{
				itsDoorMove = 1;
				itsDoorPhase = 4;
				itsDoorStatus = eStatus.Open;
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
			
			case 4:
			// An open request here is ignored and stays pending until overwritten.
			if (1 == itsDoorRequest)
			{
				itsAudio.Play();
				itsDoorPhase = 5;
				itsDoorStatus = 0;
				itsDoorRequest = 0;
			}
			break;
			
			case 5:
			doorMove = itsDoorMove - 10 * Time.deltaTime;
			if (doorMove < 0)
			{
				itsDoorMove = 0;
				itsDoorPhase = 6;
				itsDoorStatus = eStatus.Close;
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
			
			case 6:
			// The closed model returns one frame before the wall collider is re-enabled in phase
			// 7.
			itsRendererX.enabled = true;
			itsRendererR.enabled = false;
			itsRendererL.enabled = false;
			itsRendererF.enabled = false;
			itsDoorPhase = 7;
			break;
			
			case 7:
			itsCollider.enabled = true;
			itsDoorPhase = 0;
			break;
		}
	}
	
	public virtual void DoorOpen(bool theStatus)
	{
		// true asks to open (2) and false to close (1). A call overwrites any request not yet
		// handled.
		itsDoorRequest = (theStatus) ? 2 : 1;
	}
	
	public virtual int RefDoorStatus()
	{
		return itsDoorStatus;
	}
	
	public virtual void Main()
	{
	}
}
