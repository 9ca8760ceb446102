// Stand-in for the Prime31 plugins: Google billing (IAP, GoogleIABManager), Play Game Services sign-in and
// leaderboards (PlayGameServices, GPGManager) and the Android alert (EtceteraAndroid). No store, sign-in
// service or device here: each answers on the next frame as the device would. Billing answers unpaid: the
// inventory holds no purchase unless a test adds one, and a purchase always fails.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
    }

    public class GoogleSkuInfo
    {
        public string productId;
    }

    public class IAPProduct
    {
        public string productId;
    }

    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;

        internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
        internal static void InventoryQueried(List<GooglePurchase> purchases) { queryInventorySucceededEvent?.Invoke(purchases, new List<GoogleSkuInfo>()); }
    }

    public static class IAP
    {
        /// <summary>The purchases the store holds for this player: none, unless a test adds one.</summary>
        public static readonly List<GooglePurchase> ownedPurchases = new List<GooglePurchase>();

        static IAP() { PlayerLoop.s_resets.Add(ownedPurchases.Clear); }

        public static void init(string androidPublicKey)
        {
            PlayerLoop.NextFrame(() =>
            {
                GoogleIABManager.BillingSupported();
                GoogleIABManager.InventoryQueried(new List<GooglePurchase>(ownedPurchases));
            });
        }

        public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
        {
            List<IAPProduct> products = new List<IAPProduct>();
            foreach (string sku in androidSkus) products.Add(new IAPProduct { productId = sku });
            PlayerLoop.NextFrame(() => completionHandler(products));
        }

        public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
        {
            PlayerLoop.NextFrame(() => completionHandler(false, "no store here: " + productId + " was not bought"));
        }
    }

    public static class GPGManager
    {
        public static event Action<string> authenticationSucceededEvent;
        public static event Action<string> authenticationFailedEvent;

        internal static void Authenticated(bool ok, string text)
        {
            if (ok) authenticationSucceededEvent?.Invoke(text); else authenticationFailedEvent?.Invoke(text);
        }
    }

    public static class PlayGameServices
    {
        static readonly Dictionary<string, long> s_best = new Dictionary<string, long>();

        static PlayGameServices() { PlayerLoop.s_resets.Add(s_best.Clear); }

        public static void attemptSilentAuthentication()
        {
            // A silent sign-in always fails here, whereas on a device it succeeds for a player who
            // has signed in before.
            PlayerLoop.NextFrame(() => GPGManager.Authenticated(false, "no signed-in player for a silent sign-in"));
        }

        public static void authenticate()
        {
            PlayerLoop.NextFrame(() => GPGManager.Authenticated(true, "player signed in"));
        }

        public static void submitScore(string leaderboardId, long score)
        {
            // Only the highest score per leaderboard is kept, in memory, and showLeaderboard logs
            // it. Play Game Services keeps scores on its servers and shows a leaderboard screen.
            if (!s_best.TryGetValue(leaderboardId, out long best) || score > best) s_best[leaderboardId] = score;
            Debug.Log("Leaderboard '" + leaderboardId + "': score " + score + " submitted");
        }

        public static void showLeaderboard(string leaderboardId)
        {
            string best = s_best.TryGetValue(leaderboardId, out long b) ? b.ToString() : "none";
            Debug.Log("Leaderboard '" + leaderboardId + "' shown: best score " + best);
        }
    }

    public static class EtceteraAndroidManager
    {
        public static event Action<string> alertButtonClickedEvent;

        internal static void ButtonClicked(string text) { alertButtonClickedEvent?.Invoke(text); }
    }

    public static class EtceteraAndroid
    {
        static string[] s_buttons;

        static EtceteraAndroid() { PlayerLoop.s_resets.Add(() => s_buttons = null); }

        public static void showAlert(string title, string message, string positiveButton, string negativeButton)
        {
            s_buttons = new[] { positiveButton, negativeButton };
            Debug.Log("Alert '" + title + "': " + message + " [" + positiveButton + "] [" + negativeButton + "]");
        }

        /// <summary>The host presses the shown alert's button with this text.</summary>
        public static bool PressButton(string text)
        {
            if (s_buttons == null || Array.IndexOf(s_buttons, text) < 0) return false;
            s_buttons = null;
            EtceteraAndroidManager.ButtonClicked(text);
            return true;
        }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            List<string> items = new List<string>();
            foreach (object item in (System.Collections.IEnumerable)obj)
            {
                List<string> fields = new List<string>();
                foreach (FieldInfo f in item.GetType().GetFields()) fields.Add(f.Name + ": " + f.GetValue(item));
                items.Add("{ " + string.Join(", ", fields) + " }");
            }
            Debug.Log("[" + string.Join(", ", items) + "]");
        }
    }
}
