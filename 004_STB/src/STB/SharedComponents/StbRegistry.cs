/*
 * Stores boolean flags in the registry for each application, with subclasses choosing the key path
 * for each application and simulator pair. Each SubKeyItemType names one value, stored under the
 * enum member's name, and GetRootKey decides which hive holds it. Set and Clear write "True" or
 * "False" through SetValue, which creates the key when it is missing. IsSet reads through GetValue
 * and returns false for anything absent or unparsable.
 */
using System;
using Microsoft.Win32;

namespace STB.SharedComponents
{
    public abstract class stbRegistry
    {
        /// <summary>
        /// Member names double as registry value names, so renaming a member changes which value is
        /// read and written.
        /// </summary>
        public enum SubKeyItemType
        {
            InstallPath = 0,
            ConfigWizardHasRun = 1,
        }

        protected const string subKeyRoot = @"Software\PelroRo\";

        protected abstract string GetSimAndAppSpecificSubKey();

        public abstract override string ToString();

        /// <summary>
        /// The install path lives machine-wide and the wizard flag per user. An undefined value
        /// such as (SubKeyItemType)5 yields null, which ConstructKey passes back as a null key.
        /// </summary>
        private static RegistryKey GetRootKey(SubKeyItemType itemType)
        {
            switch (itemType)
            {
                case SubKeyItemType.ConfigWizardHasRun:
                    return Registry.CurrentUser;

                case SubKeyItemType.InstallPath:
                    return Registry.LocalMachine;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Convert.ToBoolean accepts "True" or "False" in any case. Anything else, such as a DWORD
        /// read back as "1", throws; the exception is caught and the method gives false.
        /// </summary>
        public bool IsSet(SubKeyItemType itemType)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Utilities.StbRegistry.IsSet() subKeyItemType:" + itemType.ToString());
            }

            string value = GetValue(itemType);
            if (string.IsNullOrEmpty(value))
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< Utilities.StbRegistry.IsSet() Item has no value, returning false");
                }
                return false;
            }

            bool isSet;
            try
            {
                isSet = Convert.ToBoolean(value);
            }
            catch (Exception ex)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("< Utilities.StbRegistry.IsSet() Invalid item value {0}.  Exception:{1}",
                        value, ex.ToString()));
                }
                return false;
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Utilities.StbRegistry.IsSet(): Key value " + isSet);
            }
            return isSet;
        }

        public void Set(SubKeyItemType subKey)
        {
            SetValue(subKey, bool.TrueString);
        }

        public void Clear(SubKeyItemType subKey)
        {
            SetValue(subKey, bool.FalseString);
        }

        /// <summary>
        /// Opening for writing creates the key if it is absent. A missing value is ignored because
        /// the throw flag passed to DeleteValue is false.
        /// </summary>
        public void Delete(SubKeyItemType subKey)
        {
            RegistryKey key = ConstructKey(subKey, true);
            if (key == null)
            {
                return;
            }
            string valueName = subKey.ToString();
            key.DeleteValue(valueName, false);
            key.Close();
        }

        /// <summary>
        /// Read access returns null when the key is absent, while write access creates the key, so
        /// only readers see null for a missing key.
        /// </summary>
        private RegistryKey ConstructKey(SubKeyItemType subKeyItemType, bool writeable)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> StbRegistry.ConstructKey: subKeyItemType:{0}", subKeyItemType));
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

            RegistryKey key = rootKey.OpenSubKey(subKey, writeable);
            if (key == null)
            {
                if (writeable)
                {
                    if (TraceLog.isActive)
                    {
                        TraceLog.Write("StbRegistry.ConstructKey: Unable to open key, attempting to create.");
                    }
                    key = rootKey.CreateSubKey(subKey);
                }
            }

            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("< StbRegistry.ConstructKey: rootKey:{0}, subKey:{1}, key:{2}",
                    rootKey, subKey, key));
            }
            return key;
        }

        private void SetValue(SubKeyItemType subKeyItemType, string value)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(string.Format("> Utilities.StbRegistry.SetValue() ItemType:{0}, value:{1}",
                    subKeyItemType, value));
            }

            // The value is always stored as a string, so IsSet can parse it back with
            // Convert.ToBoolean.
            RegistryKey key = ConstructKey(subKeyItemType, true);
            string valueName = subKeyItemType.ToString();
            key.SetValue(valueName, value);
            key.Close();

            if (TraceLog.isActive)
            {
                TraceLog.Write("< Utilities.StbRegistry.SetValue()");
            }
        }

        /// <summary>
        /// The two empty results differ: string.Empty when the root or key is missing, null when
        /// the key exists without the value. IsSet treats both as unset.
        /// </summary>
        public string GetValue(SubKeyItemType subKeyItemType)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> Utilities.StbRegistry.GetValue() Item:" + subKeyItemType.ToString());
            }

            RegistryKey key = ConstructKey(subKeyItemType, false);
            if (key == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< Utilities.StbRegistry.GetValue(): null key, returing empty string.");
                }
                return string.Empty;
            }

            string valueName = subKeyItemType.ToString();
            object rawValue = key.GetValue(valueName);
            if (rawValue == null)
            {
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< Utilities.StbRegistry.GetValue(): Item does not value; returning null.");
                }
                return null;
            }

            string value = rawValue.ToString();
            if (TraceLog.isActive)
            {
                TraceLog.Write("< Utilities.StbRegistry.GetValue() : Value:" + value);
            }
            return value;
        }
    }
}
