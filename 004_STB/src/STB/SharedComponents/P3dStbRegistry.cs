namespace STB.SharedComponents
{
    /// <summary>
    /// Registry settings for the P3D build of the board, stored under its own simulator-specific
    /// sub key.
    /// </summary>
    public class P3dStbRegistry : stbRegistry
    {
        /// <summary>
        /// The sub key shares its version segment with FSX but sits under a separate simulator
        /// folder, so the settings stay apart.
        /// </summary>
        private const string STB_P3D_KEY = @"Software\PelroRo\STB\P3D\V32";

        /// <summary>
        /// Fetch the registry sub key for this instance.
        /// This allows multi version support
        /// </summary>
        /// <returns></returns>
        protected override string GetSimAndAppSpecificSubKey()
        {
            return STB_P3D_KEY;
        }

        /// <summary>
        /// Return a string representation of this class
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "P3dStbRegistry";
        }
    }
}
