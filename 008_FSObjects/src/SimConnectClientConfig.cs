/*
 * Keeps SimConnect client settings between a configuration file and the settings dialog. Load
 * either reads the file located by FileHelper.FindSimConnect or fills defaults; the Address and
 * Port values go into fields while every other line is kept verbatim and in order. The widget
 * methods copy the two values to and from text boxes, and Save validates them and then rewrites
 * the file at FileHelper.GetGlobalSimConnectPath with the kept lines followed by the Address and
 * Port lines. Load must run before Save, since Validate refuses until it has.
 */
namespace FSObjects
{
    using STB.Messages;
    using STB.Simulator;
    using STB.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class SimConnectClientConfig : ISimConnectClientConfig
    {
        /// <summary>
        /// Keys are matched exactly after trimming, so a line such as "address=host" is kept as an
        /// other line and Save then writes it back along with a new Address line.
        /// </summary>
        private const string SIM_COMPUTER_NAME_KEY = "Address";
        private const string PORT_KEY = "Port";

        private string _simComputerName;
        private string _port;
        /// <summary>
        /// Set by either branch of Load; stays false if reading the file throws.
        /// </summary>
        private bool _hasLoaded;

        /// <summary>
        /// Every line that is not an exact Address or Port line, including section headers and
        /// blank lines, untrimmed; Save writes them first, so the Address and Port lines always end
        /// up after the last of them.
        /// </summary>
        private List<string> _otherElements = new List<string>();

        public string simComputerName
        {
            get { return _simComputerName;  }
        }

        /// <summary>
        /// Load simulator configuration from INI file, initialising default values if the file is not found.
        /// </summary>
        /// <returns>True if no file was found and default values are used.
        /// False if the file was found and loaded.</returns>
        public bool Load()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FSObjects.SimConnectClientCfg.Load()");
            }

            string pathName = FileHelper.FindSimConnect();

            // null means no file was found, and defaults are used instead.
            if (pathName == null)
            {
                // Set FS2004 defaults.
                MakeDefaultValues();
                _hasLoaded = true;
                if (TraceLog.isActive)
                {
                    TraceLog.Write("> FSObjects.SimConnectClientCfg.Load() No file to load, using default values.");
                }
                // The default name is null, so Validate fails until the user supplies one.
                return true;
            }

            LoadFromFile(pathName);
            _hasLoaded = true;
            if (TraceLog.isActive)
            {
                TraceLog.Write("< FSObjects.SimConnectClientCfg.Load() Complete.");
            }

            return false;
        }

        public bool Exists()
        {
            return FileHelper.FindSimConnect() != null;
        }

        private void MakeDefaultValues()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write(">< FSObjects.SimConnectClientCfg.MakeDefaultValues()");
            }

            // Cleared first so a repeated Load does not append a second copy of the defaults.
            _otherElements.Clear();
            _otherElements.Add("[SimConnect]");
            _otherElements.Add("Protocol=IPv4");
            _otherElements.Add("MaxReceiveSize=4096");
            _otherElements.Add("DisableNagle=0");

            _simComputerName = null;
            _port = "2024";
        }

        /// <summary>
        /// _otherElements is cleared here, so each call replaces the lines already held.
        /// </summary>
        private void LoadFromFile(string path)
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FSObjects.SimConnectClientCfg.LoadFromFile() Path:" + path);
            }

            _otherElements.Clear();
            System.IO.StreamReader reader = new System.IO.StreamReader(path);
            string rLine;

            while ((rLine = reader.ReadLine()) != null)
            {
                // Splits on every '=', so only a line with exactly one '=' yields a key and value;
                // "Address=a=b" gives three parts, keyword stays null and the line is kept
                // verbatim.
                string[] keywordValue = rLine.Split('=');

                string keyword = null;
                string value = null;

                // Index is one element (one word) on the line.
                switch (keywordValue.Length)
                {
                    // A line without '=', such as "[SimConnect]", gives a keyword with a null
                    // value and falls to the default case.
                    case 1:
                        keyword = keywordValue[0].Trim();
                        break;

                    case 2:
                        keyword = keywordValue[0].Trim();
                        value = keywordValue[1].Trim();
                        break;
                }

                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("FSObjects.SimConnectClientCfg: Keyword {0}, Value {1} From line {2}", keyword, value, rLine));
                }

                // A null keyword matches no case and falls to default, so unsplittable lines are
                // preserved.
                switch (keyword)
                            {
                                // "Address=" stores an empty string, which Validate later rejects.
                                case SIM_COMPUTER_NAME_KEY:
                                    _simComputerName = value;
                                    break;

                                case PORT_KEY:
                                    // Stored without CheckPort; the value is only checked by
                                    // Validate on Save.
                                    _port = value;
                                    break;

                                default:
                                    // The original line, not the trimmed parts, is kept.
                                    _otherElements.Add(rLine);
                                    break;
                            }
            }

            reader.Close();

            if (TraceLog.isActive)
            {
                TraceLog.Write(
                    string.Format("< FSObjects.SimConnectClientCfg.LoadFromFile() SimComputer:{0}, Port:{1}, OtherLines:{2}",
                                    _simComputerName, _port, _otherElements.Count.ToString()));
            }
        }

        /// <summary>
        /// Perform all user interface validation, and write out all elements into a file.
        /// </summary>
        /// <returns>True if the configuration file is successfully saved, false if any element
        /// has an unacceptable value.</returns>
        public bool Save()
        {
            if (TraceLog.isActive)
            {
                TraceLog.Write("> FSObjects.SimConnectClientCfg.Save()");
            }

            // Nothing is written when any check fails; the message box has no owner window.
            string result = Validate();
            if (result != null)
            {
                MessageBox.Show(result, "SuperTrafficBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (TraceLog.isActive)
                {
                    TraceLog.Write("< FSObjects.SimConnectClientCfg.Save() IsValid returned: " + result);
                }
                return false;
            }

            // The destination comes from GetGlobalSimConnectPath, not from the FindSimConnect path
            // that Load read.
            string path = FileHelper.GetGlobalSimConnectPath();

            if (TraceLog.isActive)
            {
                TraceLog.Write("FSObjects.SimConnectClientCfg.Save() Writing to " + path);
            }

            // StreamWriter replaces any existing file content.
            System.IO.StreamWriter writer = new System.IO.StreamWriter(path);

            foreach (string otherElement in _otherElements)
            {
                writer.WriteLine(otherElement);
            }

            // Validate has already ensured both values are non-empty here.
            writer.WriteLine(string.Format("{0}={1}", SIM_COMPUTER_NAME_KEY, _simComputerName));
            writer.WriteLine(string.Format("{0}={1}", PORT_KEY, _port));

            writer.Close();

            if (TraceLog.isActive)
            {
                TraceLog.Write("< FSObjects.SimConnectClientCfg.Save() Complete.");
            }

            // OK.
            return true;
        }

        public void InitialiseSimComputerWidget(TextBox widget)
        {
            // A null name from the defaults shows as an empty text box.
            widget.Text = _simComputerName;
        }

        public void InitialisePortWidget(TextBox widget)
        {
            widget.Text = _port;
        }


        public void SetSimComputerName(TextBox widget)
        {
            // Stored unchecked; an empty name is only rejected by Validate.
            _simComputerName = widget.Text;
        }

        public string SetPort(TextBox widget)
        {
            // Returns null on success; on failure the message is returned and _port keeps its
            // previous value.
            string response = CheckPort(widget.Text);

            if (response == null)
            {
                _port = widget.Text;
            }

            return response;
        }

        private string CheckPort(string value)
        {
            ushort intValue;

            // Parsing as ushort rejects negative, non-numeric and over-range text, e.g. "-1",
            // "abc" or "70000"; "0" parses but fails the next test, and "2024" passes.
            if (ushort.TryParse(value, out intValue))
            {
                if (intValue > 0)
                {
                    // All OK.
                    return null;
                }
            }

            return "The SimConnect port must be a value in the range 1-65000";
        }

        /// <summary>
        /// Returns null if all elements have an acceptable value, otherwise the error message.
        /// </summary>
        public string Validate()
        {
            // Checks run in order and the first failure's message is returned.
            if (!_hasLoaded)
            {
                return "A configuration file has not been loaded, or a default configuration file has not been created in the object cache.";
            }

            if (string.IsNullOrEmpty(_simComputerName))
            {
                return string.Format("The Name or IP Address of the {0} computer cannot be blank.", FlightSimulator.GetSimulatorName());
            }

            if (string.IsNullOrEmpty(_port))
            {
                return "The SimConnect port value cannot be blank.  It must be a value in the range 1-65000";
            }


            // null here means all checks passed.
            string errorMsg = CheckPort(_port);

            return errorMsg;
        }
    }
}
