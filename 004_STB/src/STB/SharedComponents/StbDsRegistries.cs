/*
 * Registry locations for the STB-DS application, one subclass per simulator type. Each returns the
 * full key path that stbRegistry reads and writes under.
 */
namespace STB.SharedComponents
{
    public class FsxStbDsRegistry : stbRegistry
    {
        /// <summary>
        /// The full path is written out here rather than built from subKeyRoot; only its simulator
        /// and final segments differ between the classes in this file.
        /// </summary>
        private const string STBDS_FSX_KEY = @"Software\PelroRo\STB-DS\FSX\V32";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STBDS_FSX_KEY;
        }

        /// <summary>
        /// Required because the base declares ToString abstract; it returns the class name.
        /// </summary>
        public override string ToString()
        {
            return "FsxStbDsRegistry";
        }
    }

    public class FsxSeStbDsRegistry : stbRegistry
    {
        private const string STBDS_FSXSE_KEY = @"Software\PelroRo\STB-DS\FSXSE\V33";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STBDS_FSXSE_KEY;
        }

        public override string ToString()
        {
            return "FsxSeStbDsRegistry";
        }
    }

    public class P3dStbDsRegistry : stbRegistry
    {
        private const string STBDS_P3D_KEY = @"Software\PelroRo\STB-DS\P3D\V32";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STBDS_P3D_KEY;
        }

        public override string ToString()
        {
            return "P3dStbDsRegistry";
        }
    }
}
