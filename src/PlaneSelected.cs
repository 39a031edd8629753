/*
 * Links a plane button to its lock slot and icon. OnAlertClose hides the icon once Locks reports
 * that slot open.
 */
using UnityEngine;

[System.Serializable]
public class PlaneSelected : MonoBehaviour
{
	// The plane's slot in Locks.planeLockStatus.
	public int planeIndex;
	public GUITexture lockIcon;
	
	public virtual void ClearLock()
	{
		lockIcon.enabled = false;
	}
	public virtual void OnAlertClose()
	{
		Locks locks = GameObject.Find("Locks").GetComponent<Locks>();
		if(!locks.IsLocked(planeIndex))
			ClearLock();
	}
}
