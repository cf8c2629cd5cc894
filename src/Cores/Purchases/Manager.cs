/*
 * Wraps Unity IAP for unlocking universes. Start registers one non-consumable product per
 * purchasable universe and initializes the store with this object as listener. BuyProductID starts
 * a purchase once the store is ready, and ProcessPurchase validates the receipt locally before
 * unlocking the matching universe. Failures are logged, and a purchase failure is shown on the
 * Switch menu when that menu is loaded.
 */
using Cores.Games;
using DesignPatterns;
using MenuBuilders;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace Cores.Purchases
{
    [Singleton(true)]
    public class Manager : Singleton<Manager>, IStoreListener
    {
        private Core core = null;

        ////

        private IStoreController storeController = null;
        private IExtensionProvider storeExtensionProvider = null;

        /// <summary>
        /// Ready only after OnInitialized has stored both store objects; until then, purchase calls
        /// just log and return.
        /// </summary>
        private bool isInitialized { get { return storeController != null && storeExtensionProvider != null; } }
        public bool IsInitialized { get { return isInitialized; } }

        ////

        public new void Awake() {

            base.Awake();

            core = Singleton<Core>.Instance;
        }

        public void Start()
        {
            // Products.GenerateList reads core.UniverseList, which Awake has already fetched,
            // since Awake runs before Start.
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProducts(Products.GenerateList(core.UniverseList));
            UnityPurchasing.Initialize(this, builder);
        }

        public void OnInitialized(IStoreController _storeController, IExtensionProvider _storeExtensionProvider) // Callback
        {
            storeController = _storeController;
            storeExtensionProvider = _storeExtensionProvider;
        }

        public void OnInitializeFailed(InitializationFailureReason error) // Callback
        {
            Debug.Log ("OnInitializeFailed");

            Debug.Log(error.ToString());
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _purchaseEventArgs) // Callback
        {
            bool validate = true;

            ////

            validate = false;

            // Receipts are checked against the store keys from the two tangle classes and this
            // app's identifier. The purchase counts only if some validated receipt names the
            // product that was bought; an invalid receipt throws and leaves it unvalidated.
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

            try {

                var result = validator.Validate(_purchaseEventArgs.purchasedProduct.receipt);

                foreach (var receipt in result) {

                    if (_purchaseEventArgs.purchasedProduct.definition.id == receipt.productID) {

                        validate = true;

                        break;
                    }
                }

            } catch (IAPSecurityException) {

                Debug.Log("Invalid receipt, not unlocking content");
            }

            ////

            if (validate)
            {
                // The bought product's definition selects the universe; if no universe sells that
                // product, nothing is unlocked.
                Universes.Data universeData = core.UniverseList.SearchByProduct(_purchaseEventArgs.purchasedProduct.definition);

                if (universeData != null)
                {
                    universeData.Unlock();
                } 
            }

            // Complete is returned whether or not validation passed, so the store marks the
            // transaction finished and will not deliver it again.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product _product, PurchaseFailureReason _purchaseFailureReason) // Callback
        {
            // The error text appears only when a Switch menu is loaded; otherwise the failure is
            // not shown.
            if (MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.MenuIsLoaded<Menus.Switch>())
            {
                Menus.Switch menu = MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.GetLoadedMenu<Menus.Switch>();

                menu.ErrorBuy("Purchase Failure :(" + "\n\n" + "<size=\"50\">" + "Reason \"" + _purchaseFailureReason.ToString() + "\"" + "</size>");
            }
        }

        public void BuyProductID(string _productId)
        {
            if (!isInitialized)
            {
                Debug.Log("IAP not initialized ...");

                return;
            }

            // WithID gives null for an unknown id, and availableToPurchase excludes products the
            // store could not offer.
            Product product = storeController.products.WithID(_productId);

            if (product != null && product.availableToPurchase)
            {   
                storeController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("Product not available to purchase ...");
            }
        }

        public void RestorePurchases()
        {
            if (!isInitialized)
            {
                Debug.Log ("IAP not initialized ...");

                return;
            }
        }
    }
}
