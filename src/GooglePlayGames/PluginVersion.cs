namespace GooglePlayGames
{
    /// <summary>
    /// Compile-time constants are copied into any assembly that references them, so after a change
    /// those assemblies must be rebuilt to see the new values.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The version key in bundid/keyname Uses version number so not to require code update
        /// </summary>
        public const string VersionKeyCPP = "00911";

        /// <summary>
        /// The version key in bundid/keyname Uses version number so not to require code update
        /// </summary>
        public const string VersionKeyU5 = "00915";

        /// <summary>
        /// The version number used in the version string.
        /// </summary>
        public const int VersionInt = 2341;

        /// <summary>
        /// The version string used for debugging.
        /// </summary>
        public const string VersionString = "0.9.25";

        /// <summary>
        /// The version key in bundid/keyname 
        /// (This is deprecated in favor of a variable per language.)
        /// </summary>
        public const string VersionKey = "00925";

        /// <summary>
        /// Minimum Version found on the Device.
        /// </summary>
        public const int MinGmsCoreVersionCode = 7571000;
    }
}
