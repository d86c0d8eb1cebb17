/*
 * Waits until itsTarget is within 0.7 units of this object on both x and z. It then waits for the
 * shared static itsPhase to stop rising between frames. Finally it instantiates itsMap under this
 * object's parent and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FieldMapLoader : MonoBehaviour
{
	public GameObject itsMap;
	public GameObject itsTarget;
	public static int itsPhase;
	
	static FieldMapLoader()
	{
		itsPhase = 0;
	}
	
	public virtual IEnumerator Start()
	{
		Transform theTransform;
		Transform theTargetTransform;
		Vector3 thePosition;
		Vector3 theTargetPosition;
		float theDistance;
		int theLastPhase;
		theTransform = transform;
		theTargetTransform = itsTarget.transform;
		while (true)
		{
			thePosition = theTransform.position;
			theTargetPosition = theTargetTransform.position;
			// The larger of the x and z gaps is used, and height is ignored.
			theDistance = Mathf.Max(Mathf.Abs(theTargetPosition.x - thePosition.x), Mathf.Abs(theTargetPosition.z - thePosition.z));
			if (theDistance < 0.7f)
			{
				break;
			}
			if (!(5 >= theDistance))
			{
				// Farther than 5 units, the poll sleeps longer. A distance of 10 waits (10 - 4.5)
				// * 0.2 = 1.1 s.
				yield return new WaitForSeconds((theDistance - 4.5f) * 0.2f);
			}
			yield return null;
		}
		theLastPhase = 0;
		// Exits on the first frame where itsPhase has not grown, and at once if itsPhase is 0.
		while (theLastPhase < itsPhase)
		{
			theLastPhase = itsPhase;
			yield return null;
		}
		yield return null;
		((GameObject)Instantiate(itsMap)).transform.parent = theTransform.parent;
		yield return null;
		if (Application.isEditor)
		{
			print(itsMap.name + " loaded (" + Time.deltaTime.ToString() + ")");
		}
		Destroy(gameObject);
	}
	
	public virtual void Main()
	{
	}
}
