// Stand-in for the app store's billing service, which is not rebuilt: no payment can be made
// here, so every purchase answers unpaid and there is nothing to restore.
namespace Billing
{
    public static class BillingService
    {
        public static bool Purchase(string productId) => false;

        public static string[] RestorePurchases() => new string[0];
    }
}
