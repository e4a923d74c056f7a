/*
 * Loads settings from a line-based .ini file as each instance is constructed. It looks for a file
 * named after the executable in the STB app data folder, falls back to TrafficBoard.ini, and reads
 * the file line by line. A line starting with "[" sets the current stanza. The base class handles
 * [Trace], [Trace Flush] and [UT2 AI Supported] itself and hands every other line, with its
 * heading, to the subclass's ProcessStanza. Because this read runs inside the base constructor,
 * ProcessStanza is called before any derived constructor body has run.
 */
using System;
using System.IO;
using System.Windows.Forms;
using STB.Simulator;
using STB.Messages;

namespace STB.Utilities
{
   public abstract class ConfigurationFile
   {
      #region Data
      // Configuration file
      protected const string DEFAULT_CONFIGURATION_FILE = "TrafficBoard.ini";
      protected string _configPath;

      /// <summary>
      /// True when the simulator is FSX or FSXSE_SXS, or when a [UT2 AI Supported] stanza line
      /// reads TRUE; nothing in the file can set it back to false.
      /// </summary>
      private bool _ut2Supported;             
      
      #endregion
      
      #region protected methods
      #region Abstract
      /// <summary>
      /// Gets each non-blank, non-comment line that the built-in stanzas do not consume; stanza is
      /// the whole trimmed heading including brackets, and is null for lines before the first
      /// heading.
      /// </summary>
      protected abstract void ProcessStanza(string stanza, string line);
      #endregion
      #endregion

      /// <summary>
      /// Is UT2 AI supported ?
      /// AI aircraft in FSX do not support UT2, we cater for this scenario (i.e. this is used by UT2FPL)
      /// </summary>
      public bool isUt2Supported
      {
         get { return this._ut2Supported; }
      }

      public ConfigurationFile()
      {
         if (FlightSimulator.GetSimulator() == FlightSimulator.SIMULTATOR_TYPE.FSX ||
             FlightSimulator.GetSimulator() == FlightSimulator.SIMULTATOR_TYPE.FSXSE_SXS)
            _ut2Supported = true;

         ReadConfigFile();
      }

      /// <summary>
      /// Read the configuration file, if one exists.
      /// </summary>
      private void ReadConfigFile()
      {
         string line;
         string stanzaHeading = null;
         FileHelper fileHelper = FileHelper.Instance;

         // File name is product.ini
         if (_configPath == null)
         {
            string executable = System.IO.Path.GetFileNameWithoutExtension(Application.ExecutablePath); 
            string specificConfigFile = string.Format("{0}.ini", executable);
            this._configPath = fileHelper.GetStbAppDataFile(specificConfigFile);
         }
         
         if (File.Exists(_configPath) == false)
         {
            _configPath = fileHelper.GetStbAppDataFile(DEFAULT_CONFIGURATION_FILE);
            if (File.Exists(_configPath) == false)
               return;
         }

         StreamReader file = null;
         try
         {
            file = File.OpenText(_configPath);
            line = file.ReadLine();
            while (line != null)
            {
               line = line.Trim();
               // Comments
               if (line.Length > 0 && line.StartsWith("#") == false)
               {
                  // Headings are compared with case-sensitive equality on the whole trimmed line,
                  // so "[Trace]" matches but "[trace]" does not.
                  if (line.Substring(0, 1) == "[")
                     stanzaHeading = line;
                  else if (stanzaHeading == "[Trace]")
                     ConfigureTrace(line);
                  else if (stanzaHeading == "[Trace Flush]" && line.Trim().ToUpper() == "TRUE")
                     TraceLog.flush = true;
                  else if (stanzaHeading == "[UT2 AI Supported]" && line.Trim().ToUpper() == "TRUE")
                     _ut2Supported = true;
                  else
                     ProcessStanza(stanzaHeading, line);
               }
               line = file.ReadLine();
            }
         }
         finally
         {
            if (file != null)
               file.Close();
         }
      }
      
      private void ConfigureTrace(string value)
      {
         // Only TRUE, in any case, enables tracing; the trace file takes the executable's name
         // with a .txt extension.
         if (value.ToUpper() != "TRUE")
            return;
         FileHelper fileHelper = FileHelper.Instance;
         string product = System.IO.Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".txt";
         TraceLog.OpenTraceFile(fileHelper.GetStbAppDataFile(product));
      }
   }
}
