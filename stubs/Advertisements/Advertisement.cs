// Stand-in for Unity Ads' Advertisement (no ad network here): prints the placement and reports a result at once.
namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Ready and NextResult go back to their defaults when the engine is reset.
    /// </summary>
    public static class Advertisement
    {
        /// <summary>
        /// What IsReady answers; tests set it to false for "no ad available".
        /// </summary>
        public static bool Ready = true;

        /// <summary>
        /// The result the next shown ads report to their callback; tests set Skipped or Failed.
        /// </summary>
        public static ShowResult NextResult = ShowResult.Finished;

        static Advertisement()
        {
            Engine.ResetDone += () =>
            {
                Ready = true;
                NextResult = ShowResult.Finished;
            };
        }

        public static bool IsReady(string placementId)
        {
            return Ready;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("[Ad] " + placementId);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(NextResult);
            }
        }
    }
}
