// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), an ad service: no ad is shown; a
// rewarded or interstitial ad reports that it was watched to the end on a later frame, and the
// banner keeps whether it is showing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        /// <summary>Every ad shown, by placement, newest last.</summary>
        public static readonly List<string> Shown = new List<string>();

        public static void Initialize(string gameId) { isInitialized = true; }

        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Shown.Add(placementId);
            Engine.Report("[ads] " + placementId + " watched");
            Engine.Post(() => showOptions?.resultCallback?.Invoke(ShowResult.Finished));
        }

        public static class Banner
        {
            public static bool isShowing { get; private set; }
            public static void Show(string placementId) { isShowing = true; }
            public static void Hide(bool destroy = false) { isShowing = false; }
        }
    }
}
