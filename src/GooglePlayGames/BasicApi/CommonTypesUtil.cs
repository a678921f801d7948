namespace GooglePlayGames.BasicApi
{
    /**
     * Utility methods for commonly used behaviors.
     */
    public class CommonTypesUtil
    {
        /// <summary>
        /// Only positive status values count as success; zero and negatives fail.
        /// </summary>
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            return (int)status > 0;
        }
    }
}
