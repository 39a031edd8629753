using UnityEngine;

[System.Serializable]
public class Settings : MonoBehaviour
{
	// The player's aircraft.
	public Transform target;
}
