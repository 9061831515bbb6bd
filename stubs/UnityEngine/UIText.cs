// Stand-in for Unity UI's Text (uGUI): only named in a using alias; holds nothing.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { }
}
