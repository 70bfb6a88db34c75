namespace Advanced_RustServer_Launcher
{
    /// <summary>
    /// Changes lines of a start bat that the Start Example Creator already wrote.
    /// </summary>
    public static class StartExampleAdjuster
    {
        /// <summary>
        /// Replaces the old map-URL line of the bat with the new one; a bat without one is left as it is.
        /// </summary>
        public static void AdjustBatURL(string batFile, string oldLine, string newLine)
        {
            if (oldLine != "") { StringPool.Settings.Change_ConfigSetting(batFile, oldLine, newLine); }
        }
    }
}
