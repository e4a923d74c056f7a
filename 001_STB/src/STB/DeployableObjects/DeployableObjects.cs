/*
 * Holds the action names passed to the elevated helper and the backup folder name that deployers
 * share.
 */
using System;


using Microsoft.Win32;
using System.Security.Principal;
using System.Windows.Forms;

using STB.Utilities;
using STB.Messages;
using STB.Simulator;


namespace STB.DeployableObjects
{
    public class DeployableObjects
    {
        public enum Action { Deploy, Remove };
        public const string BACKUP_FOLDER = "stb_backups";

    }
}
