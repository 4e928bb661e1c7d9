/*
 * Slides a button group onto the title screen and wiggles its icon every few seconds. Start
 * subscribes to the game's state-change event and parks the group at y=480. Entering GameTitle
 * activates the object and starts StartAnimatingIcon, which waits for the ad bundle, sets the icon
 * once, slides the group to y=0 and begins the AnimateIcon loop. Playing and Intro deactivate the
 * object, which also halts its coroutines, so the loop restarts on the next return to the title.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZenraNia;
using UnityEngine.UI;
using DG.Tweening;

public class MoreAppsButton : MonoBehaviour {

	// UI Elements
	public Canvas moreAppsButtonCanvas;
	public RectTransform moreAppsButtonGroup;
	public RectTransform iconTransform;
	public Image iconImage;

	// Private Vars
	WaitForSeconds animationDelay3secs;
	WaitForSeconds animationDelay5secs;
	MoreAppsUnit moreAppsUnit;
	bool isAdLoaded;

	Vector3 rotateToLeft = new Vector3(0, 0, -3);
	Vector3 rotateToRight = new Vector3(0, 0, 3);
	Vector3 scaleToSmall = new Vector3(0.8f, 0.8f, 0.8f);
	Vector3 scaleToBig = new Vector3(1.2f, 1.2f, 1.2f);
	/// <summary>
	/// Length in seconds of each rotate or scale step; every wiggle delay in AnimateIcon is a
	/// multiple of it.
	/// </summary>
	float timeInterval = 0.1f;
	/// <summary>
	/// Delay before the slide-in: 1.5s the first time, then set to 0.2s for every later appearance.
	/// </summary>
	float showButtonDelay = 1.5f;

	void Start(){
		GameManager.instance.gameStateChanged += OnGameStateChanged;

		// Reset Animation
		iconTransform.localRotation = Quaternion.Euler(Vector3.zero);
		iconTransform.localScale = Vector3.one;
		Vector2 startPos = moreAppsButtonGroup.anchoredPosition;
		startPos.y = 480;
		moreAppsButtonGroup.anchoredPosition = startPos;

		animationDelay3secs = new WaitForSeconds(3f);
		animationDelay5secs = new WaitForSeconds(5f);
	}

	void OnGameStateChanged(){
		switch (GameManager.instance.gameState)
		{
			case GameState.GameTitle:
				this.gameObject.SetActive(true);
				StartCoroutine(StartAnimatingIcon());
				break;
			case GameState.Playing:
				this.gameObject.SetActive(false);
				break;
			case GameState.Intro:
				this.gameObject.SetActive(false);
				break;
		}
	}

	IEnumerator StartAnimatingIcon(){

		// Polls once per frame; the state check after it drops the run if the title screen was
		// left while waiting.
		while(!GameManager.instance.adBundleLoader.isAdBundleLoaded){
			yield return null;
		}
		if(GameManager.instance.gameState != GameState.GameTitle){
			yield break;
		}

		moreAppsButtonCanvas.gameObject.SetActive(true);

		// Load Content If is not Loaded
		if(!isAdLoaded)
		{
			moreAppsUnit = GameManager.instance.adBundleLoader.GetMoreAppsUnitForButton();
			iconImage.sprite = moreAppsUnit.icon;
			isAdLoaded = true;
		}

		// Both positions keep the current x; only y changes, from 480 down to 0.
		Vector2 startAnchoredPos = moreAppsButtonGroup.anchoredPosition;
		startAnchoredPos.y = 480;

		Vector2 endAnchoredPos = moreAppsButtonGroup.anchoredPosition;
		endAnchoredPos.y = 0;

		moreAppsButtonGroup.anchoredPosition = startAnchoredPos;
		moreAppsButtonGroup
			.DOAnchorPos(endAnchoredPos, 0.4f, false)
			.SetEase(Ease.OutQuint)
			.SetDelay(showButtonDelay);
		showButtonDelay = 0.2f;

		StartCoroutine(AnimateIcon(animationDelay3secs));
	}

	/// <summary>
	/// Each pass queues all tweens at once: 0.1s rotations start at 0, 0.2, 0.3 and so on up to
	/// 0.8s, the last one returning to zero, while scale goes to 0.8 at 0, 1.2 at 0.3s and back to
	/// 1 at 0.9s. The pass then schedules itself 5s later, and the chain ends on the first pass
	/// that finds the object inactive.
	/// </summary>
	IEnumerator AnimateIcon(WaitForSeconds waitTime){
		yield return waitTime;
		if(gameObject.activeInHierarchy){
			iconTransform.DOLocalRotate(rotateToLeft, timeInterval).SetEase(Ease.Linear);
			iconTransform.DOLocalRotate(rotateToRight, timeInterval).SetEase(Ease.Linear).SetDelay(timeInterval * 2);
			iconTransform.DOLocalRotate(rotateToLeft, timeInterval).SetEase(Ease.Linear).SetDelay(timeInterval * 3);
			iconTransform.DOLocalRotate(rotateToRight, timeInterval).SetEase(Ease.Linear).SetDelay(timeInterval * 4);
			iconTransform.DOLocalRotate(rotateToLeft, timeInterval).SetEase(Ease.Linear).SetDelay(timeInterval * 5);
			iconTransform.DOLocalRotate(rotateToRight, timeInterval).SetEase(Ease.Linear).SetDelay(timeInterval * 6);
			iconTransform.DOLocalRotate(rotateToLeft, timeInterval).SetEase(Ease.Linear).SetDelay(timeInterval * 7);
			iconTransform.DOLocalRotate(Vector3.zero, timeInterval).SetEase(Ease.Linear).SetDelay(timeInterval * 8);

			iconTransform.DOScale(scaleToSmall, timeInterval).SetEase(Ease.Linear);
			iconTransform.DOScale(scaleToBig, timeInterval).SetEase(Ease.Linear).SetDelay(timeInterval * 3);
			iconTransform.DOScale(Vector3.one, timeInterval).SetEase(Ease.Linear).SetDelay(timeInterval * 9);

			StartCoroutine(AnimateIcon(animationDelay5secs));
		}
	}
}
