using System.Windows.Forms;

// This file is intentionally empty.  We're not using or trying to save the application settings by default.
