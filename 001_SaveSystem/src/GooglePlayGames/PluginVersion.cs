namespace GooglePlayGames
{
    /// <summary>
    /// Plugin version information.  Every commit is incremented when it is
    /// submitted in xcode/GooglePlayGames/PluginVersion.m
    /// And: the version number must be changed every time PluginVersion.m
    /// is updated
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The version int. Note, this must be updated any time PlayGamesHelperObject.m
        /// is updated
        /// </summary>
        public const int VersionInt = 4114;

        /// <summary>
        /// The version string. Note, this must be updated any time PlayGamesHelperObject.m
        /// is updated
        /// </summary>
        public const string VersionString = "0.10.12";

        /// <summary>
        /// The version key. Note, this must be updated any time PlayGamesHelperObject.m
        /// is updated
        /// </summary>
        public const string VersionKey = "01012";
    }
}
