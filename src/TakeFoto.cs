/*
 * Sets up the photo button in Start. Pressing it plays a sound. Clicking it plays a camera sound
 * and hides the pause and photo buttons, then at the end of the frame saves the view area as a
 * timestamped PNG through ScreenshotManager. After 0.2 seconds the flashlight fades in and then
 * out, and the pause button is shown again once the fade-in ends. This class does not reactivate
 * the photo button.
 */
using UnityEngine;
using System;
using System.Collections;

public class TakeFoto : MonoBehaviour
{

    public MButton pauseBtn;
    public MButton photoBtn;
    public GameObject flashlight;


    // Use this for initialization
    void Start()
    {

        photoBtn.onDown = delegate (MButton m)
        {
            getSound("DownSnd").play();

        };

        photoBtn.onClick = delegate (MButton m)
        {

            getSound("cameraSnd").play();
            pauseBtn.gameObject.SetActive(false);
            Texture2D screenTex = new Texture2D((int)MApplication.instance.viewArea.width, (int)MApplication.instance.viewArea.height, TextureFormat.ARGB32, false);
            StartCoroutine(screenshot(screenTex));
            // The coroutine has only reached its first yield, so the photo button is already
            // inactive when the frame is captured.
            photoBtn.gameObject.SetActive(false);

            Invoke("restore", .2f);
        };

    }


    IEnumerator screenshot(Texture2D screen)
    {
        yield return new WaitForEndOfFrame();
        screen.ReadPixels(MApplication.instance.viewArea, 0, 0, false);
        screen.Apply();

        StartCoroutine(ScreenshotManager.SaveExisting(screen.EncodeToPNG(), "PrincessMagic " + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"), false));
        // The texture is destroyed once the PNG bytes have been passed on.
        Destroy(screen);

    }

    void restore()
    {
        LeanTween.alpha(flashlight, 1, 0.1f).setOnComplete(restoreNext);
    }

    void restoreNext()
    {
        pauseBtn.gameObject.SetActive(true);
        LeanTween.alpha(flashlight, 0, 0.3f);
    }




    // Update is called once per frame
    void Update()
    {

    }


    public MSound getSound(string name)
    {
        return GameObject.Find(name).GetComponent<MSound>();
    }
}
