/*
 * Handles taps on menu buttons and picks the action by the GameObject's name: toggling the audio
 * or information flags, loading a scene, or opening an external link. Each tap plays a click and
 * pulses the button to 1.2× its starting scale, which LateUpdate eases back. Link openers try an
 * app URL first and open a web URL if the application was not paused within a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Button : MonoBehaviour
{
    public AudioClip clickSound;
    public GameObject toggleOffGO;
    public GameObject toggleOnGO;

    bool leftApp;
    float scale, startScale;

    void Start()
    {
		startScale = transform.localScale.x;
		scale = startScale;
		// Only the audio button syncs its visuals to the stored flag at start, showing the on
		// object while audio is enabled.
		switch(name)
		{
			case "ButtonAudio":
				toggleOnGO.SetActive(!Functions.audioOff);
				toggleOffGO.SetActive(Functions.audioOff);
				break;
		}
    }

    void LateUpdate()
    {
        // Eases the scale back at rate 3 after the 1.2× pulse set in OnMouseDown.
        scale = Mathf.Lerp(scale, startScale, Time.deltaTime * 3f);
        transform.localScale = Vector3.one * scale;
    }

    void OnMouseDown()
    {
		// Any assigned toggle objects are first reset to the on state, and the audio and
		// information cases then override that from their flags.
		if(toggleOffGO)
			toggleOffGO.SetActive(false);
		if(toggleOnGO)
			toggleOnGO.SetActive(true);
        switch (name)
        {
			case "ButtonAudio":
				Functions.audioOff = !Functions.audioOff;
				toggleOnGO.SetActive(!Functions.audioOff);
				toggleOffGO.SetActive(Functions.audioOff);
				break;
			case "ButtonOpenFacebook":
				StartCoroutine(OpenFacebook());
				break;
			case "ButtonInformation":
				TitleLogic.onInformation = !TitleLogic.onInformation;
				toggleOnGO.SetActive(!TitleLogic.onInformation);
				toggleOffGO.SetActive(TitleLogic.onInformation);
				break;
            case "ButtonOpenMoreGame":
                OpenGooglePlay();
				break;
			case "ButtonOpenTwitter":
				StartCoroutine(OpenTwitter());
				break;
			case "ButtonPlay":
				StartCoroutine(Functions.LoadLevel("Main", 2f));
				//To call admob interstitial ad.
				LoadAdmobAd.Instance.ShowInterstitial();
				break;
			case "ButtonTitle":
				StartCoroutine(Functions.LoadLevel("Title", 2f));
				break;
        }
        Functions.PlaySound(clickSound, null, 1f, 0.1f);
        scale = startScale * 1.2f;
    }

    void OpenItch()
    {
        Application.OpenURL("https://studio.example");
    }

    void OpenGooglePlay()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio&hl=en");
    }

    IEnumerator OpeniTunes()
    {
        Application.OpenURL("itms://itunes.apple.com/us/artist/example-studio/id000000000");
        yield return new WaitForSeconds(1f);
        if (leftApp)
            leftApp = false;
        else
            Application.OpenURL("https://itunes.apple.com/us/artist/example-studio/id000000000");
    }

	IEnumerator OpenTwitter()
	{
		Application.OpenURL("twitter://user?screen_name=@ExampleStudio");
        yield return new WaitForSeconds(1f);
        // If OnApplicationPause fired during the wait, the app link took the user away, so the
        // flag is only cleared. Otherwise the web page opens instead.
        if (leftApp)
            leftApp = false;
        else
            Application.OpenURL("https://twitter.com/ExampleStudio");
    }

    IEnumerator OpenFacebook()
    {
		Application.OpenURL("fb://page/000000000000000");
        yield return new WaitForSeconds(1f);
        if (leftApp)
            leftApp = false;
        else
            Application.OpenURL("https://www.facebook.com/ExampleStudio");
    }

    /// <summary>
    /// This takes no pause argument, so it sets leftApp on both pause and resume notifications.
    /// </summary>
    void OnApplicationPause()
    {
        leftApp = true;
    }
}
