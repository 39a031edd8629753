/*
 * Passes store events on. Restored product ids go to the locks object as PurchaseSuccessful, and
 * the end or failure of a restore goes to the manager's restoreRequester. EventListenerSetLocks
 * must run first, since it registers the handlers.
 */
using UnityEngine;

[System.Serializable]
public class AirplaneStoreKitEventListener : MonoBehaviour
{
	public GameObject locks;
	
	public virtual void EventListenerSetLocks(GameObject locksObject)
	{
		locks = locksObject;
		StoreKit.purchaseRestored = OnPurchaseRestored;
		StoreKit.restoreFinished = OnRestoreFinished;
		StoreKit.restoreFailed = OnRestoreFailed;
	}
	public virtual void OnPurchaseRestored(string productId)
	{
		locks.SendMessage("PurchaseSuccessful", productId);
	}
	public virtual void OnRestoreFinished()
	{
		GetComponent<AirplaneStoreKitManager>().restoreRequester.SendMessage("RestoreFinished");
	}
	public virtual void OnRestoreFailed(string error)
	{
		Debug.Log("Restore failed: " + error);
		GetComponent<AirplaneStoreKitManager>().restoreRequester.SendMessage("RestoreFailed");
	}
}
