/*
 * Maps the calling application and the detected simulator to one of eight registry accessors. Each
 * accessor supplies only its own subkey path, and the abstract base class does all the reading and
 * writing. A caller gets an accessor from Vend, then calls IsSet, Set, Clear, Delete or GetValue
 * with a SubKeyItemType. The item type picks the hive, local machine for the install path and
 * current user for the wizard flag, and its enum member name becomes the value name. Flags are
 * stored as the text from Boolean.ToString and parsed back with Convert.ToBoolean, while a
 * separate static check reads a flag from a fixed current-user key.
 */
namespace STB.Utilities
{
    using System;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using Messages;
    using Simulator;

    /// <summary>
    /// Class that returns the appropriate StbRegistry object
    /// depending on the application and the simulator in use.
    /// </summary>
    public class RegistryFactory
    {
        /// <summary>
        /// Matched exactly against the application name in Vend; any other name, including one
        /// differing only in case, makes Vend throw.
        /// </summary>
        public const string STB = "SuperTrafficBoard3";
        public const string STBDS = "STB Data Server";
        
        /// <summary>
        /// Picks the accessor with a two-level switch, first on the application name and then on
        /// the simulator type. Passing null falls back to the running product name, so a process
        /// whose product name equals STBDS and calls Vend(null) gets the STBDS accessor for the
        /// detected simulator. Each branch returns a new object or throws, so callers never receive
        /// null.
        /// </summary>
        public static stbRegistry Vend(string app)
        {
            // The simulator is detected before the application name is checked, so detection runs
            // even when the name is later rejected.
            FlightSimulator.SIMULTATOR_TYPE simType = FlightSimulator.GetSimulator();
            
            if( app == null )
            {
                app = Application.ProductName;
            }

            switch(app)
            {
                case STB:
                    switch (simType)
                    {
                        case FlightSimulator.SIMULTATOR_TYPE.FSX:
                            return new FsxStbRegistry();
                        case FlightSimulator.SIMULTATOR_TYPE.FSXSE_SXS:
                            return new FsxSeSxsStbRegistry();
                        case FlightSimulator.SIMULTATOR_TYPE.P3D:
                            return new P3dStbRegistry();
                        case FlightSimulator.SIMULTATOR_TYPE.P3DV2:
                            return new P3dV2StbRegistry();
                        // Any simulator type other than the four listed throws
                        // InvalidOperationException naming the type, instead of returning a
                        // default accessor.
                        default:
                            throw new System.InvalidOperationException(string.Format(
                                @"Utilities.RegistryFactory: Unable to determine the simulator type ({0})",
                                simType.ToString()));
                    }
                // No fall-through can reach here from the STB case, because every branch of the
                // inner switch above either returns or throws.
                case STBDS:
                    switch (simType)
                    {
                        case FlightSimulator.SIMULTATOR_TYPE.FSX:
                            return new FsxStbDsRegistry();
                        case FlightSimulator.SIMULTATOR_TYPE.FSXSE_SXS:
                            return new FsxSeSxsStbDsRegistry();
                        case FlightSimulator.SIMULTATOR_TYPE.P3D:
                            return new P3dStbDsRegistry();
                        case FlightSimulator.SIMULTATOR_TYPE.P3DV2:
                            return new P3dV2StbDsRegistry();
                        default:
                            throw new System.InvalidOperationException(string.Format(
                                @"Utilities.RegistryFactory: Unable to determine the simulator type ({0})",
                                simType.ToString()));
                    }
                // Unknown application names are reported with the name that was actually compared,
                // which is the product name when null was passed.
                default:
                    throw new System.InvalidOperationException(string.Format(
                        @"Utilities.RegistryFactory: Application name ({0}) not recognised.", app));
            }
        }
    }

    /// <summary>
    /// Subclasses supply only a subkey path and a display name. Every registry access goes through
    /// ConstructKey, which combines that path with the hive chosen for the item type.
    /// </summary>
    public abstract class stbRegistry
    {
        /// <summary>
        /// Possible subkeys for the STB software registry
        /// I am not using the STB.Messages.Item enum as not all the STB items are required.
        /// </summary>
        public enum SubKeyItemType
        {
            /// <summary>
            /// The folder that the simulodule is installed in
            /// </summary>
            InstallPath,

            /// <summary>
            /// Indicates that the config wizard has run following installation by the user
            /// </summary>
            ConfigWizardHasRun
        }

        protected const string subKeyRoot = @"Software\PelroRo\";
        /// <summary>
        /// Fixed current-user path that DoesFsxSeCoexist reads; it is not tied to any accessor's
        /// subkey.
        /// </summary>
        private const string HKEY_STEAM_COEXISTANCE = @"Software\Microsoft\Microsoft Games\Flight Simulator - Steam Edition";

        /// <summary>
        /// Full path below the hive, not below subKeyRoot; each subclass returns a constant.
        /// </summary>
        protected abstract string GetSimAndAppSpecificSubKey();

        // Just a convenience for the messages
        public abstract override string ToString();

        /// <summary>
        /// Check that the registry keys indicate that FSX:SE was installed SxS
        /// </summary>
        /// <returns>true indicates FSX:SE is installed SxS from FSX</returns>
        public static bool DoesFsxSeCoexist()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Registry.DoesFsxSeCoexist()");
            }

            // CreateSubKey opens the key or creates it when absent, so on a machine without it the
            // key is created empty and the missing-value branch returns false.
            RegistryKey acKey = Registry.CurrentUser.CreateSubKey(HKEY_STEAM_COEXISTANCE);
            if (acKey != null)
            {
                // Three outcomes: no value gives false, a value equal to 1 gives true, and any
                // other value gives false.
                object value = acKey.GetValue("Co-Existence");
                if (value == null)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(@"< Registry.DoesFsxSeCoexist(): Returning false, key value does not exist.");
                    }
                    return false;
                }
                else if ((int)value == 1)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(@"< Registry.DoesFsxSeCoexist(): Returning true");
                    }
                    return true;
                }
                else
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write(@"< Registry.DoesFsxSeCoexist():Returning false.");
                    }
                    return false;
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(@"< Registry.DoesFsxSeCoexist(): Returning false, failed to read key Software\Microsoft\Microsoft Games\Flight Simulator - Steam Edition");
            }
            // Reached only when CreateSubKey returned null.
            return false;
        }

        // Utility function to get the root key for a subkeyItemType.
        private static RegistryKey GetRootKey(SubKeyItemType itemType)
        {
            // Install path is read from the machine hive and the wizard flag from the user hive.
            // Any other enum value gets null, which makes ConstructKey return null and the public
            // methods report unset or do nothing.
            RegistryKey rootKey;
            switch (itemType)
            {
                case SubKeyItemType.InstallPath:
                    rootKey = Registry.LocalMachine;
                    break;
                case SubKeyItemType.ConfigWizardHasRun:
                    rootKey = Registry.CurrentUser;
                    break;
                default:
                    rootKey = null;
                    break;
            }
            return rootKey;
        } // End GetRootKey(SubKeyItemType itemType)

        /// <summary>
        /// Reads the stored text and parses it. A missing key, a missing value, an empty string or
        /// unparsable text all yield false, so a stored "True" gives true, while "yes" throws
        /// inside Convert.ToBoolean and is caught as false.
        /// </summary>
        public bool IsSet(SubKeyItemType itemType)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Utilities.StbRegistry.IsSet() subKeyItemType:" + itemType.ToString());
            }
            string s = GetValue(itemType);
            // Covers both the empty string GetValue returns for a missing key and the null it
            // returns for a missing value.
            if (string.IsNullOrEmpty(s))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< Utilities.StbRegistry.IsSet() Item has no value, returning false");
                }
                return false;
            }
            bool retVal;
            try
            {
                retVal = Convert.ToBoolean(s);
            }
            catch (Exception exception)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format(
                        "< Utilities.StbRegistry.IsSet() Invalid item value {0}.  Exception:{1}",
                        s,
                        exception.ToString()));
                }
                return false;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Utilities.StbRegistry.IsSet(): Key value " + retVal.ToString());
            }
            return retVal;
        } // End bool IsSet(SubKeyItemType itemType)

        /// <summary>
        /// Stores the text "True", which IsSet parses back to true. Clear stores "False", so after
        /// Clear the value exists but reads as unset.
        /// </summary>
        public void Set(SubKeyItemType subKey)
        {
            SetValue(subKey, true.ToString());
        }

        public void Clear(SubKeyItemType subKey)
        {
            SetValue(subKey, false.ToString());
        }

        /// <summary>
        /// Opens the key writable, which creates it if absent, then removes the value. Passing
        /// false to DeleteValue makes a value that is already missing a no-op rather than an error.
        /// Returns quietly when no hive maps to the item.
        /// </summary>
        public void Delete(SubKeyItemType subKey)
        {
            RegistryKey key = ConstructKey(subKey, true);
            if (key == null)
            {
                return;
            }

            // The value name is the enum member name, for example "InstallPath".
            string item = subKey.ToString();

            key.DeleteValue(item, false);
            key.Close();
        }
        #region Private methods

        /// <summary>
        /// Joins the subclass path with the item's hive. In read mode a missing key yields null; in
        /// write mode the key is created, so writers receive a key unless creation itself returns
        /// null.
        /// </summary>
        private RegistryKey ConstructKey(SubKeyItemType subKeyItemType, bool writeable)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format(
                    "> StbRegistry.ConstructKey: subKeyItemType:{0}",
                    subKeyItemType));
            }
            string subKey = GetSimAndAppSpecificSubKey();
            RegistryKey rootKey = GetRootKey(subKeyItemType);
            if (rootKey == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("StbRegistry.ConstructKey: Unable to open key, attempting to create.");
                }
                return null;
            }
            // OpenSubKey returns null when the key does not exist; only the writable path goes on
            // to create it, so reads never leave keys behind.
            RegistryKey key = rootKey.OpenSubKey(subKey, writeable);
            if (key == null && writeable)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("StbRegistry.ConstructKey: Unable to open key, attempting to create.");
                }
                key = rootKey.CreateSubKey(subKey);
            }
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format(
                    "< StbRegistry.ConstructKey: rootKey:{0}, subKey:{1}, key:{2}",
                    rootKey,
                    subKey,
                    key));
            }
            return key;
        }

        // Utility method to set a simulator specific value
        private void SetValue(SubKeyItemType subKeyItemType, string value)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format(
                    "> Utilities.StbRegistry.SetValue() ItemType:{0}, value:{1}",
                    subKeyItemType,
                    value));
            }
            // Opened writable so the subkey is created on first write. A string argument to
            // SetValue stores the flag as a registry string under the enum name.
            RegistryKey key = ConstructKey(subKeyItemType, true);
            string item = subKeyItemType.ToString();
            key.SetValue(item, value);
            // Closing releases the handle; the next call opens the key again.
            key.Close();
            if (TraceLog.isActive)
            {
                TraceLog.Write("< Utilities.StbRegistry.SetValue()");
            }
        } // End void SetValue(SubKeyItemType subKeyItemType, string value)

        // Utility method to return a simulator specific value
        public string GetValue(SubKeyItemType subKeyItemType)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Utilities.StbRegistry.GetValue() Item:" + subKeyItemType.ToString());
            }
            // Opened read-only so nothing is created. A missing key gives an empty string while an
            // existing key without the value gives null, and IsSet treats both as unset.
            RegistryKey key = ConstructKey(subKeyItemType, false);
            if (key == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< Utilities.StbRegistry.GetValue(): null key, returing empty string.");
                }
                return string.Empty;
            }

            string item = subKeyItemType.ToString();

            object value = key.GetValue(item);

            if (null == value)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< Utilities.StbRegistry.GetValue(): Item does not value; returning null.");
                }
                return null;
            }

            // ToString on the stored object means non-string data, such as a number, comes back as
            // its text form.
            string s = value.ToString();
            if (TraceLog.isActive)
            {
                TraceLog.Write("< Utilities.StbRegistry.GetValue() : Value:" + s);
            }
            return s;
        }
        #endregion
    } // End public class StbRegistry

    #region STBDS registry keys
    /// <summary>
    /// Each accessor from here on differs only in the constant path it returns and the name its
    /// ToString reports; the hive still comes from the item type.
    /// </summary>
    public class FsxStbDsRegistry : stbRegistry
    {
        private const string STBDS_FSX_KEY = @"Software\PelroRo\STB-DS\FSX\V36";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STBDS_FSX_KEY;
        }

        public override string ToString()
        {
            return "FsxStbDsRegistry";
        }
    }

    public class FsxSeSxsStbDsRegistry : stbRegistry
    {
        private const string STBDS_FSXSE_SXS_KEY = @"Software\PelroRo\STB-DS\FSXSE_SXS\V36";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STBDS_FSXSE_SXS_KEY;
        }

        public override string ToString()
        {
            return "FsxSeSxsStbDsRegistry";
        }
    }

    /// <summary>
    /// Same shape as the accessors above, with its own constant path, so its settings stay separate
    /// from theirs.
    /// </summary>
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

    public class P3dV2StbDsRegistry : stbRegistry
    {
        private const string STBDS_P3DV2_KEY = @"Software\PelroRo\STB-DS\P3DV2\V33";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STBDS_P3DV2_KEY;
        }
        
        public override string ToString()
        {
            return "P3dV2StbDsRegistry";
        }
    }
    #endregion

    #region STB registry keys
    /// <summary>
    /// The STB accessors mirror the STBDS ones, differing only in the application segment of the
    /// path, so the two applications keep separate flags for the same simulator.
    /// </summary>
    public class FsxStbRegistry : stbRegistry
    {
        private const string STB_FSX_KEY = @"Software\PelroRo\STB\FSX\V36";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STB_FSX_KEY;
        }

        public override string ToString()
        {
            return "FsxStbRegistry";
        }
    }

    public class FsxSeSxsStbRegistry : stbRegistry
    {
        private const string STB_FSXSE_SXS_KEY = @"Software\PelroRo\STB\FSXSE_SXS\V36";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STB_FSXSE_SXS_KEY;
        }

        public override string ToString()
        {
            return "FsxSeSxsStbRegistry";
        }
    }

    public class P3dStbRegistry : stbRegistry
    {
        private const string STB_P3D_KEY = @"Software\PelroRo\STB\P3D\V32";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STB_P3D_KEY;
        }

        public override string ToString()
        {
            return "P3dStbRegistry";
        }
    }

    /// <summary>
    /// Last of the eight accessors; Vend returns it for STB when the simulator type is P3DV2.
    /// </summary>
    public class P3dV2StbRegistry : stbRegistry
    {
        private const string STB_P3DV2_KEY = @"Software\PelroRo\STB\P3DV2\V33";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STB_P3DV2_KEY;
        }
        
        /// <summary>
        /// Names the accessor for trace and error messages.
        /// </summary>
        public override string ToString()
        {
            return "P3dV2StbRegistry";
        }
    }
    #endregion
} // End namespace STB.Utilities
