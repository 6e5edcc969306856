namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Common types util.   Utilities for various purposes for common types.
    /// </summary>
    public class CommonTypesUtil
    {
        /// <summary>
        /// The method isSuccess returns true when the response status is success
        /// or success offline.   Use this to consolidate the common error handling
        /// around success checking.
        /// </summary>
        /// <returns><c>true</c>, if success was statused, <c>false</c> otherwise.</returns>
        /// <param name="status">A response status.</param>
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            // Counts every positive ResponseStatus as success, so failure values must stay zero or
            // below.
            return status > 0;
        }
    }
}
