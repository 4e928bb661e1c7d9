/*
 * Serializable record pairing an app id with an ad sprite and name.
 */
using UnityEngine;

[System.Serializable]
public struct FullScreenAd{
    public string appId;
    public Sprite adSprite;
    public string adName;
}
