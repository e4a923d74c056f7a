/*
 * Provides the make-runways warning dialogue. Its text comes from the language table through
 * Language.GetNLSText, and its suppression flag lives in the application settings: IsSupressed
 * reads the flag and SaveSettings writes and persists it.
 */
namespace FSObjects
{
    using System;
    using System.Windows.Forms;
    using STB.Utilities;
    using STB.Messages;
    using FSObjects.Properties;

    public class MakeRunwaysWarning : WarningDialogue
    {
        #region construction
        //_______________________________________________________________________constructor
        //    date      description
        // 19/03/2009   Created.
        public MakeRunwaysWarning() : base(Language.GetNLSText(Language.STRING_KEYS.MAKE_RUNWAYS_WARNING))
        {
        }
        #endregion
        #region overrides
        //_________________________________________________________________________IsSupressed
        //    date      description
        // 19/03/2009   Created.
        public override bool IsSupressed()
        {
            // Starts as false, so the warning is shown whenever the setting cannot be read.
            bool suppressWarning = false;

            try
            {
                suppressWarning = Settings.Default.MakeRunways_SupressWarning;
            }
            catch (NullReferenceException ex)
            {
                // Only a NullReferenceException from reading the settings is caught here; it is
                // logged and the default false is returned.
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("MakeRunwaysWarning: Exception received from loading windows properties: {0}", ex));
                }
            }

            return suppressWarning;
        }

        //___________________________________________________________________________SaveSettings
        //    date      description
        // 19/03/2009   Created.
        protected override void SaveSettings(bool warningControlState)
        {
            Settings.Default.MakeRunways_SupressWarning = warningControlState;
            // Save persists the new value, so the choice is still there after a restart.
            Settings.Default.Save();
        }
        #endregion
    }
}
