// Stand-in for NGUI's UITexture widget: MissionScript only turns it on and off.
public class UITexture : UnityEngine.Behaviour
{
}
