// Stand-in for Unity's UI Text component (part of the engine, not rebuilt): a component with a text.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}
