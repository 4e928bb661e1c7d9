/// <summary>
/// Body parts of a character, with NONE when none applies.
/// </summary>
public enum CharacterBodyPart{
    NONE, LEFTARM, RIGHTARM, HEAD, BODY
}
