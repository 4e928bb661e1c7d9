using UnityEngine;

/// <summary>
/// The animation part of a character: the animation that it plays and whether its eyes are normal.
/// </summary>
public class CharacterAnimationController : MonoBehaviour {
    public CharacterAnimation currentAnimation;
    public bool eyesNormal;

    public void ShowAnimation(CharacterAnimation animation) {
        currentAnimation = animation;
        Debug.Log(name + " plays " + animation);
    }

    public void ShowEyesNormal() {
        eyesNormal = true;
    }
}
