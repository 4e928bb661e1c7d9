/*
 * Runs a settings popup whose buttons toggle sound, music and language, restore purchases, and
 * open store, support, newsletter and social pages. Every tap handler except the close button does
 * nothing unless the base window's isTapAllowed is set; otherwise it posts a named analytics event
 * and plays the generic click. Show places both toggle knobs from the stored preferences before
 * opening, and SetKnob animates a knob and its background to match a preference.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZenraNia;

public class ParentalControl : PopupUIManagerWindowBase {

	[Header("Canvas Group")]
	public CanvasGroup parentalControlCanvasGroup;

	[Header("Sound Knob")]
	public Image soundPreferenceBackground;
	public RectTransform soundPreferenceKnob;
	[Header("Music Knob")]
	public Image musicPreferenceBackground;
	public RectTransform musicPreferenceKnob;
	// Private
	Color activeKnobColor = new Color(0.404f, 0.898f, 0.270f, 1f);
	Color inactiveKnobColor = new Color(1f, 1f, 1f, 0.196f);

	public void Show(){
		// The knobs are set before base.Show, so they already match the preferences when the
		// window appears.
		SetKnob(soundPreferenceBackground, soundPreferenceKnob, GameManager.instance.soundKit.GetSoundPreference());
		SetKnob(musicPreferenceBackground, musicPreferenceKnob, GameManager.instance.soundKit.GetMusicPreference());
		base.Show(true, 0f);
	}

	public void OnTapCloseButton(){
		base.Close(true, 0f, false);
	}

	public void OnTapLanguageButton(){
		if(isTapAllowed)
		{
			GameManager.instance.soundKit.PlayClip(UIController.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
			GameManager.instance.analyticsKit.Post ("ParentalControl_LanguageButton");
			GameManager.instance.languageKit.ToggleLanguage();
		}
	}

	public void OnTapRateButton(){
		if(isTapAllowed)
		{
			GameManager.instance.analyticsKit.Post("ParentalControl_RateButton");
			GameManager.instance.soundKit.PlayClip(UIController.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
			// Opens the store page for appDefinition.appID; on other platforms the tap only posts
			// the event and plays the click.
			if(Application.platform == RuntimePlatform.IPhonePlayer) {
				Application.OpenURL("https://itunes.apple.com/app/apple-store/id" + GameManager.instance.appDefinition.appID);
			} else if(Application.platform == RuntimePlatform.Android) {
				Application.OpenURL("market://details?id=" + GameManager.instance.appDefinition.appID);
			}
		}
	}

	public void OnContactButtonTap(){
		if(isTapAllowed)
		{
			GameManager.instance.soundKit.PlayClip(UIController.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
			GameManager.instance.analyticsKit.Post("ParentalControl_ContactButton");
			// A second clip follows the click before the browser is opened.
			GameManager.instance.soundKit.PlayClip(UIController.instance.openWindowClip, SoundKitChannel.SFX_CHANNEL);
			// Stays empty for English and any other language, which opens the plain support
			// address; Spanish appends lang=es and Portuguese appends lang=br.
			string lang = string.Empty;
			if(GameManager.instance.languageKit.GetLanguage() == SupportedLanguage.Spanish){
				lang = "?lang=es";
			}
			else if(GameManager.instance.languageKit.GetLanguage() == SupportedLanguage.Portuguese){
				lang = "?lang=br";
			}
			Application.OpenURL("https://www.kidgames.example/support" + lang);
		}
	}

	public void OnNewsletterButtonTap(){
		if(isTapAllowed)
		{
			GameManager.instance.soundKit.PlayClip(UIController.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
			GameManager.instance.analyticsKit.Post("ParentalControl_NewsletterButton");
			GameManager.instance.soundKit.PlayClip(UIController.instance.openWindowClip, SoundKitChannel.SFX_CHANNEL);
			Application.OpenURL("http://kidgames.example/newsletter");
		}
	}

	public void OnTapSoundButton(){
		if(isTapAllowed)
		{
			GameManager.instance.analyticsKit.Post("ParentalControl_SoundButton");
			// The preference is toggled first and then read back, so the knob shows the new value.
			GameManager.instance.soundKit.ToggleSoundPreference();
			GameManager.instance.soundKit.PlayClip(UIController.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
			SetKnob(soundPreferenceBackground, soundPreferenceKnob, GameManager.instance.soundKit.GetSoundPreference());
		}
	}

	public void OnTapMusicButton(){
		if(isTapAllowed)
		{
			GameManager.instance.analyticsKit.Post("ParentalControl_MusicButton");
			// Same order as the sound toggle: flip, click, then move the knob to the value read
			// back.
			GameManager.instance.soundKit.ToggleMusicPreference();
			GameManager.instance.soundKit.PlayClip(UIController.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
			SetKnob(musicPreferenceBackground, musicPreferenceKnob, GameManager.instance.soundKit.GetMusicPreference());
		}
	}

	public void OnTapFacebookButton(){
		if(isTapAllowed)
		{
			GameManager.instance.soundKit.PlayClip(UIController.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
			GameManager.instance.analyticsKit.Post ("ParentalControl_Facebook");
			// The web address is also opened when the level clock has advanced by at most 1s
			// across the app-scheme call.
			float timeSinceLevelLoadAtStartOfOpenURL = Time.timeSinceLevelLoad;
			Application.OpenURL("fb://profile/FACEBOOK_PAGE_ID");
			if (Time.timeSinceLevelLoad - timeSinceLevelLoadAtStartOfOpenURL <= 1f) {
				Application.OpenURL("http://www.facebook.com/FACEBOOK_PAGE_ID");
			}
		}
	}

	public void OnTapTwitterButton(){
		if(isTapAllowed)
		{
			GameManager.instance.soundKit.PlayClip(UIController.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
			GameManager.instance.analyticsKit.Post ("ParentalControl_Twitter");
			Application.OpenURL("https://twitter.com/kidgamesstudio");
		}
	}

	public void OnTapYoutubeButton(){
		if(isTapAllowed)
		{
			GameManager.instance.soundKit.PlayClip(UIController.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
			GameManager.instance.analyticsKit.Post ("ParentalControl_Youtube");
			Application.OpenURL("https://www.youtube.com/user/KidGamesStudio");
		}
	}

	public void OnTapRestoreButton(){
		if(isTapAllowed)
		{
			GameManager.instance.soundKit.PlayClip(UIController.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
			GameManager.instance.analyticsKit.Post ("ParentalControl_RestoreButton");
			// Only the click and the analytics event happen here; the restore result is left to
			// storeKit.
			GameManager.instance.storeKit.RestorePurchases();
		}
	}

	/// <summary>
	/// DOKill stops any tweens still running on the background and knob, so quick repeated taps
	/// never leave two moves competing. The knob then eases to x=25 when on, or x=-25 when off,
	/// over 0.3s.
	/// </summary>
	void SetKnob(Image background, RectTransform knob, bool isActive){
		background.DOKill();
		knob.DOKill();
		if(isActive){
			background.DOColor(activeKnobColor, 0.3f);
			knob.DOLocalMoveX(25f, 0.3f).SetEase(Ease.OutBack);
		}else{
			background.DOColor(inactiveKnobColor, 0.3f);
			knob.DOLocalMoveX(-25f, 0.3f).SetEase(Ease.OutBack);
		}
	}
}
