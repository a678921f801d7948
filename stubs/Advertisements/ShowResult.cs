// Stand-in for Unity Ads' ShowResult (no ad network here): how an ad ended.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished
    }
}
