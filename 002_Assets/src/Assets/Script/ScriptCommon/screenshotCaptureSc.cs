/*
 * Takes a screenshot when the "css" input is pressed, at double resolution if either Shift key is
 * held, then shows the saved path on a panel for three seconds. _runningChk blocks any new capture
 * until the running coroutine clears it at its end. The object is kept across scene loads.
 */
using UnityEngine;
using System.Collections;

public class screenshotCaptureSc : MonoBehaviour {

    /// <summary>
    /// True from the key press until the coroutine finishes, about three and a half seconds later.
    /// </summary>
    bool _runningChk;

    public GameObject _savedPanel;
    public TextMesh _savedText;

    void Start ()
    {
        DontDestroyOnLoad(this.gameObject);
    }
	
	// Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            if (cInput.GetKeyDown("css") && !_runningChk)
            {
                StartCoroutine(capture2x());
                _runningChk = true;
            }
        }
        else
        {
            if (cInput.GetKeyDown("css") && !_runningChk)
            {
                StartCoroutine(capture1x());
                _runningChk = true;
                Debug.Log("captured");
            }
        }
    }

    IEnumerator capture1x()
    {
        // Waits half a second, then for the end of a rendered frame, before capturing.
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame();

        // The name is the local time to the second; since captures are at least 3.5 seconds apart,
        // two captures never share a name.
        string _savePath = Application.persistentDataPath + "/screenshot/" + System.DateTime.Now.ToString("ddMMyyyy-HHmmss") + ".png";

        // The second argument is the size factor: 1 keeps the screen size, and 2 in capture2x
        // doubles width and height.
        Application.CaptureScreenshot(_savePath, 1);

        // Two frames pass before the panel is shown, so the panel is not drawn into the captured
        // frame.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        
        _savedPanel.SetActive(true);
        _savedText.text = "[SS saved]" + _savePath;
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(3);
        _savedPanel.SetActive(false);

        _runningChk = false;
    }
    IEnumerator capture2x()
    {
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame();

        string _savePath = Application.persistentDataPath + "/screenshot/" + System.DateTime.Now.ToString("ddMMyyyy-HHmmss") + ".png";

        Application.CaptureScreenshot(_savePath, 2);

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        _savedPanel.SetActive(true);
        _savedText.text = "[SS saved]" + _savePath;
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(3);
        _savedPanel.SetActive(false);

        _runningChk = false;
    }
}
