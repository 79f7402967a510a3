/*
 * When clicked, this plays a sound, hides every listed button's renderer, then at the end of the
 * frame copies the view area into a texture and saves it as a PNG named with a timestamp through
 * ScreenshotManager. Half a second after the capture, only the first button is shown again.
 * Separately, 0.2 seconds after the click, the flashlight object fades to opaque over 0.1 seconds
 * and back to clear over 0.3 seconds.
 */
using UnityEngine;
using System;
using System.Collections;

public class Save : MonoBehaviour
{


    public MButton[] buttons;
    public MSound save;
    private Texture2D tex;
    public GameObject flashlight;

    void Start()
    {
    }

    void OnMouseUp()
    {
        save.play();
        foreach (MButton mb in buttons)
        {
            mb.GetComponent<Renderer>().enabled = false;
        }

        Texture2D screenTex = new Texture2D((int)MApplication.instance.viewArea.width, (int)MApplication.instance.viewArea.height, TextureFormat.ARGB32, false);
        StartCoroutine( screenshot(screenTex));
        Invoke("restore", .2f);

    }


    IEnumerator screenshot( Texture2D screen)
    {
          // Waiting for the end of the frame lets ReadPixels copy a fully rendered frame in which
          // the buttons are already hidden.
          yield return new WaitForEndOfFrame();
        screen.ReadPixels(MApplication.instance.viewArea, 0, 0, false);
        screen.Apply();

        StartCoroutine(ScreenshotManager.SaveExisting(screen.EncodeToPNG(), "Princess "+DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"), false));
        Destroy(screen);

        Invoke ("ShowBtn", 0.5f);

    }


    void ShowBtn()
    {
        buttons[0].GetComponent<Renderer>().enabled = true;
    }

    void Update()
    {
        
    }

    void restore()
    {
        LeanTween.alpha(flashlight, 1, 0.1f).setOnComplete(restoreNext);
    }

    void restoreNext()
    {
        LeanTween.alpha(flashlight, 0, 0.3f);
    }
}
