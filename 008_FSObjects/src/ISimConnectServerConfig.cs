using System.Windows.Forms;

namespace FSObjects
{
    public interface ISimConnectServerConfig
    {
        bool FileExists();

        bool FolderExists();

        /// <summary>
        /// errorMsg is passed by ref so that Load can hand back a message along with its result.
        /// </summary>
        bool Load( ref string errorMsg);

        bool Save();
        void CreateDefaults();

        /// <summary>
        /// Initialises the widget provided with the SimComputer name.
        /// </summary>
        /// <param name="widget"></param>
        void InitialiseSimComputerWidget( Label widget);

        /// <summary>
        /// Unlike the client configuration, the server shows the computer name in a Label, not a
        /// TextBox.
        /// </summary>
        void SetSimComputerName( Label widget);

        /// <summary>
        /// Validates a configuration has been loaded.
        /// </summary>
        /// <returns>null if validation succeeded; an error message if validation failed.</returns>
        string Validate();

        bool ContainsGlobal();

        bool AddGlobal();
    }
}
