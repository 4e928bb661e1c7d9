using Services;

namespace ZenraNia {
    /// <summary>
    /// Asks the billing service for prices, purchases and restores. The full version unlocks only when
    /// the service answers that the app's product is owned.
    /// </summary>
    public class StoreKit {
        public string GetProductPrice(string productId) {
            return BillingService.GetPrice(productId);
        }

        public void BuyProduct(string productId) {
            BillingService.Purchase(productId, paid => {
                if (paid) {
                    OnProductOwned(productId);
                }
            });
        }

        public void RestorePurchases() {
            BillingService.Restore(OnProductOwned);
        }

        void OnProductOwned(string productId) {
            AppDefinition appDefinition = GameManager.instance.appDefinition;
            if (productId != appDefinition.inAppId) {
                return;
            }
            appDefinition.isFullVersion = true;
            GameDelegate.instance.dockSlider.selectionDock.OnUserBoughtFullVersion();
            GameUIManager.instance.HideBuyFullVersion();
        }
    }
}
