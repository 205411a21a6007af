// Stand-in for the engine's UI (UnityEngine.UI) and Unity Ads (UnityEngine.Advertisements). The
// UI parts only hold their values. No ad service is reached: it is ready on the frame after
// Initialize, and an ad shows nothing and answers Finished on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float maxValue = 1, value;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static readonly List<ShowOptions> pending = new List<ShowOptions>();
        internal static bool initializing;
        public static bool isInitialized { get; internal set; }

        public static void Initialize(string gameId, bool testMode) => initializing = true;
        public static void Show(ShowOptions options) => pending.Add(options);

        // The service answers on the next frame: initialization, then each ad's result.
        internal static void Answer()
        {
            isInitialized |= initializing;
            var due = pending.ToArray();
            pending.Clear();
            foreach (var options in due) options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
