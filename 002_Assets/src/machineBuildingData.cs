using UnityEngine;

// On a machine's root: the paint it shows now and the two designs (main / sub) it races with.
public class machineBuildingData : MonoBehaviour {

	public string _colorCode = "100100100080080080040040040100085030020075100";	// 5 paints x RRRGGGBBB (000-100)
	public string _colorMain = "100100100080080080040040040100085030020075100";
	public string _colorSub = "100100100080080080040040040100085030020075100";
	public string _partsCodeMain = string.Empty;
	public string _partsCodeSub = string.Empty;
	public string _wepLCodeMain = string.Empty;
	public string _wepLCodeSub = string.Empty;
	public string _wepRCodeMain = string.Empty;
	public string _wepRCodeSub = string.Empty;
}
