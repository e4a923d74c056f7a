/*
 * Warning dialog for a machine where both FSX and the FSX Steam Edition dual install are present.
 * CheckAndNotify asks the registry helper whether both exist, then checks the suppression flag
 * kept in user settings, and shows the dialog modally only if it is not suppressed. SaveSettings
 * writes the given state to that flag and saves the settings at once.
 */
using System.Windows.Forms;

namespace STB.Utilities
{
   public class SteamCoexistanceWarning : WarningDialogue
   {
      private const string MSG = "STB has detected both regular Microsoft FSX (MS-FSX) and FSX Steam Edition (FSX-SE Dual Installation) on this computer.  This version of STB is designed for MS-FSX or FSX-SE installed standalone; it will not work correctly if you try to use it with FSX-SE.\n\n" +
                                 "If you require a version of STB designed to work with FSX-SE when installed on the same computer with MS-FSX, please contact us for further assistance.  Our details can be found at www.simdesk.example";

      public SteamCoexistanceWarning () : base (MSG) { }

      public override bool IsSupressed()
      {
         return Properties.Settings.Default.SteamCoExistanceWarning;
      }

      protected override void SaveSettings(bool warningControlState)
      {
         Properties.Settings.Default.SteamCoExistanceWarning = warningControlState;
         Properties.Settings.Default.Save();
      }

      public static void CheckAndNotify(IWin32Window owner)
      {
         // No dialog object is created unless the registry check reports both installs.
         if (stbRegistry.DoesFsxSeCoexist())
         {
            SteamCoexistanceWarning warningDlg = new SteamCoexistanceWarning();
            if (warningDlg.IsSupressed() == false)
               warningDlg.ShowDialog (owner);
         }
      }
   }
}
