// Stand-in for UnityEngine.Advertisements (Unity Ads): ShowOptions and ShowResult.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }
}
