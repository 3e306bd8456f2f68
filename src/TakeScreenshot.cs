/*
 * Captures the screen as a PNG and, outside the editor, hands it to Android's share dialog.
 * shareScreenshot starts the capture coroutine unless one is already running. The coroutine closes
 * the shop panel, waits for it to leave the frame, reads the whole screen into a texture, writes
 * the encoded file to persistent storage and then starts an ACTION_SEND intent.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;


public class TakeScreenshot : MonoBehaviour {

    [Header("Managers")]
    public ShopManager SM;

    /// <summary>
    /// True while a capture runs, so repeated share requests are dropped until it finishes.
    /// </summary>
    private bool isProcessing;
    public float startX;
    public float startY;
    public int valueX;
    public int valueY;
    public void shareScreenshot()
    {
        if (isProcessing) 
        {
            return;
                
        }
        StartCoroutine(captureScreenshot());
    }

    public IEnumerator captureScreenshot()
    {

        isProcessing = true;
        SM.CloseShopPanelMethod();
        // Waits a second for the closed panel to be gone, then for the end of the frame so that
        // ReadPixels reads a fully rendered frame.
        yield return new WaitForSeconds(1);
        yield return new WaitForEndOfFrame();

        // Texture creation
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        // The texture is only needed for encoding, so it is destroyed right after.
        Destroy(screenTexture);

        // The file name is the local time down to the second, stored in the app's persistent data
        // folder.
        string destination = Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(destination, dataToSave);

        if (!Application.isEditor)
        {                                                               //ScreenShot Share
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), string.Empty);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), string.Empty);
            
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            // The share intent is started from UnityPlayer's currentActivity, the running app's
            // activity.
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
            
        }

        isProcessing = false;
    }

}
