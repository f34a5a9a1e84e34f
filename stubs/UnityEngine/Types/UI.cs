// Stand-in for Unity's uGUI (UnityEngine.UI): only Text, which keeps what the scripts set.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { }
	public class Text : Graphic { public string text = ""; }
}
