/*
 * Plain stand-in of the app store's billing, not a store: every purchase answers unpaid, so nothing
 * that a purchase guards is granted.
 */
namespace UnityEngine.Purchasing
{
    public static class Store
    {
        public static void Buy(string product) => Debug.Log("Store: " + product + " not paid");
    }
}
