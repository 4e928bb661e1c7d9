/*
 * Holds the scene's sound clips, set in the Inspector; popups reach CloseWindow and
 * ParentalGateWrongButton through SceneSound.instance.
 */
using UnityEngine;
using ZenraNia;

public class SceneSound : Singleton<SceneSound> {
    public AudioClip OpenWindow;
    public AudioClip ParentalGateWrongButton;
    public AudioClip ChangeRoom;
    public AudioClip GenericButton;
    public AudioClip CloseWindow;
}
