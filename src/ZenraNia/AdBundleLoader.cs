using System.Collections;
using System.Text.Json;
using Services;
using UnityEngine;

namespace ZenraNia {
    /// <summary>
    /// Loads the more-apps bundle from the app definition's address. isAdBundleLoaded turns true only
    /// once a bundle has been read; a missing or broken one leaves it false.
    /// </summary>
    public class AdBundleLoader : MonoBehaviour {
        public bool isAdBundleLoaded;
        public MoreAppsAssetBundle loadedMoreAppsAssetBundle;

        void Start() {
            StartCoroutine(LoadAdBundle());
        }

        IEnumerator LoadAdBundle() {
            AdServerRequest request = AdServer.Get(GameManager.instance.appDefinition.moreAppsBundleURL);
            while (!request.isDone) {
                yield return null;
            }
            MoreAppsAssetBundle bundle = request.error == null ? Read(request.text) : null;
            if (bundle == null || bundle.moreAppsUnits == null) {
                Debug.Log("More apps bundle not loaded: " + (request.error ?? "unreadable bundle"));
                yield break;
            }
            foreach (MoreAppsUnit unit in bundle.moreAppsUnits) {
                // The bundle carries no art here: each icon is a blank placeholder.
                unit.icon = new Sprite(unit.id + "_icon");
            }
            loadedMoreAppsAssetBundle = bundle;
            isAdBundleLoaded = true;
        }

        static MoreAppsAssetBundle Read(string json) {
            try {
                return JsonSerializer.Deserialize<MoreAppsAssetBundle>(json, new JsonSerializerOptions { IncludeFields = true });
            } catch (JsonException) {
                return null;
            }
        }

        /// <summary>
        /// The first app of the bundle other than this one.
        /// </summary>
        public MoreAppsUnit GetMoreAppsUnitForButton() {
            foreach (MoreAppsUnit unit in loadedMoreAppsAssetBundle.moreAppsUnits) {
                if (unit.id != GameManager.instance.appDefinition.appNameID) {
                    return unit;
                }
            }
            return null;
        }
    }
}
