// Stand-in for the Unity engine's UI: a text and a slider, whose values the host sets and reads.
namespace UnityEngine.UI;

public class Text : Behaviour
{
	public string text = "";
}

public class Slider : Behaviour
{
	public float value;
}
