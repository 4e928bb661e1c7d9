/*
 * Builds the whole game hierarchy in code and keeps a lookup of every object by name. Build clears
 * the lookup and makes an inactive Scene root. It then adds the cameras, the manager, the rooms,
 * the effects and the UI, in an order where each step can Find or reference what earlier steps
 * made, and activates the root last. Every object goes through Make, so Find can return any of
 * them by name until the next Build. Program calls Build once before replaying input, and Player
 * reaches objects only through Find.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ZenraNia;

/// <summary>
/// The game's scene, built in code as the Unity scene holds it: every object is made under an
/// inactive root and wired, then the root is activated, which wakes the scripts.
/// </summary>
public static class GameScene {
    /// <summary>
    /// Maps each name to the object that Make created with it; a repeated name replaces the earlier
    /// entry, so loop-made names carry an index suffix (Room3, AppIcon3, Answer2).
    /// </summary>
    static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    public static GameObject Find(string name) {
        // Returns null for a name not made in the current build, which Player.UnderPointer treats
        // as nothing under the pointer.
        return objects.TryGetValue(name, out GameObject found) ? found : null;
    }

    public static void Build() {
        PlayerLoop.Reset();
        // Cleared before anything is made, so a second Build cannot leave lookups pointing at
        // objects of the previous scene.
        objects.Clear();
        GameObject scene = Make("Scene", null);
        // While the root is inactive, AddComponent runs no Awake or Start, so fields assigned
        // below are in place before any script wakes; for example, CharacterSelectionButton.Awake
        // reads the view and detector that BuildDock assigns after adding it.
        scene.SetActive(false);

        GameObject mainCamera = Make("MainCamera", scene);
        // Set here because InteractableDragAndDrop projects each drag position through
        // Camera.main.
        Camera.main = Add<Camera>(mainCamera);
        CameraController2D cameraFit = Add<CameraController2D>(mainCamera);
        cameraFit.CameraPosition_Phone = new Vector3(0, 1, -10);
        cameraFit.CameraPosition_Tablet = new Vector3(0, 1, -11);
        GameObject uiCamera = Make("UICamera", scene);
        Add<Camera>(uiCamera).orthographic = true;
        Add<CameraController2D>(uiCamera);
        Add<LocateInEdge2D>(Make("Logo", scene)).AdjustProperties = new[] {
            new LocateInEdge2D.EdgesToLocate { ToEdge = LocateInEdge2D.Edges.Left, Desviation = 1.5f },
            new LocateInEdge2D.EdgesToLocate { ToEdge = LocateInEdge2D.Edges.Top, Desviation = -1f }
        };

        GameObject managerObject = Make("GameManager", scene);
        Add<SoundKit>(managerObject);
        Add<AdBundleLoader>(managerObject);
        // appDefinition comes from GameManager's field initializer, so it exists as soon as the
        // component is added and can be filled in before activation.
        AppDefinition app = Add<GameManager>(managerObject).appDefinition;
        app.appNameID = "dollhouse";
        app.appID = "com.kidgames.dollhouse";
        app.inAppId = "com.kidgames.dollhouse.fullversion";
        app.moreAppsBundleURL = "http://localhost/moreapps/bundle.json";

        SceneSound sounds = Add<SceneSound>(Make("SceneSound", scene));
        sounds.OpenWindow = new AudioClip("OpenWindow");
        sounds.ParentalGateWrongButton = new AudioClip("ParentalGateWrongButton");
        sounds.ChangeRoom = new AudioClip("ChangeRoom");
        sounds.GenericButton = new AudioClip("GenericButton");
        sounds.CloseWindow = new AudioClip("CloseWindow");

        GameObject rooms = Make("Rooms", scene);
        Add<SceneController>(rooms);
        // Seven rooms, Room0 to Room6, spaced 20 units apart on x, so Room3 sits at (60, 0, 0);
        // their names must exist before BuildDock and BuildLaundryRoom look them up.
        for (int i = 0; i < 7; i++) {
            GameObject room = Make("Room" + i, rooms);
            room.transform.localPosition = new Vector3(20 * i, 0, 0);
            Add<Room>(room).RoomNumber = i;
        }

        EffectsController effects = Add<EffectsController>(Make("Effects", scene));
        effects.TapParticles = Pool("TapParticles", effects.gameObject);
        effects.DustParticles = Pool("DustParticles", effects.gameObject);
        effects.SuccessParticles = Pool("SuccessParticles", effects.gameObject);

        // Everything under the canvas is made with isUI true so it carries a RectTransform, which
        // RectOf and the casts below rely on.
        GameObject canvas = Make("Canvas", scene, true);
        Add<Canvas>(canvas);
        UIController uiController = Add<UIController>(Make("UIController", canvas, true));
        uiController.genericButton = new AudioClip("genericButton");
        uiController.openWindowClip = new AudioClip("openWindowClip");
        uiController.blur = Make("Blur", canvas, true);
        // The blur, parental gate and parental control each end their setup inactive, so they stay
        // hidden after the root is activated.
        uiController.blur.SetActive(false);
        uiController.parentalGate = BuildParentalGate(canvas);
        uiController.parentalControl = BuildParentalControl(canvas);

        GameObject gameUI = Make("GameUI", canvas, true);
        GameUIManager ui = Add<GameUIManager>(gameUI);
        ui.Introduction = Add<Introduction>(gameUI);
        ui.MenuButton = Button("HomeButton", gameUI, ui.OnTapOnHomeButton);
        // Both arrows share one handler, passing a room step of -1 or 1.
        ui.LeftArrow = Button("LeftArrow", gameUI, () => ui.OnTapChangeRoomButton(-1));
        ui.RightArrow = Button("RightArrow", gameUI, () => ui.OnTapChangeRoomButton(1));

        ui.GameTitleGroup = Make("GameTitleGroup", gameUI, true);
        GameTitleController title = Add<GameTitleController>(ui.GameTitleGroup);
        title.Smoke1Image = Picture("Smoke1", ui.GameTitleGroup);
        title.Smoke1Transform = RectOf(title.Smoke1Image);
        title.Smoke2Image = Picture("Smoke2", ui.GameTitleGroup);
        title.Smoke2Transform = RectOf(title.Smoke2Image);
        title.SweetTransform = RectOf(Picture("Sweet", ui.GameTitleGroup));
        title.HomeTransform = RectOf(Picture("HomeTitle", ui.GameTitleGroup));
        title.StoriesImage = Picture("Stories", ui.GameTitleGroup);
        title.StoriesTransform = RectOf(title.StoriesImage);
        GameObject playButton = Button("PlayButton", ui.GameTitleGroup, ui.OnTapOnPlayButton);
        Add<PlayButton>(playButton);
        // Button has already added an Image to the play button, so GetComponent finds it.
        title.ButtonPlayImage = playButton.GetComponent<Image>();
        title.ButtonPlayTransform = RectOf(title.ButtonPlayImage);
        Button("ParentsButton", ui.GameTitleGroup, ui.OnTapOnParentalControlButton);

        ui.BuyFullVersionGroup = Make("BuyFullVersionGroup", gameUI, true);
        ui.BuyFullVersionController = Add<BuyFullVersionController>(ui.BuyFullVersionGroup);
        ui.BuyFullVersionController.background = Picture("OfferBackground", ui.BuyFullVersionGroup);
        // Alpha starts at 0, so the background stays invisible until ShowBuyFullVersionBackground
        // fades it to 1.
        ui.BuyFullVersionController.background.color = new Color(1, 1, 1, 0);
        ui.ScreenshotsGroup = (RectTransform)Make("Screenshots", ui.BuyFullVersionGroup, true).transform;
        ui.BuyButtonText = Label("BuyButtonText", Button("BuyButton", ui.BuyFullVersionGroup, ui.BuyFullVersionController.OnTapBuyButton));

        ui.GameIntroGroup = Make("GameIntroGroup", gameUI, true);
        ui.GameIntroUpperBar = RectOf(Picture("IntroUpperBar", ui.GameIntroGroup));
        ui.GameIntroLowerBar = RectOf(Picture("IntroLowerBar", ui.GameIntroGroup));
        // A y scale of 0 collapses both intro bars flat until something scales them up.
        ui.GameIntroUpperBar.localScale = ui.GameIntroLowerBar.localScale = new Vector3(1, 0, 1);

        // The popup is built first because the icon button's click listener is bound to this popup
        // instance's Show.
        MoreAppsPopup popup = BuildMoreAppsPopup(canvas);
        GameObject moreAppsObject = Make("MoreAppsButton", canvas, true);
        MoreAppsButton moreApps = Add<MoreAppsButton>(moreAppsObject);
        GameObject moreAppsCanvas = Make("MoreAppsCanvas", moreAppsObject, true);
        moreApps.moreAppsButtonCanvas = Add<Canvas>(moreAppsCanvas);
        GameObject moreAppsGroup = Make("MoreAppsGroup", moreAppsCanvas, true);
        moreApps.moreAppsButtonGroup = (RectTransform)moreAppsGroup.transform;
        moreApps.iconImage = Button("MoreAppsIcon", moreAppsGroup, popup.Show).GetComponent<Image>();
        moreApps.iconTransform = RectOf(moreApps.iconImage);
        // The more-apps canvas and its icon start hidden.
        moreAppsCanvas.SetActive(false);

        GameDelegate flow = Add<GameDelegate>(Make("GameDelegate", scene));
        flow.gameTitleController = title;
        // BuildDock and BuildLaundryRoom run after the rooms exist, since both place objects into
        // rooms found by name.
        flow.dockSlider = BuildDock(mainCamera);
        BuildLaundryRoom(Find("Room1"));

        // Activation wakes every script whose parents are all active; the panels deactivated above
        // stay asleep until they are turned on.
        scene.SetActive(true);
    }

    static ParentalGate BuildParentalGate(GameObject canvas) {
        GameObject gateObject = Make("ParentalGate", canvas, true);
        Add<CanvasGroup>(gateObject);
        ParentalGate gate = Add<ParentalGate>(gateObject);
        gate.questionText = Label("GateQuestion", gateObject);
        gate.answerTexts = new Text[3];
        for (int i = 0; i < gate.answerTexts.Length; i++) {
            // A copy per iteration: the lambdas would otherwise share i and, after the loop, all
            // call OnTapAnswerButton(3).
            int index = i;
            gate.answerTexts[i] = Label("Answer" + i + "Text", Button("Answer" + i, gateObject, () => gate.OnTapAnswerButton(index)));
        }
        gateObject.SetActive(false);
        return gate;
    }

    static ParentalControl BuildParentalControl(GameObject canvas) {
        GameObject panelObject = Make("ParentalControl", canvas, true);
        ParentalControl panel = Add<ParentalControl>(panelObject);
        panel.parentalControlCanvasGroup = Add<CanvasGroup>(panelObject);
        panel.soundPreferenceBackground = Picture("SoundKnobBackground", panelObject);
        panel.soundPreferenceKnob = RectOf(Picture("SoundKnob", panelObject));
        panel.musicPreferenceBackground = Picture("MusicKnobBackground", panelObject);
        panel.musicPreferenceKnob = RectOf(Picture("MusicKnob", panelObject));
        (string, UnityAction)[] buttons = {
            ("SoundButton", panel.OnTapSoundButton), ("MusicButton", panel.OnTapMusicButton),
            ("LanguageButton", panel.OnTapLanguageButton), ("RateButton", panel.OnTapRateButton),
            ("ContactButton", panel.OnContactButtonTap), ("NewsletterButton", panel.OnNewsletterButtonTap),
            ("FacebookButton", panel.OnTapFacebookButton), ("TwitterButton", panel.OnTapTwitterButton),
            ("YoutubeButton", panel.OnTapYoutubeButton), ("RestoreButton", panel.OnTapRestoreButton),
            ("CloseButton", panel.OnTapCloseButton)
        };
        // Each of the eleven pairs becomes an image button on the panel wired to its handler; none
        // of them is stored on the panel.
        foreach ((string name, UnityAction onClick) in buttons) {
            Button(name, panelObject, onClick);
        }
        panelObject.SetActive(false);
        return panel;
    }

    static MoreAppsPopup BuildMoreAppsPopup(GameObject canvas) {
        GameObject popupObject = Make("MoreAppsPopup", canvas, true);
        MoreAppsPopup popup = Add<MoreAppsPopup>(popupObject);
        popup.moreAppsPopupCanvasGroup = Add<CanvasGroup>(popupObject);
        popup.moreAppsRectTransform = (RectTransform)popupObject.transform;
        GameObject adsGroup = Make("AdsGroup", popupObject, true);
        popup.adsGroup = (RectTransform)adsGroup.transform;
        for (int i = 0; i < 7; i++) {
            // Seven ad slots, App0 to App6, each with an icon, title, subtitle and new badge whose
            // names carry the slot index.
            GameObject slot = Make("App" + i, adsGroup, true);
            MoreAppsAd ad = Add<MoreAppsAd>(slot);
            ad.icon = Picture("AppIcon" + i, slot);
            ad.title = Label("AppTitle" + i, slot);
            ad.subtitle = Label("AppSubtitle" + i, slot);
            ad.newBadge = Make("NewBadge" + i, slot, true);
        }
        Button("MoreAppsCloseButton", popupObject, popup.OnTapCloseButton);
        popupObject.SetActive(false);
        return popup;
    }

    /// <summary>
    /// The dock hangs in front of the main camera, near the bottom of its view; its panel slides up to
    /// open. Baby, who is not in the free version, and Lucy stand in room 0, and Tom in room 1.
    /// </summary>
    static CharacterSelectionDockSlider BuildDock(GameObject mainCamera) {
        GameObject dockRoot = Make("DockRoot", mainCamera);
        // As a child of the main camera, the dock keeps this offset in the camera's local space.
        dockRoot.transform.localPosition = new Vector3(0, -2.6f, 5.5f);
        GameObject dockPanel = Make("DockPanel", dockRoot);
        GameObject sliderObject = Make("DockSlider", dockPanel);
        Add<BoxCollider>(sliderObject);
        CharacterSelectionDockSlider slider = Add<CharacterSelectionDockSlider>(sliderObject);
        slider.dockTransform = dockPanel.transform;
        slider.dragger = Make("Dragger", sliderObject).transform;

        GameObject dockObject = Make("CharacterDock", dockPanel);
        CharacterSelectionDock dock = Add<CharacterSelectionDock>(dockObject);
        slider.selectionDock = dock;
        // The slider and the dock point at each other; buttons reach the dock through
        // GetComponentInParent, so they must be made under CharacterButtons inside it.
        dock.slider = slider;
        dock.characterDetector = Add<BoxCollider>(dockObject);
        dock.charactersGroup = Make("CharacterButtons", dockObject).transform;
        dock.dockButton = Make("DockButton", dockObject).transform;
        dock.bottomRightAnchor = Make("BottomRightAnchor", dockObject).transform;
        dock.bottomAnchor = Make("BottomAnchor", dockObject).transform;

        string[] names = { "Baby", "Lucy", "Tom" };
        int[] roomNumbers = { 0, 0, 1 };
        for (int i = 0; i < names.Length; i++) {
            // Bodies stand at x = 3i - 3 in their room: Baby at -3 and Lucy at 0 in Room0, Tom at
            // 3 in Room1.
            Interactable body = Thing(names[i], Find("Room" + roomNumbers[i]), InteractableType.CHARACTER, new Vector3(3 * i - 3, 0, 0));
            // Character.Awake fetches this controller from the same body, and Character.Start
            // registers with the Room it is parented under.
            Add<CharacterAnimationController>(body.gameObject);
            GameObject buttonObject = Make("Button" + names[i], dock.charactersGroup.gameObject);
            // This is the collider that SetButtonEnabled toggles through GetComponent; the
            // detector lives on a child object so the two are not confused.
            Add<BoxCollider>(buttonObject);
            CharacterSelectionButton button = Add<CharacterSelectionButton>(buttonObject);
            button.originalCharacter = Add<Character>(body.gameObject);
            button.view = Make("View" + names[i], buttonObject).transform;
            button.detector = Add<BoxCollider>(Make("Detector" + names[i], buttonObject));
            // Only Baby is left out of the free version.
            button.isIncludedInFreeVersion = names[i] != "Baby";
        }
        return slider;
    }

    static void BuildLaundryRoom(GameObject room) {
        GameObject basket = Make("Basket", room);
        basket.transform.localPosition = new Vector3(4, 0, 0);
        Add<BoxCollider>(basket);
        LaundryBasket laundryBasket = Add<LaundryBasket>(basket);
        laundryBasket.ReceiverCluster = Add<ReceiverCluster>(basket);
        laundryBasket.BasketContent = Make("BasketContent", basket).transform;
        // The basket content starts at a quarter of its height.
        laundryBasket.BasketContent.localScale = new Vector3(1, 0.25f, 1);
        Thing("Sock", room, InteractableType.LAUNDRY_CLOTHES, new Vector3(-4, 0, 0));
        Thing("Shirt", room, InteractableType.LAUNDRY_CLOTHES, new Vector3(-2, 0, 0));
        Thing("Apple", room, InteractableType.FRUIT, new Vector3(2, 0, 0));
        GameObject balloon = Thing("Balloon", room, InteractableType.BALLOON, new Vector3(0, 3, 0)).gameObject;
        Add<UseGravityOnCollision>(balloon);
        Add<SetVelocityIfOnPlate>(balloon);
    }

    /// <summary>
    /// An interactable: its touch collider is on its own object, with the drag and drop, and its other
    /// two colliders on children.
    /// </summary>
    static Interactable Thing(string name, GameObject room, InteractableType type, Vector3 localPosition) {
        GameObject thing = Make(name, room);
        thing.transform.localPosition = localPosition;
        Interactable interactable = Add<Interactable>(thing);
        interactable.InteractableType = type;
        // The touch collider sits on the same object as InteractableDragAndDrop, so
        // Player.UnderPointer's collider check decides whether a drag can start;
        // Character.SetTouchDetectorsState turns it off for characters in the dock.
        interactable.TouchCollider = Add<BoxCollider>(thing);
        interactable.BetweenInteractablesCollider = Add<BoxCollider>(Make(name + "Body", thing));
        interactable.SurfaceCollider = Add<BoxCollider>(Make(name + "Surface", thing));
        interactable.Rigidbody = Add<Rigidbody>(thing);
        interactable.InteractableCluster = Add<InteractableCluster>(thing);
        Add<InteractableDragAndDrop>(thing);
        return interactable;
    }

    static GameObject Pool(string name, GameObject parent) {
        GameObject pool = Make(name, parent);
        // Two children per pool, named after it with an index, as TapParticles0 and TapParticles1.
        for (int i = 0; i < 2; i++) {
            Make(name + i, pool);
        }
        return pool;
    }

    static GameObject Make(string name, GameObject parent, bool isUI = false) {
        // UI objects need a RectTransform from creation; RectOf casts to it and throws for objects
        // made without isUI.
        GameObject made = isUI ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        made.transform.SetParent(parent == null ? null : parent.transform);
        // Reset after parenting, so a new object sits at its parent's origin until a caller moves
        // it.
        made.transform.localPosition = Vector3.zero;
        objects[name] = made;
        return made;
    }

    static T Add<T>(GameObject target) where T : Component {
        return target.AddComponent<T>();
    }

    static RectTransform RectOf(Component component) {
        return (RectTransform)component.transform;
    }

    static Image Picture(string name, GameObject parent) {
        return Add<Image>(Make(name, parent, true));
    }

    static Text Label(string name, GameObject parent) {
        return Add<Text>(Make(name, parent, true));
    }

    static GameObject Button(string name, GameObject parent, UnityAction onClick) {
        GameObject button = Make(name, parent, true);
        Add<Image>(button);
        // The Image added first is what callers fetch back with GetComponent<Image>, as the play
        // and more-apps buttons do.
        Add<Button>(button).onClick.AddListener(onClick);
        return button;
    }
}
