/*
 * Turns an indicator about its z axis so it tracks the bearing between the current plane and the
 * destination landing zone.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionScript : MonoBehaviour
{
	public GameObject destination;
	private GameObject plane;
	public Settings settings;
	public bool outlinedIndicator;
	public bool on;

	public virtual void SwitchPlane()
	{
		plane = settings.target.gameObject;
	}

	public virtual void Start()
	{
		if (Game.destinationAirport > 0)
		{
			// With destinationAirport 3 this finds "Airport3SafeLandingZone".
			destination = GameObject.Find("Airport" + Game.destinationAirport + "SafeLandingZone");
		}
		var texture = (Behaviour) GetComponent("UITexture");
		// Tablets show the plain indicator and other devices the outlined one; on mirrors the
		// texture's enabled state so only the visible one rotates.
		if (Locks.device == Device.AndroidTablet || Locks.device == Device.iPad)
		{
			if (outlinedIndicator)
			{
				texture.enabled = false;
				on = false;
			}
			else
			{
				texture.enabled = true;
				on = true;
			}
		}
		else
		{
			if (outlinedIndicator)
			{
				on = true;
				texture.enabled = true;
			}
			else
			{
				on = false;
				texture.enabled = false;
			}
		}
		SwitchPlane();
	}

	public virtual void Update()
	{
		if (on && plane != null && destination != null)
		{
			var tTarget = plane.transform.position - destination.transform.position;
			// The negated yaw of the destination-to-plane vector becomes z; x and y are kept.
			var tTargetY = -Quaternion.LookRotation(tTarget).eulerAngles.y;
			var tAngle = transform.localRotation;
			var tEuler = tAngle.eulerAngles;
			tEuler.z = tTargetY;
			tAngle.eulerAngles = tEuler;
			transform.localRotation = tAngle;
		}
	}

	public virtual void Main() 
	{
	}
}
