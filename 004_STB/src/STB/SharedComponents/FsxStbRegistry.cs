namespace STB.SharedComponents
{
    /// <summary>
    /// Registry settings for the FSX build of the board; the base class combines this sub key with
    /// whatever root it reads from.
    /// </summary>
    public class FsxStbRegistry : stbRegistry
    {
        /// <summary>
        /// Each simulator has its own versioned key, so settings from one simulator or version
        /// never mix with another.
        /// </summary>
        private const string STB_FSX_KEY = @"Software\PelroRo\STB\FSX\V32";

        /// <summary>
        /// Fetch the registry sub key for this instance.
        /// This allows multi version support
        /// </summary>
        /// <returns></returns>
        protected override string GetSimAndAppSpecificSubKey()
        {
            return STB_FSX_KEY;
        }

        /// <summary>
        /// Return a string representation of this class
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "FsxStbRegistry";
        }
    }
}
