using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace CompleteProject
{
    // Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Static so the references outlive this component; Start skips initialisation when another
        /// Purchaser has already succeeded.
        /// </summary>
        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        //--------UnityIAP SKU 값 정의 : UnityEditor에서 소비/유지되는 부분 . -------------
        private static string kProductIDDonationToDeveloper = "developer";           // 소비되는
        /// <summary>
        /// General IDs used by BuyProductID and ProcessPurchase; InitializePurchasing maps the
        /// store-specific names below onto them.
        /// </summary>
        private static string kProductIDDonationToDesigner = "designer";             // 유지되는
        private static string kProductIDDonationToMarketer = "marketer";             // 유지되는
        private static string kProductIDDonationToBrivenor = "brivenor";               // 유지되는
        private static string kProductIDSubscription = "subscription";               // 구독
        //--------------------------------------------------------------

        // ------ Defined ios -------------
        private static string kProductNameAppleDonationToDeveloper = "net.brivenor.gartetor.donationtodevelopers";
        private static string kProductNameAppleDonationToDesigner = "net.brivenor.gartetor.donationtodesigners";
        private static string kProductNameAppleDonationToMarketer = "net.brivenor.gartetor.donationtomarketers";
        private static string kProductNameAppleDonationToBrivenor = "net.brivenor.gartetor.donationtobrivenor";
        private static string kProductNameAppleSubscription = "com.unity3d.test.services.purchasing.subscription";

        //-------------------- Define android  : "구글플레이콘솔에 등록된 SKU" ------------------
        private static string kProductNameGooglePlayDonationToDeveloper = "net.brivenor.gartetor.donationtodevelopers";
        private static string kProductNameGooglePlayDonationToDesigner = "net.brivenor.gartetor.donationtodesigners";
        private static string kProductNameGooglePlayDonationToMarketer = "net.brivenor.gartetor.donationtomarketers";
        private static string kProductNameGooglePlayDonationToBrivenor = "net.brivenor.gartetor.donationtobrivenor";
        private static string kProductNameGooglePlaySubscription = "com.unity3d.test.services.purchasing.subscription";

        /// <summary>
        /// Only checks the controller reference; a call that is still waiting on OnInitialized is
        /// not detected here.
        /// </summary>
        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }

        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
           
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // The developer donation is the only consumable, so it can be bought again and again;
            // the non-consumables below are owned once per account.
            builder.AddProduct(kProductIDDonationToDeveloper, ProductType.Consumable, new IDs{ { kProductNameAppleDonationToDeveloper, "AppleAppStore"},
                                                                                               { kProductNameGooglePlayDonationToDeveloper, "GooglePlay" }, } );

            builder.AddProduct(kProductIDDonationToDesigner, ProductType.NonConsumable, new IDs{ { kProductNameAppleDonationToDesigner, "AppleAppStore"},
                                                                                              { kProductNameGooglePlayDonationToDesigner, "GooglePlay" }, } );

            builder.AddProduct(kProductIDDonationToMarketer, ProductType.NonConsumable, new IDs{ { kProductNameAppleDonationToMarketer, "AppleAppStore"},
                                                                                              { kProductNameGooglePlayDonationToMarketer, "GooglePlay" }, } );

            builder.AddProduct(kProductIDDonationToBrivenor, ProductType.NonConsumable, new IDs{ {kProductNameAppleDonationToBrivenor, "AppleAppStore"},
                                                                                              {kProductNameGooglePlayDonationToBrivenor, "GooglePlay"}, });

            // The subscription is registered with both stores in the same way as the donations.
            builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs{ { kProductNameAppleSubscription, "AppleAppStore"},
                                                                                          { kProductNameGooglePlaySubscription, "GooglePlay"}, });
            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration and this class.
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// Each of these only starts a purchase; the outcome arrives later through ProcessPurchase
        /// or OnPurchaseFailed, not as a return value.
        /// </summary>
        public void DonateToDeveloper()
        {
            BuyProductID(kProductIDDonationToDeveloper);
        }

        public void DonateToDesigner()
        {
            BuyProductID(kProductIDDonationToDesigner);
        }

        public void DonateToMarketer()
        {
            BuyProductID(kProductIDDonationToMarketer);
        }

        public void DonateToBrivenor()
        {
            BuyProductID(kProductIDDonationToBrivenor);
        }


        public void BuySubscription()
        {
            // Buy the subscription item using its general identifier.  Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            // Notice how we use the general product identifier in spite of this ID being mapped to
            // custom store-specific identifiers above.
            BuyProductID(kProductIDSubscription);
        }


        /// <summary>
        /// Every failure path, including exceptions from the store, ends in a log line, so a caller
        /// gets no exception or result to react to.
        /// </summary>
        void BuyProductID(string productId)
        {
            // If the stores throw an unexpected exception, use try..catch to protect my logic here.
            try
            {
                // If Purchasing has been initialized ...
                if (IsInitialized())
                {
                    // ... look up the Product reference with the general product identifier and the Purchasing 
                    // system's products collection.
                    Product product = m_StoreController.products.WithID(productId);

                    // If the look up found a product for this device's store and that product is ready to be sold ... 
                    if (product != null && product.availableToPurchase)
                    {
                        // Logs the general ID rather than the store-specific one.
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                        // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                        // asynchronously.
                        m_StoreController.InitiatePurchase(product);
                    }
                    // Otherwise ...
                    else
                    {
                        // ... report the product look-up failure situation  
                        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                // Otherwise ...
                else
                {
                    // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                    // retrying initiailization.
                    Debug.Log("BuyProductID FAIL. Not initialized.");
                }
            }
            // Complete the unexpected exception handling ...
            catch (Exception e)
            {
                // ... by reporting any unexpected exception for later diagnosis.
                Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            }
        }


        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }


        //
        // --- IStoreListener
        //

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Debug.Log("OnInitialized: PASS");
            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;
        }


        /// <summary>
        /// Nothing retries here; until OnInitialized arrives, BuyProductID and RestorePurchases
        /// only log and return.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }


        /// <summary>
        /// Every branch only logs; nothing is granted or stored. Complete tells the store the
        /// purchase is finished, so it is not delivered again at the next launch, and the
        /// consumable can be bought once more.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // A consumable product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDDonationToDeveloper, StringComparison.Ordinal))
            {
                // The consumable item has been successfully purchased.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            // Or ... a non-consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDDonationToDesigner, StringComparison.Ordinal))
            {
                // The non-consumable item has been successfully purchased.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            // Or ... a non-consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDDonationToMarketer, StringComparison.Ordinal))
            {
                // The non-consumable item has been successfully purchased.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            // Or ... a subscription product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
            {
                // The subscription item has been successfully purchased.
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            // Or ... an unknown product has been purchased by this user. Fill in additional products here....
            else
            {
                // An unrecognised product still falls through to Complete below, so it is finished
                // rather than left pending.
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
        }


        /// <summary>
        /// Logs the store-specific ID, which is the one the store console shows, unlike the general
        /// ID logged elsewhere.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId, failureReason));
        }
    }
}
