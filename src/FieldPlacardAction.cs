/*
 * Shows a picture as a GUI overlay that grows in under three conditions. The PlayerFollower must
 * be within 0.7 units, the motor's direction must be 0, and the followed object must not be below
 * y -1. The picture shrinks away when any condition fails. Update steps through four phases that
 * scale itsPlacardSize, and OnGUI draws the picture with a matrix built from that size. The
 * follower, its target and that target's BillboardCharacterMotor are static, so the first placard
 * to start looks them up and all placards share them.
 */
using UnityEngine;

[System.Serializable]
public class FieldPlacardAction : MonoBehaviour
{
	public Texture2D itsPlacardPicture;
	public Texture2D itsPlacardAplPicture;
	private static GameObject itsTarget;
	private static Transform itsTargetTransform;
	private static GameObject itsPlayer;
	private static Transform itsPlayerTransform;
	private static BillboardCharacterMotor itsPlayerMotor;
	private Transform itsTransform;
	private AudioSource itsAudio;
	private Texture2D itsPicture;
	private int itsPlacardPhase;
	private float itsPlacardSize;
	private int itsPlacardWidth;
	private int itsPlacardHeight;
	private Vector2 itsPlacardPosition;
	private Rect itsPlacardRect;
	private Matrix4x4 itsGuiMatrix;
	
	static FieldPlacardAction()
	{
	}
	
	public virtual void Awake()
	{
		itsTransform = transform;
		itsAudio = audio;
		itsPlacardPhase = 0;
		itsPlacardSize = 0;
		itsPlacardPosition = new Vector2(0.375f, 0.335f);
	}
	
	public virtual void Start()
	{
		if (!itsTarget)
		{
			itsTarget = GameObject.Find("PlayerFollower");
			itsTargetTransform = itsTarget.transform;
			itsPlayer = itsTarget.GetComponent<PlayerFollowerMotor>().itsTarget;
			itsPlayerTransform = itsPlayer.transform;
			itsPlayerMotor = itsPlayer.GetComponent<BillboardCharacterMotor>();
		}
		if (CalenderManager.TestDate(CalenderManagerDateType.APRILFOOL))
		{
			// When CalenderManager accepts the APRILFOOL type, the alternate picture is used if
			// one is assigned. Otherwise the normal one is used.
			itsPicture = ((bool)itsPlacardAplPicture == false) ? itsPlacardPicture : itsPlacardAplPicture;
		}
		else
		{
			itsPicture = itsPlacardPicture;
		}
		itsPlacardWidth = itsPicture.width;
		itsPlacardHeight = itsPicture.height;
		// The rect is centred horizontally on the GUI origin and ends at it vertically, so the
		// picture lies above that point.
		itsPlacardRect = new Rect(itsPlacardWidth * -0.5f, 0 - itsPlacardHeight, itsPlacardWidth, itsPlacardHeight);
		itsGuiMatrix = ScreenManager.GetGuiMatrix(itsPlacardPosition, 1, 0);
	}
	
	public virtual void Update()
	{
		float size;
		switch (itsPlacardPhase)
		{
			case 0:
			if ((!((itsTargetTransform.position - itsTransform.position).magnitude >= 0.7f) && 0 == itsPlayerMotor.RefDirection()) && !((double)itsPlayerTransform.position.y <= -1.0))
			{
				itsAudio.Play();
				itsPlacardPhase = 1;
			}
			break;
			
			case 1:
			// Grows at 5 per second, reaching full size in about 0.2 s.
			size = itsPlacardSize + 5 * Time.deltaTime;
			if (1 < size)
			{
				itsPlacardSize = 1;
				itsPlacardPhase = 2;
			}
			else
			{
				itsPlacardSize = size;
			}
			break;
			
			case 2:
			// Shown: stays only while the follower is close, the direction is 0 and the height is
			// at least -1.
			if (0.7f >= (itsTargetTransform.position - itsTransform.position).magnitude)
			{
				if (0 != itsPlayerMotor.RefDirection())
				{
					itsPlacardPhase = 3;
				}
				else
				{
					if (itsPlayerTransform.position.y < -1)
					{
						itsPlacardPhase = 3;
					}
				}
			}
			else
			{
				itsPlacardPhase = 3;
			}
			break;
			
			case 3:
			// Shrinks at 7.5 per second, so closing takes about 0.13 s.
			size = itsPlacardSize - 7.5f * Time.deltaTime;
			if (size < 0)
			{
				itsPlacardSize = 0;
				itsPlacardPhase = 0;
			}
			else
			{
				itsPlacardSize = size;
			}
			break;
		}
	}
	
	public virtual void OnGUI()
	{
		// Sizes of 0.05 or less are not drawn.
		if (!(0.05f >= itsPlacardSize))
		{
			useGUILayout = false;
			// At full size, the matrix cached in Start is reused instead of being rebuilt on every
			// GUI call.
			GUI.matrix = (itsPlacardPhase != 2) ? ScreenManager.GetGuiMatrix(itsPlacardPosition, itsPlacardSize, 0) : itsGuiMatrix;
			GUI.DrawTexture(itsPlacardRect, itsPicture);
		}
	}
	
	public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
	{
		itsGuiMatrix = ScreenManager.GetGuiMatrix(itsPlacardPosition, 1, 0);
	}
	
	public virtual void Main()
	{
	}
}
