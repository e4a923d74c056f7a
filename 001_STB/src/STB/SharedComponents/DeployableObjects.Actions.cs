using System;

namespace STB.SharedComponents
{
    /// <summary>
    /// This file provides the base enumeration and interface class for FS deployable objects.
    /// Deployable objects include the Invisible Aircraft and camera definitions.
    /// </summary>
    public class DeployableObjects
    {
        /// <summary>
        /// This is the folder name, relative to the deployed file's directory, where backups are
        /// written before a file is changed.
        /// </summary>
        public const string BACKUP_FOLDER = "stb_backups";

        public enum Action
        {
            Deploy,
            Remove
        }

        /// <summary>
        /// Unknown is returned by deployers that cannot compare versions.
        /// </summary>
        public enum Tristate
        {
            Yes,
            No,
            Unknown
        };
    }
}
