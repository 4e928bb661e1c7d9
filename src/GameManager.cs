using System;
using System.Collections;
using UnityEngine;
using ZenraNia;

/// <summary>
/// The start of the game: it holds the game state and the kits. The game waits in Paused until one
/// frame after this script's start, when every other script has subscribed, and then enters GameTitle.
/// </summary>
public class GameManager : Singleton<GameManager> {
    public GameState gameState = GameState.Paused;
    public event Action gameStateChanged;

    public SoundKit soundKit;
    public LanguageKit languageKit = new LanguageKit();
    public AnalyticsKit analyticsKit = new AnalyticsKit();
    public StoreKit storeKit = new StoreKit();
    public AppDefinition appDefinition = new AppDefinition();
    public AdBundleLoader adBundleLoader;

    void Awake() {
        soundKit = GetComponent<SoundKit>();
        adBundleLoader = GetComponent<AdBundleLoader>();
    }

    IEnumerator Start() {
        yield return null;
        SetGameState(GameState.GameTitle);
    }

    public void SetGameState(GameState state) {
        gameState = state;
        Debug.Log("Game state: " + state);
        if (gameStateChanged != null) {
            gameStateChanged();
        }
    }
}
