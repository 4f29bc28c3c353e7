// Stand-in for Unity IAP's UnityPurchasing and the billing service behind it: purchases answer unpaid.
using System;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        private static bool approveNext;

        // Tests only: the next InitiatePurchase is approved (ProcessPurchase) instead of failing. One-shot.
        public static void ApproveNextPurchase()
        {
            approveNext = true;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController controller = new StoreController(listener);
            foreach (ProductDefinition definition in builder.products)
            {
                controller.products.Add(new Product(definition, true));
            }
            // Initialization answers at once and cannot fail, so `OnInitialized` runs inside this
            // call; in Unity it comes later, after the store replies, or `OnInitializeFailed`
            // comes instead.
            listener.OnInitialized(controller, new ExtensionProvider());
        }

        // Takes the approval, if any, and clears it.
        internal static bool TakeApproval()
        {
            bool approved = approveNext;
            approveNext = false;
            return approved;
        }
    }

    internal class StoreController : IStoreController
    {
        private readonly IStoreListener listener;
        private readonly ProductCollection productCollection = new ProductCollection();

        public StoreController(IStoreListener listener)
        {
            this.listener = listener;
        }

        public ProductCollection products
        {
            get { return productCollection; }
        }

        public void InitiatePurchase(Product product)
        {
            Engine.log.Add("billing: purchase " + product.definition.id);
            // The result arrives within this call, not later from the store as in Unity.
            if (UnityPurchasing.TakeApproval())
            {
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }

    internal class ExtensionProvider : IExtensionProvider
    {
        private readonly AppleExtensions apple = new AppleExtensions();

        public T GetExtension<T>() where T : IStoreExtension
        {
            if (apple is T extension)
            {
                return extension;
            }
            return default(T);
        }
    }

    internal class AppleExtensions : IAppleExtensions
    {
        // Nothing was bought before, so nothing is restored.
        public void RestoreTransactions(Action<bool> callback)
        {
            callback(false);
        }
    }
}
