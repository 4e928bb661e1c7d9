using ZenraNia;

/// <summary>
/// Runs the game flow on the state changes: the title shows on GameTitle, the introduction plays on
/// Intro, and on Playing the title goes and the menu button and arrows show.
/// </summary>
public class GameDelegate : Singleton<GameDelegate> {
    public GameTitleController gameTitleController;
    public CharacterSelectionDockSlider dockSlider;

    void Start() {
        GameManager.instance.gameStateChanged += OnGameStateChanged;
    }

    void OnGameStateChanged() {
        switch (GameManager.instance.gameState) {
            case GameState.GameTitle:
                gameTitleController.Show();
                break;
            case GameState.Intro:
                GameUIManager.instance.Introduction.StartIntroduction();
                break;
            case GameState.Playing:
                gameTitleController.gameObject.SetActive(false);
                GameUIManager.instance.HideGameTitle();
                break;
        }
    }

    public void OnGameStartedAfterIntroduction() {
        dockSlider.ShowDockAfterIntroduction();
        GameUIManager.instance.HideGameTitle();
    }
}
