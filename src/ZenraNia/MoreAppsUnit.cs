using UnityEngine;

namespace ZenraNia {
    /// <summary>
    /// One app of the more-apps bundle; an empty store id means the app is not on that platform.
    /// </summary>
    [System.Serializable]
    public class MoreAppsUnit {
        public string id;
        public string androidAppId;
        public string iosAppId;
        public Sprite icon;
        public string titleEN, titleES, titleBR;
        public string subtitleEN, subtitleES, subtitleBR;
    }

    [System.Serializable]
    public class MoreAppsAssetBundle {
        public MoreAppsUnit[] moreAppsUnits;
    }
}
