/*
 * Captures a screenshot and offers to share it. TakeAShoot starts the capture and, in parallel, a
 * 0.5-second wait that then shows a native alert. Choosing a button shares the saved image with a
 * message and the store link. ShareUrl shares only the store link.
 */
using EasyMobile;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Button = UnityEngine.UI.Button;

public class ShareAndRate : MonoBehaviour
{
    private IEnumerator SaveScreenshot()
    {
        // This is a relative name; ShareSS looks for the file under
        // Application.persistentDataPath, where Unity writes relative screenshot names on mobile.
        string pathToSave = "ShareScoreSS.png";

        ScreenCapture.CaptureScreenshot(pathToSave);

        yield return new WaitForEndOfFrame();
    }

    public void TakeAShoot()
    {
        StartCoroutine(SaveScreenshot());
        // The wait runs alongside the capture, not after it, so the 0.5 s delay is what gives the
        // file time to be written before the Share button appears.
        StartCoroutine(wait());
    }

    public void ShareUrl()
    {
        Sharing.ShareURL("https://play.google.com/store/apps/details?id=com.lanveren.BrainMates", string.Empty);
    }

    public void ShareSS()
    {
        string ssPath = Path.Combine(Application.persistentDataPath, "ShareScoreSS.png");
        Sharing.ShareImage(ssPath, "HAHA I am The Best!!  https://play.google.com/store/apps/details?id=com.lanveren.BrainMates", string.Empty);
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.5f);
        var alert = NativeUI.Alert("Share It Now!", "ScreenShot Captured.", "Share");
        // If Alert returns null, no handler is attached and nothing is shared.
        if (alert != null)
        {
            alert.OnComplete += OnAlertCompleteHandler;
        }
    }
    /// <summary>
    /// Button indices 0, 1 and 2 all share the screenshot; any other index does nothing.
    /// </summary>
    void OnAlertCompleteHandler(int buttonIndex)
    {
        switch (buttonIndex)
        {
            case 0:
                ShareSS();
                break;
            case 1:
                ShareSS();
                break;
            case 2:
                ShareSS();
                break;
            default:
                break;
        }
    }
}
