/// <summary>
/// Game phases that GameUIManager switches its UI on.
/// </summary>
public enum GameState{
    Intro, GameTitle, Playing, Paused
}
