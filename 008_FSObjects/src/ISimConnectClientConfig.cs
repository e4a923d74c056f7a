using System.Windows.Forms;

namespace FSObjects
{
	/// <summary>
	/// The widget methods take Windows Forms TextBox controls, so callers must make them on the
	/// thread that owns those controls.
	/// </summary>
	public interface ISimConnectClientConfig
	{
        /// <summary>
        /// Loads the saved configuration from persistent store.
        /// </summary>
        /// <returns>TRUE if successful.</returns>
		bool Load();

        /// <summary>
        /// Saves the current config to persistent store.
        /// </summary>
        /// <returns>TRUE if successful.</returns>
        bool Save();

		/// <summary>
		/// Initialises the widget provided with the SimComputer name.
		/// Called by GUI that configures SimConnect.
		/// </summary>
		/// <param name="widget">The widget provided for initialisation.</param>
		void InitialiseSimComputerWidget(TextBox widget);

		/// <summary>
		/// Initialises the widget provided with the port.
		/// Called by GUI that configures SimConnect.
		/// </summary>
		/// <param name="widget"></param>
		void InitialisePortWidget(TextBox widget);

		/// <summary>
		/// This is the counterpart of InitialiseSimComputerWidget and takes the computer name back
		/// from the same kind of widget.
		/// </summary>
		void SetSimComputerName(TextBox widget);

		/// <summary>
		/// Sets the port in response to selections by the user.
		/// </summary>
		/// <param name="widget"></param>
		/// <returns></returns>
		string SetPort(TextBox widget);

		/// <summary>
		/// Validates a configuration has been loaded.
		/// </summary>
		/// <returns>null if validation succeeded; an error message if validation failed.</returns>
		string Validate();
	}
}
