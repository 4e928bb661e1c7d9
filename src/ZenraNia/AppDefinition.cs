namespace ZenraNia {
    /// <summary>
    /// The app's names in the stores, its full-version product and the address of the more-apps
    /// bundle. isFullVersion is set by the store kit alone, when the product is owned.
    /// </summary>
    [System.Serializable]
    public class AppDefinition {
        public string appNameID;
        public string appID;
        public string inAppId;
        public string moreAppsBundleURL;

        public bool isFullVersion { get; internal set; }
    }
}
