// Stand-in for Unity Ads' ShowOptions (no ad network here): the callback told how an ad ended.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
