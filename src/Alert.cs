using UnityEngine;

[System.Serializable]
public class Alert : MonoBehaviour
{
	public GUITexture restoreWaitMessage;
	public GUITexture restoreSuccessMessage;
	public GUITexture restoreFailedMessage;
	public GUITexture buttonOk;
	public GUITexture buttonCancel;
	public bool restoreWait;
	public bool restoreSuccess;
	public bool restoreFailed;
	
	public virtual void Reset()
	{
		restoreWait = false;
		restoreSuccess = false;
		restoreFailed = false;
	}
	/// <summary>
	/// Shows the message of the flag that is set, with Cancel while waiting and Ok after the end.
	/// </summary>
	public virtual void Setup()
	{
		restoreWaitMessage.enabled = restoreWait;
		restoreSuccessMessage.enabled = restoreSuccess;
		restoreFailedMessage.enabled = restoreFailed;
		buttonCancel.enabled = restoreWait;
		buttonOk.enabled = restoreSuccess || restoreFailed;
	}
}
