// Stand-in for the Android in-app billing plug-in: no store. It answers every purchase unpaid and
// calls nothing; only a test's own call may switch it to paid, and then it reports the purchase.
using System;

namespace GSSAndroidInApp {

    public interface IinAppPurchaseEvents {
        void PurchaseSuccessful(string id);
    }

    public static class AndroidInAppPurchases {
        internal static bool paid;

        public static void PurchaseItem(string id, IinAppPurchaseEvents listener) {
            if (!paid) {
                Console.WriteLine("Store: " + id + " not paid");
                return;
            }
            listener.PurchaseSuccessful(id);
        }
    }
}
