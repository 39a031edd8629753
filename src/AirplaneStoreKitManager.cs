using UnityEngine;

[System.Serializable]
public class AirplaneStoreKitManager : MonoBehaviour
{
	public GameObject locks;
	// The object that asked for a restore; AirplaneStoreKitEventListener tells it how it ended.
	public GameObject restoreRequester;
	
	public virtual void ManagerSetLocks(GameObject locksObject)
	{
		locks = locksObject;
	}
	public virtual void RestorePurchases(GameObject requester)
	{
		restoreRequester = requester;
		StoreKit.RestoreCompletedTransactions();
	}
}
