namespace STB.SharedComponents
{
    /// <summary>
    /// Registry settings for the FSX Steam Edition build; it keeps a key separate from plain FSX so
    /// the two installs hold apart settings.
    /// </summary>
    public class FsxSeStbRegistry : stbRegistry
    {
        /// <summary>
        /// The version segment differs from the FSX and P3D keys, so changing it here moves only
        /// this edition to a fresh settings location.
        /// </summary>
        private const string STB_FSXSE_KEY = @"Software\PelroRo\STB\FSXSE\V33";

        /// <summary>
        /// Fetch the registry sub key for this instance.
        /// This allows multi version support
        /// </summary>
        /// <returns></returns>
        protected override string GetSimAndAppSpecificSubKey()
        {
            return STB_FSXSE_KEY;
        }

        /// <summary>
        /// Return a string representation of this class
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "FsxSeStbRegistry";
        }
    }
}
