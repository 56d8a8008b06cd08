// Stand-in for Unity IAP (UnityEngine.Purchasing: Product, IAPButton, ...): the store answers UNPAID - every purchase fails through onPurchaseFailed with StandInStore.FailureReason (PaymentDeclined). Only a test may make it pay: StandInStore.PayNext("<productId>") makes the next purchase of that product complete through onPurchaseComplete.
using System;
using System.Collections.Generic;
using StandInServices;
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public string localizedDescription { get; }
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString; localizedTitle = title; localizedDescription = description; isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
    }

    /// <summary>
    /// The stand-in store. Unpaid by default: a purchase fails with FailureReason. Test hooks:
    /// PayNext(productId) - the next purchase of that product completes (once); SetProduct - the
    /// price/currency/title the store reports for a product; Purchases - every attempt and its outcome.
    /// </summary>
    public static class StandInStore
    {
        public static PurchaseFailureReason FailureReason = PurchaseFailureReason.PaymentDeclined;
        public static readonly List<string> Purchases = new List<string>();
        static readonly Dictionary<string, int> paid = new Dictionary<string, int>();
        static readonly Dictionary<string, Product> products = new Dictionary<string, Product>();
        static int transactions;

        static StandInStore()
        {
            ServiceHub.OnReset(() => { FailureReason = PurchaseFailureReason.PaymentDeclined; Purchases.Clear(); paid.Clear(); products.Clear(); transactions = 0; });
        }

        public static void PayNext(string productId)
        {
            paid[productId] = (paid.TryGetValue(productId, out int n) ? n : 0) + 1;
        }

        public static void SetProduct(string productId, decimal price, string currencyCode = "USD", string title = "")
        {
            products[productId] = new Product(new ProductDefinition(productId, ProductType.Consumable),
                new ProductMetadata(price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + currencyCode, title, string.Empty, currencyCode, price));
        }

        public static Product GetProduct(string productId)
        {
            if (!products.TryGetValue(productId ?? string.Empty, out Product p))
            {
                p = new Product(new ProductDefinition(productId, ProductType.Consumable), new ProductMetadata(string.Empty, string.Empty, string.Empty, "USD", 0m));
                products[productId ?? string.Empty] = p;
            }
            return p;
        }

        /// <summary>Runs one purchase: true and a receipt when the test paid for it, otherwise false with the failure reason.</summary>
        internal static bool Purchase(string productId, out Product product, out PurchaseFailureReason reason)
        {
            product = GetProduct(productId);
            reason = FailureReason;
            if (paid.TryGetValue(productId ?? string.Empty, out int n) && n > 0)
            {
                if (n == 1) paid.Remove(productId); else paid[productId] = n - 1;
                string tx = "standin-tx-" + (++transactions);
                product.transactionID = tx;
                product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + tx + "\",\"Payload\":\"" + productId + "\"}";
                Purchases.Add(productId + " paid " + tx);
                ServiceHub.Log("IAP", "purchase " + productId + " completed (paid by test) " + tx);
                return true;
            }
            Purchases.Add(productId + " failed " + reason);
            ServiceHub.Log("IAP", "purchase " + productId + " failed: " + reason + " (unpaid)");
            return false;
        }
    }

    /// <summary>A purchase button: pressing it (its Button, or PurchaseProduct) asks the stand-in store.</summary>
    public class IAPButton : MonoBehaviour
    {
        public enum ButtonType { Purchase, Restore }

        [Serializable] public class OnPurchaseCompletedEvent : UnityEvent<Product> { }
        [Serializable] public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        public string productId;
        public ButtonType buttonType = ButtonType.Purchase;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        void Start()
        {
            var button = GetComponent<UnityEngine.UI.Button>();
            if (buttonType == ButtonType.Purchase && button != null) button.onClick.AddListener(PurchaseProduct);
        }

        /// <summary>What the button's click does: one purchase of productId through the store.</summary>
        public void PurchaseProduct()
        {
            if (buttonType != ButtonType.Purchase) return;
            IAPButtonStoreManager.Instance.InitiatePurchase(productId, this);
        }

        public class IAPButtonStoreManager
        {
            static IAPButtonStoreManager instance;
            static IAPButtonStoreManager() { ServiceHub.OnReset(() => instance = null); }
            public static IAPButtonStoreManager Instance => instance ?? (instance = new IAPButtonStoreManager());

            IAPButtonStoreManager() { }

            public Product GetProduct(string productID) { return StandInStore.GetProduct(productID); }

            public void InitiatePurchase(string productID, IAPButton button)
            {
                if (StandInStore.Purchase(productID, out Product product, out PurchaseFailureReason reason))
                    button.onPurchaseComplete.Invoke(product);
                else
                    button.onPurchaseFailed.Invoke(product, reason);
            }
        }
    }
}
