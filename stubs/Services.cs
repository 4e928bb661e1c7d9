// Stand-ins of the services that the game talks to: the app store's billing, the analytics service
// and the ad server. They print what they are asked, and hold no real account or network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Services {
    /// <summary>
    /// The app store's billing: a catalogue of prices, and purchases that are answered unpaid. Only a
    /// test's own call sets answersPaid; a paid purchase makes the product owned, for restores.
    /// </summary>
    public static class BillingService {
        static readonly Dictionary<string, string> catalogue = new Dictionary<string, string> {
            { "com.kidgames.dollhouse.fullversion", "$2.99" }
        };
        public static bool answersPaid;
        public static readonly HashSet<string> owned = new HashSet<string>();

        public static string GetPrice(string productId) => catalogue.TryGetValue(productId, out string price) ? price : string.Empty;

        public static void Purchase(string productId, Action<bool> answer) {
            bool paid = answersPaid && catalogue.ContainsKey(productId);
            if (paid) owned.Add(productId);
            Console.WriteLine("[billing] purchase " + productId + ": " + (paid ? "paid" : "unpaid"));
            answer(paid);
        }

        public static void Restore(Action<string> onOwned) {
            Console.WriteLine("[billing] restore: " + (owned.Count == 0 ? "nothing owned" : string.Join(", ", owned)));
            foreach (string productId in owned.ToArray()) onOwned(productId);
        }
    }

    public static class AnalyticsService {
        public static void Post(string eventName) => Console.WriteLine("[analytics] " + eventName);
    }

    public class AdServerRequest {
        internal float readyAt;
        public bool isDone => Time.time >= readyAt;
        public string text;
        public string error;
    }

    /// <summary>
    /// The ad server: answers addresses on this machine with the files of its adserver/ folder, after a
    /// short delay of game time; any other host is out of reach.
    /// </summary>
    public static class AdServer {
        public static readonly string root = Path.Combine(AppContext.BaseDirectory, "adserver");
        const float answerDelay = 0.5f;

        public static AdServerRequest Get(string url) {
            AdServerRequest request = new AdServerRequest { readyAt = Time.time + answerDelay };
            string file = null;
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || !uri.IsLoopback) request.error = "cannot reach " + url;
            else if (!File.Exists(file = Path.Combine(root, uri.AbsolutePath.TrimStart('/')))) request.error = "404 " + uri.AbsolutePath;
            else request.text = File.ReadAllText(file);
            return request;
        }
    }
}
