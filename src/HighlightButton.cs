using UnityEngine;

[System.Serializable]
public class HighlightButton : MonoBehaviour
{
	public bool acceptInput = true;
	
	/// <summary>
	/// Brightens the button while a touch that has not ended lies on it.
	/// </summary>
	public virtual void Update()
	{
		GUITexture texture = GetComponent<GUITexture>();
		bool touched = false;
		foreach(Touch touch in Input.touches)
		{
			if(acceptInput && touch.phase != TouchPhase.Ended && texture.HitTest(touch.position))
				touched = true;
		}
		if(touched)
			texture.color = new Color(.75f, .75f, .75f, .5f);
		else
			texture.color = new Color(.5f, .5f, .5f, .5f);
	}
}
