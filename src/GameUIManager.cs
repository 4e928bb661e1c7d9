/*
 * Drives the in-game UI around room changes, the title screen, the intro bars and the
 * buy-full-version panel. Start subscribes to GameManager's state-change event and applies the
 * current state once, which hides or shows the menu button and arrows. A flag throttles room taps;
 * a one-second tween sequence clears it. The room number then decides whether the panel slides in,
 * scrolls its screenshots or slides back out. isShowingFullVersion tracks whether that panel is
 * up. isFirstTime sends the first Play tap into the intro.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZenraNia;
using System;

public class GameUIManager : Singleton<GameUIManager> {

    #region Variables
    [Header("View Elements")]
    public GameObject MenuButton;
    public GameObject LeftArrow;
    public GameObject RightArrow; 

    [Header("View Windows")]
    public GameObject GameTitleGroup;

    [Header("Full Version")]
    public GameObject BuyFullVersionGroup;
    public Text BuyButtonText;
    public RectTransform ScreenshotsGroup;
    public BuyFullVersionController BuyFullVersionController;

    [Header("Game Intro")]
    public Introduction Introduction;
    public GameObject GameIntroGroup;
    public RectTransform GameIntroLowerBar;
    public RectTransform GameIntroUpperBar;

    bool isMovingRooms;
    bool isShowingBlur;
    bool isShowingBackground;
    bool isShowingFullVersion;

    bool isFirstTime = true;
    #endregion

    #region Unity methods
    void Awake() {
        MenuButton.SetActive(false);
        GameTitleGroup.SetActive(false);
        BuyFullVersionGroup.SetActive(false);
        GameIntroGroup.SetActive(false);
    }

    void Start() {
        GameManager.instance.gameStateChanged += OnGameStateChanged;
        OnGameStateChanged();
    }
    #endregion

    #region public methods
    public void OnTapChangeRoomButton(int direction) {
        if (isMovingRooms) {
            return;
        }
        isMovingRooms = true;

        GameManager.instance.soundKit.PlayClip(SceneSound.instance.ChangeRoom, SoundKitChannel.SFX_CHANNEL);

        // The flag clears after one second whatever the room change does; until then
        // OnTapChangeRoomButton returns early.
        Sequence mySequence = DOTween.Sequence();
        mySequence.AppendInterval(1);
        mySequence.AppendCallback(() => { isMovingRooms = false; });

        SceneController.instance.ChangeRoom(direction);

        SetDirectionArrows();

        int roomNumber = SceneController.instance.GetActualRoomNumber();
        // Rooms run from 0 to 6. When the app is not the full version, moving past room 2 checks
        // whether to show the panel and moving back to 2 or lower checks whether to hide it.
        if (roomNumber > 2 && !GameManager.instance.appDefinition.isFullVersion) {
            CheckIfShowFullVersionAd();
        } else if(roomNumber <= 2 && !GameManager.instance.appDefinition.isFullVersion) {
            CheckIfHideFullVersionAd();
        }
    }   
    public void CheckIfShowFullVersionAd() {
        int roomNumber = SceneController.instance.GetActualRoomNumber();
        // The panel slides in only on entering room 3 while hidden. While it is up, rooms 3 to 6
        // scroll the screenshot strip one 1560-wide page per room past 3, e.g. room 5 moves it to
        // x = -3120.
        if (roomNumber == 3 && !isShowingFullVersion) {
            isShowingFullVersion = true;
            BuyButtonText.text = GameManager.instance.storeKit.GetProductPrice(GameManager.instance.appDefinition.inAppId);
            BuyFullVersionController.ShowBuyFullVersionBackground();
            BuyFullVersionGroup.SetActive(true);
            // The panel starts 3000 units to the right and tweens to 0 over one second. The blur
            // appears only when it arrives, while the menu button slides to -3000 at the same
            // time.
            BuyFullVersionGroup.transform.localPosition = new Vector3(3000, 0, 0);
            BuyFullVersionGroup.transform.DOLocalMoveX(0, 1).SetEase(Ease.InOutQuad).OnComplete(UIController.instance.ShowBlur);
            MenuButton.GetComponent<RectTransform>().DOAnchorPosX(-3000, 1).SetEase(Ease.InOutQuad);
        }
        else if (roomNumber > 2 && isShowingFullVersion) {
            ScreenshotsGroup.DOLocalMoveX(-1560 * (roomNumber - 3), 1).SetEase(Ease.InOutQuad);
        }
    }
    public void CheckIfHideFullVersionAd() {
        int roomNumber = SceneController.instance.GetActualRoomNumber();
        // Acts only when below room 3 with the panel up; the menu button returns to x = 160.
        if (roomNumber < 3 && isShowingFullVersion) {
            BuyFullVersionController.HideBuyFullVersionBackground();
            UIController.instance.HideBlur();
            isShowingFullVersion = false;
            BuyFullVersionGroup.transform.DOLocalMoveX(3000, 1).SetEase(Ease.InOutQuad).OnComplete(() => { BuyFullVersionGroup.SetActive(false); });
            MenuButton.GetComponent<RectTransform>().DOAnchorPosX(160, 1).SetEase(Ease.InOutQuad);
        }
    }

    public void OnTapOnPlayButton() {
        // OnGameStateChanged clears isFirstTime when the Intro state arrives, so later taps play a
        // click and go straight to Playing.
        if (isFirstTime) {
            GameManager.instance.SetGameState(GameState.Intro);
        }
        else {
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.GenericButton, SoundKitChannel.SFX_CHANNEL);
            GameManager.instance.SetGameState(GameState.Playing);
        }
    }
    public void OnTapOnHomeButton() {
        GameManager.instance.soundKit.PlayClip(SceneSound.instance.CloseWindow, SoundKitChannel.SFX_CHANNEL);
        GameManager.instance.SetGameState(GameState.GameTitle);
    }
    public void OnTapOnParentalControlButton() {
        UIController.instance.parentalGate.Show("ParentalControl", UIController.instance.parentalControl.Show);
    }

    public void HideMenuButtonForIntroduction() {
        MenuButton.SetActive(false);
    }

    public void HideGameTitle() {
        MenuButton.SetActive(true);
        // Arrows are only switched on here, left skipped in room 0 and right in room 6; an arrow
        // that is already active is not hidden.
        if (SceneController.instance.GetActualRoomNumber() != 0) {
            LeftArrow.SetActive(true);
        }
        if (SceneController.instance.GetActualRoomNumber() != 6) {
            RightArrow.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike CheckIfHideFullVersionAd this ignores the room number, and it also reactivates the
    /// menu button.
    /// </summary>
    public void HideBuyFullVersion() {
        if (isShowingFullVersion) {
            UIController.instance.HideBlur();
            MenuButton.SetActive(true);
            isShowingFullVersion = false;
            BuyFullVersionController.HideBuyFullVersionBackground();
            BuyFullVersionGroup.transform.DOLocalMoveX(3000, 1).SetEase(Ease.InOutQuad).OnComplete(() => { BuyFullVersionGroup.SetActive(false); });
            MenuButton.GetComponent<RectTransform>().DOAnchorPosX(160, 1).SetEase(Ease.InOutQuad);
        }

    }

    public void ShowGameIntroBars() {
        GameIntroGroup.SetActive(true);
        // Bars grow to full scale over half a second; HideGameIntroBars collapses their y scale
        // back to 0.
        GameIntroUpperBar.DOScale(new Vector3(1, 1, 1), .5f).SetEase(Ease.InOutQuint);
        GameIntroLowerBar.DOScale(new Vector3(1, 1, 1), .5f).SetEase(Ease.InOutQuint);
    }
    public void HideGameIntroBars() {
        GameIntroUpperBar.DOScale(new Vector3(1, 0, 1), .5f).SetEase(Ease.InOutQuint);
        // Only the lower bar's completion runs the follow-up, once both half-second tweens finish:
        // it notifies GameDelegate, hides the group and switches to Playing.
        GameIntroLowerBar.DOScale(new Vector3(1, 0, 1), .5f).SetEase(Ease.InOutQuint).OnComplete(() => {
            GameDelegate.instance.OnGameStartedAfterIntroduction();
            GameIntroGroup.SetActive(false);
            GameManager.instance.SetGameState(GameState.Playing);
        });
    }
    #endregion

    #region private methods
    void SetDirectionArrows() {
        // Rooms 0 and 6 are the ends of the range, so only one arrow shows there; any other room
        // shows both.
        if (SceneController.instance.GetActualRoomNumber() == 0) {
            LeftArrow.SetActive(false);
            RightArrow.SetActive(true);
        }
        else if (SceneController.instance.GetActualRoomNumber() == 6) {
            LeftArrow.SetActive(true);
            RightArrow.SetActive(false);
        }
        else {
            LeftArrow.SetActive(true);
            RightArrow.SetActive(true);
        }
    }
    #endregion

    #region delegate methods
    void OnGameStateChanged() {
        switch (GameManager.instance.gameState) {
            case GameState.Intro: {
                    isFirstTime = false;
                    break;
                }
            // Paused leaves the UI as it is.
            case GameState.Paused: {
                    break;
                }
            case GameState.GameTitle: {
                    MenuButton.SetActive(false);
                    LeftArrow.SetActive(false);
                    RightArrow.SetActive(false);
                    break;
                }
            case GameState.Playing: {
                    SetDirectionArrows();
                    break;
                }
        }
    }
    #endregion
}
