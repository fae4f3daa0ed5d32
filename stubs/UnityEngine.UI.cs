// Stand-in for Unity's UI package (Unity is the host and does not run here): the members the game calls.
// A slider here holds its value only: the host calls the handler that a scene ties to it.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Slider : Behaviour { public float value; }
	public class Button : Behaviour { public bool interactable = true; }
	public class Outline : Behaviour { }
}
