/*
 * Fills a scrolling popup with promoted apps from the loaded ad bundle. Show opens the window only
 * once the bundle is loaded and runs LoadAds the first time. LoadAds hides every child of
 * adsGroup, then fills and shows the child whose index matches each qualifying unit.
 * CalculateScrollBounds then sizes adsGroup from how many children ended up active, and later Show
 * calls reuse the filled children as they are.
 */
using UnityEngine;
using ZenraNia;

public class MoreAppsPopup : PopupUIManagerWindowBase {

	// UI Elements
	public RectTransform moreAppsRectTransform;
	public CanvasGroup moreAppsPopupCanvasGroup;
	public RectTransform adsGroup;

	// Private Vars
	bool isAdLoaded;

	public void Show(){
		// Returns without opening when no bundle is loaded, leaving isAdLoaded false so a later
		// call can still load.
		if(!GameManager.instance.adBundleLoader.isAdBundleLoaded){
			return;
		}

		base.Show(true, 0f);

		// Lazy Loading Apps
		if(!isAdLoaded){
			LoadAds();
		}
	}

	public void OnTapCloseButton(){
		base.Close(true, 0f, false);
	}

	void LoadAds(){

		// Deactivate All Childs
		for(int i=0; i < adsGroup.childCount; i++){
			adsGroup.GetChild(i).gameObject.SetActive(false);
		}

		for(int i=0; i < GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits.Length; i++){

			// Dont show this app itself
			if(GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].id == GameManager.instance.appDefinition.appNameID){
				continue;
			}

			if(Application.platform == RuntimePlatform.Android && GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].androidAppId == string.Empty){
				continue;
			}

			if(Application.platform == RuntimePlatform.IPhonePlayer && GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].iosAppId == string.Empty){
				continue;
			}

			// Activate Child & Populate Data
			if(i < adsGroup.childCount && adsGroup.GetChild(i) != null){
				adsGroup.GetChild(i).gameObject.SetActive(true);
				MoreAppsAd moreAppsAd = adsGroup.GetChild(i).gameObject.GetComponent<MoreAppsAd>();
				moreAppsAd.Id = GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].id;
				moreAppsAd.icon.sprite = GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].icon;

				// Titles and Subtitles Population
				SupportedLanguage selectedLanguage = GameManager.instance.languageKit.GetLanguage();
				// For any other language, the title and subtitle keep whatever text the child
				// already had.
				if(selectedLanguage == SupportedLanguage.English){
					moreAppsAd.title.text = GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].titleEN;
					moreAppsAd.subtitle.text = GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].subtitleEN;
				}
				else if(selectedLanguage == SupportedLanguage.Spanish){
					moreAppsAd.title.text = GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].titleES;
					moreAppsAd.subtitle.text = GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].subtitleES;
				}
				else if(selectedLanguage == SupportedLanguage.Portuguese){
					moreAppsAd.title.text = GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].titleBR;
					moreAppsAd.subtitle.text = GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].subtitleBR;
				}

				// Set URL
				if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor){
					moreAppsAd.AppLink = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?pt=PROVIDER_TOKEN&ct=MoreAppsPopup-"+GameManager.instance.appDefinition.appNameID+"&id=" + GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].iosAppId +"&mt=8";
				}
				else if(Application.platform == RuntimePlatform.Android){
					moreAppsAd.AppLink = "market://details?id=" + GameManager.instance.adBundleLoader.loadedMoreAppsAssetBundle.moreAppsUnits[i].androidAppId;
				}

				// Show new badge if this is the first item on the list
				if(i == 0){
					moreAppsAd.newBadge.SetActive(true);
				}else{
					moreAppsAd.newBadge.SetActive(false);
				}
			}
		}

		CalculateScrollBounds();

		isAdLoaded = true;
	}

	void CalculateScrollBounds(){
		// Calculate Scrolls
		int appsToShow = 0;
		for(int i=0; i < adsGroup.childCount; i++){
			if(adsGroup.GetChild(i).gameObject.activeSelf){
				appsToShow += 1;
			}
		}
		// Default 1 Row
		float rows = 1f;
		// Landscape rows: up to 3 apps take 1, 4 to 6 take 2, 7 to 9 take 3, and 10 or more stay
		// at 4.
		if(appsToShow > 9){
			rows = 4f;
		}else if(appsToShow > 6){
			rows = 3f;
		}else if(appsToShow > 3){
			rows = 2f;
		}
		float widthPad = 40f;
		Vector2 multiRowSize = new Vector2(1900f, 820f * rows + widthPad);
		// 1 Cols * X Rows
		if(Screen.height > Screen.width){
			widthPad = 50f;
			multiRowSize = new Vector2(1120f, 410f * appsToShow + widthPad);
		}
		adsGroup.sizeDelta = multiRowSize;
	}
}
