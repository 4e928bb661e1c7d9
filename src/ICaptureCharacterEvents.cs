public interface ICaptureCharacterEvents{
    /// <summary>
	/// Called when OnTouchDetectorDown is called and interactable tag is "CHARACTER".
	/// </summary>
    void OnCharacterCaptured(Interactable interactable);

    /// <summary>
    /// Called when the character in "ObjectsInHand" becomes null
    /// </summary>
    void OnCharacterReleased(Interactable interactable);

    /// <summary>
    /// Called when Touch Detector is tapped (but not dropped) and interactable tag is "CHARACTER".
    /// </summary>
    /// <param name="interactable">Interactable.</param>
    void OnTouchDetectorTap(Interactable interactable);

    /// <summary>
    /// Called when an interactable that is not a character is captured.
    /// </summary>
    bool OnOtherInteractableCaptured(Interactable interactable);

    /// <summary>
    /// Called on OnTouchDetectorMove, when is not dragging a character
    /// </summary>
    void OnDragWithoutCapturedCharacter(Interactable interactable);

    /// <summary>
    /// Called on OnTouchDetectorMove, when is dragging a character and an wearable over it
    /// </summary>
    void OnDragCharacterOver(Interactable interactable);

    /// <summary>
    /// Called on OnTouchDetectorMove, when drop a clothes over a character
    /// </summary>
    void OnDragCharacterExit(Interactable interactable);
}
