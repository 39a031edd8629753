/*
 * Holds two static values that any script reads without a Game instance.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Game : MonoBehaviour
{
	[NonSerialized]
	public static bool lastPlaneLocation;
	[NonSerialized]
	public static int destinationAirport;
}
