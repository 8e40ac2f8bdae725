// Stand-in for the Unity Ads SDK 2.x/3.x (UnityEngine.Advertisements); not a rebuilt ad service: a plain
// stand-in. Show prints "[ad] rewarded video" and reports Finished when the host set Engine.AdWatchNext
// (then clears it), else Skipped.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed = 0, Skipped = 1, Finished = 2 }

    public partial class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static partial class Advertisement
    {
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Engine.Print("[ad] rewarded video");
            ShowResult result = Engine.AdWatchNext ? ShowResult.Finished : ShowResult.Skipped;
            Engine.AdWatchNext = false;
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
