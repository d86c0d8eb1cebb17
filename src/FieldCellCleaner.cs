/*
 * After a random wait of 0.1 to 0.5 seconds, destroys the game object of every disabled renderer
 * under this object, including inactive children.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class FieldCellCleaner : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f));
		Renderer[] renderers;
		renderers = GetComponentsInChildren<Renderer>(true);
		if (null != renderers && 0 < Extensions.get_length(renderers))
		{
			foreach (Renderer renderer in renderers)
			{
				if (!renderer.enabled)
				{
					UnityEngine.Object.Destroy(renderer.gameObject);
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
