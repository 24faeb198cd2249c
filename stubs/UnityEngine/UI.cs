// Stands in for the Unity engine's UI Text, which draws nothing here: it only holds its text.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text { get; set; }
	}
}
