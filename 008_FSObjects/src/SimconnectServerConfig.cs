using System;

#region Using Directives

using STB.Messages;
using STB.Utilities;		// FileHelper Instance


using System.IO;			// Directory class
using System.Xml;
using System.Windows.Forms;

#endregion

namespace FSObjects
{
	class SimConnectProperties
    {
		/// <summary>
		/// Used as the Port text of a newly added global node.
		/// </summary>
		public const string defaultPort = "2024";
    }


	/// <summary>
	/// This class extends the ISimConnectServerConfig interface by implementating an XML Simconnect.xml document loader.
	/// </summary>
	/// <remarks>
	/// A default SimConnect Server Configuration file can be copied from a sample file
	/// or if the file already exists then it can be loaded into an XmlDocument cache. Getters and Setters are provided for
	/// the main operational parameters; the full set can be manipulated on the raw XmlDocument cache.
	/// </remarks>
	public class SimConnectServerConfig : ISimConnectServerConfig
	{
		/// <summary>
		/// File name joined onto the sim app-data folder by the default constructor.
		/// </summary>
		public const string				CONFIG_FILE		= "simconnect.xml";

		//
		//	These members are NOT allowed to be accessed outside the class.
		//
		protected System.Xml.XmlDocument _xmldoc;		//  Set by Load.
		protected string				 _configPath;	//  Generated from a folder, then the filename.
		protected string				 _configFolder; //  Set to the program data folder.


		/// <summary>
		/// The no-arg constructor is for default production use of the class.
		/// </summary>
		/// <remarks>
		/// The default constructor derives the path from the sim application data folder for the 'simconnect.xml' config file.
		/// </remarks>
		public SimConnectServerConfig()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> FSObjects.SimconnectServerConfig.ctor()");
			}

			FileHelper instance = FileHelper.Instance;
			_configFolder = instance.GetSimAppDataFolder();
			
			// With no folder, _configPath stays null; FolderExists then fails, so Load, Save and
			// CreateDefaults all stop early.
			if (string.IsNullOrEmpty(_configFolder))
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("< FSObjects.SimconnectServerConfig.ctor() No path to sim install folder.");
				}
				return;
			}

			// The path is built once here; later changes to the folder are not seen.
			_configPath = string.Format("{0}\\{1}", _configFolder, CONFIG_FILE);

			if (TraceLog.isActive)
			{
				TraceLog.Write("< FSObjects.SimconnectServerConfig.ctor() configPath:" + _configPath);
			}
		}


		/// <summary>
		/// This constructor is provided for unit test purposes.
		/// </summary>
		/// <param name="folder">
		/// This parameter points to the FSX ProgramData folder.
		/// </param>
		/// <param name="file">
		/// This is just the filename, normally 'simconnect.xml'
		/// </param>
		public SimConnectServerConfig(string folder, string file)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> FSObjects.SimconnectServerConfig.ctor() for unit test");
			}

			_configFolder = folder;
			_configPath = string.Format("{0}\\{1}", _configFolder, file);

			if (TraceLog.isActive)
			{
				TraceLog.Write("< FSObjects.SimconnectServerConfig.ctor() configPath:" + _configPath);
			}
		}


		/// <summary>
		/// This predicated determines if the configuration folder exists or not.
		/// </summary>
		/// <returns>
		/// True if the configuration folder is known and exists.
		/// </returns>
		public bool FolderExists()
		{
            // A missing folder is reported as not existing, without calling Directory.Exists.
            if (string.IsNullOrEmpty(_configFolder))
			{
				return false;
			}

			return Directory.Exists(_configFolder);
		}


		/// <summary>
		/// This public method checks for the existence of a Global COMM node.
		/// </summary>
		/// <returns>
		/// The method returns TRUE if a Global node is found underneath the SimConnect.Xml node.
		/// </returns>
		public bool ContainsGlobal()
		{
			// Needs a loaded document; GetGlobalNode reads _xmldoc without a null check.
			return (null != GetGlobalNode()); 
		}


		/// <summary>
		///  This method adds a Global node to the document.
		/// </summary>
		/// <returns>
		///  The method returns TRUE if the Global node was added.
		/// </returns>
		public bool AddGlobal()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> FSObjects.SimconnectServerConfig.AddGlobal()");
			}

			//
			//	The check must pass in order to add the Global Tag with Address and Port underneath.
			//
			if (ContainsGlobal())
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("< FSObjects.SimconnectServerConfig.AddGlobal() Global node already exists.");
				}
				return false;
			}

			//
			//			<SimConnect.Comm>
			//				<Disabled>False</Disabled>
			//				<Protocol>IPv4</Protocol>
			//				<Scope>global</Scope>
			//				<Address>0.0.0.0</Address>
			//				<Port>2024</Port>
			//				<MaxClients>64</MaxClients>
			//				<MaxRecvSize>4096</MaxRecvSize>
			//				<DisableNagle>False</DisableNagle>
			//			</SimConnect.Comm>
			//

			XmlElement root				= _xmldoc.DocumentElement;
			// The new node goes under the document root, where GetGlobalNode's relative XPath will
			// look for it.
			XmlNode global				= _xmldoc.CreateNode(XmlNodeType.Element, "SimConnect.Comm", null);
			root.AppendChild(global);

			XmlNode disabled			= _xmldoc.CreateElement("Disabled");
			disabled.InnerText			= "False";
			global.AppendChild(disabled);

			XmlNode protocol			= _xmldoc.CreateElement("Protocol");
			protocol.InnerText			= "IPv4";
			global.AppendChild(protocol);

			// The Scope text must be exactly "global" for the XPath in GetGlobalNode to find this
			// node again.
			XmlNode scope				= _xmldoc.CreateElement("Scope");
			scope.InnerText				= "global";
			global.AppendChild(scope);

			XmlNode address				= _xmldoc.CreateElement("Address");
			address.InnerText			= "0.0.0.0";
			global.AppendChild(address);

			XmlNode port				= _xmldoc.CreateElement("Port");
			port.InnerText				= SimConnectProperties.defaultPort;
			global.AppendChild(port);

			XmlNode maxClients			= _xmldoc.CreateElement("MaxClients");
			maxClients.InnerText		= "64";
			global.AppendChild(maxClients);

			XmlNode maxRecvSize			= _xmldoc.CreateElement("MaxRecvSize");
			maxRecvSize.InnerText		= "4096";
			global.AppendChild(maxRecvSize);

			XmlNode disableNagle		= _xmldoc.CreateElement("DisableNagle");
			disableNagle.InnerText		= "False";
			global.AppendChild(disableNagle);

			if (TraceLog.isActive)
			{
				TraceLog.Write("< FSObjects.SimconnectServerConfig.AddGlobal()");
			}
			// Only the in-memory document is changed; Save must be called to write it.
			return true;
		}


		/// <summary>
		/// This method loads the XML from a file to the memory cache.
		/// </summary>
		/// <param name="errorMsg">
		/// If a problem occurs then this parameter will hold the message.
		/// </param>
		/// <returns>
		/// This method returns false if a problem occurred.
		/// </returns>
		public bool Load(ref string errorMsg)
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> FSObjects.SimconnectServerConfig.Load()");
			}

			if (!FolderExists())
			{
				errorMsg = "Unable to locate folder " + _configFolder;

				if (TraceLog.isActive)
				{
					TraceLog.Write("< FSObjects.SimconnectServerConfig.Load() Config Folder does not exist.");
				}

				return false;
			}

			if (!FileExists())
			{
				errorMsg = "Unable to locate file " + _configPath;

				if (TraceLog.isActive)
				{
					TraceLog.Write("< FSObjects.SimconnectServerConfig.Load() ConfigPath does not exist.");
				}
				return false;
			}

			// A new document is set before loading; a failed load resets _xmldoc to null, so
			// GetPort will try to load again.
			_xmldoc = new XmlDocument();
			// With the resolver set to null, no external DTDs or entities are fetched while
			// loading.
			_xmldoc.XmlResolver = null;

			try
			{
				_xmldoc.Load(_configPath);
			}
			catch (Exception e)
			{
				errorMsg = e.ToString();
				_xmldoc = null;

				if (TraceLog.isActive)
				{
					TraceLog.Write("< FSObjects.SimconnectServerConfig.Load()" + e);
				}
				return false;
			}

			if (TraceLog.isActive)
			{
				TraceLog.Write("< FSObjects.SimconnectServerConfig.Load() Complete.");
			}
			return true;
		}


		/// <summary>
		/// This method oaves the XML cache to a Simconnect.Xml configuration file.
		/// </summary>
		/// <returns>
		/// This method returns false if a problem occurred.
		/// </returns>
		public bool Save()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> FSObjects.SimconnectServerConfig.Save()");
			}
			if (_xmldoc == null)
			{
				// Calling Save before Load is a programming error, so it throws instead of
				// returning false.
				throw new InvalidOperationException("FSObjects.SimconnectServerConfig.Save():  Attempted to save an empty cache.");
			}

			if (!FolderExists())
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("< FSObjects.SimconnectServerConfig.Save() Folder does not exist.");
				}
				return false;
			}

			// Exceptions from writing are not caught and reach the caller.
			_xmldoc.Save(_configPath);

			if (TraceLog.isActive)
			{
				TraceLog.Write("< FSObjects.SimconnectServerConfig.Save() Complete.");
			}
			return true;
		}


		/// <summary>
		/// This method returns the path to the default configuration file.
		/// </summary>
		/// <returns>
		/// This method returns the path to the sample configuration file in the application's folder.
		/// </returns>
		private string GetDefaultFilePath()
		{
			return Path.Combine(Application.StartupPath, @"Samples\SimConnect Server\simconnect.xml");
		}


		/// <summary>
		/// This predicate determins if any Simconnect.Xml config file already exists.
		/// </summary>
		/// <returns>
		/// TRUE if the Simconnect.Xml file exists.
		/// </returns>
		public bool FileExists()
		{
			if (!FolderExists())
			{
				return false;
			}

			return File.Exists(_configPath);
		}


		/// <summary>
		/// This method creates a default 'Simconnect.xml' for the FSX Simconnect.dll server.
		/// </summary>
		public void CreateDefaults()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> FSObjects.SimconnectServerConfig.CreateDefaults()");
			}

			//
			//	Cannot write a FSX config file if the sim isn;t installed!
			//
			if (!FolderExists())
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("< FSObjects.SimconnectServerConfig.CreateDefaults() Sim install folder not found.");
				}

				return;
			}

			string defaultPath = GetDefaultFilePath();

			if (TraceLog.isActive)
			{
				TraceLog.Write(string.Format("FSObjects.SimconnectServerConfig.CreateDefaults() Copying from {0} to {1}", defaultPath, _configPath));
			}

			// File.Copy without overwrite throws if the target already exists, so check FileExists
			// first.
			File.Copy(defaultPath, _configPath);			

			if (TraceLog.isActive)
			{
				TraceLog.Write("< FSObjects.SimconnectServerConfig.CreateDefaults()");
			}
		}


		/// <summary>
		/// This method controls a GUI Label widget to get the free simulator computer name.
		/// </summary>
		/// <remarks>
		/// This method reads the simconnect "Address" element from the cache and sets the widget
		/// text to the "Address" element text.
		/// </remarks>
		/// <param name="widget">
		/// This is the Label to populate.
		/// </param>
		public void InitialiseSimComputerWidget(System.Windows.Forms.Label widget)
		{
			// GetAddressNode returns null for a missing global node, so the text is then null.
			string s = GetSimName(GetGlobalNode());
			widget.Text = s;
		}


		/// <summary>
		/// This method controls a GUI Label to determin the free simulator computer name
		/// </summary>
		/// <remarks>
		/// This method reads from a GUI Label and sets the Address from its text property.
		/// </remarks>
		/// <param name="widget">
		/// This is the Label that has been populated.
		/// </param>
		public void SetSimComputerName(Label widget)
		{
			SetSimName(GetGlobalNode(), widget.Text);
		}


		/// <summary>
		/// This method validates the configuration.
		/// </summary>
		/// <returns>
		/// The method always returns null.
		/// </returns>
		public string Validate()
		{
			return null;
		}



		/// <summary>
		/// This metyhod locates the node for the global SimConnect address/port, to allow non-restricted use of the service.
		/// </summary>
		/// <returns>
		/// The method returns either the node, or null which is also an indication that the node is missing.
		/// </returns>
		private XmlNode GetGlobalNode()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> FSObjects.SimconnectServerConfig.GetGlobalNode()");
			}

			XmlElement xmlElement = _xmldoc.DocumentElement;

			// The XPath is relative to the root and matches only a Comm node whose Scope child
			// text is exactly "global".
			string xpath = "SimConnect.Comm[Scope='global']";

			if (TraceLog.isActive)
			{
				TraceLog.Write(string.Format("FSObjects.SimconnectServerConfig.GetGlobalNode(): Searching node {0} for {1}", xmlElement, xpath));
			}

			XmlNode global = xmlElement.SelectSingleNode(xpath);
			
			if (TraceLog.isActive)
			{
				TraceLog.Write("< FSObjects.SimconnectServerConfig.GetGlobalNode() Node:" + global);
			}

			return global;
		}//GetGlobalNode



		/// <summary>
		/// This method searches for the Address node in the simconnect.xml file.
		/// </summary>
		/// <remarks>
		/// The method returns null if the global node is not present at all.
		/// </remarks>
		/// <param name="commNode">
		/// This node is located under XmlDoc/SimConnect.Xml/Comm/[Global].
		/// </param>
		private static XmlNode GetAddressNode(XmlNode commNode)
		{
			string xpath = "Address";

			if (null == commNode)
			{
				return null;
			}

			return commNode.SelectSingleNode(xpath);
		}//GetAddressNode()


		/// <summary>
		/// This method extracts the simulator-facing computer name from the SimConnect.Comm.Global node.
		/// </summary>
		/// <param name="globalNode">
		/// This node is located under XmlDoc/SimConnect.Xml/Comm/[Global].
		/// </param>
		/// <returns>
		/// The address text, or null if there is no Address node.
		/// </returns>
		private static string GetSimName(XmlNode globalNode)
		{
			//
			//	Get *this* computer's address to show on the simulator computer.
			//	<Address>127.0.0.1</Address>
			//
			XmlNode addressNode = GetAddressNode(globalNode);

			if (null == addressNode)
			{
				return null;
			}

			// An empty Address element has no child, so FirstChild is null and this line throws.
			return addressNode.FirstChild.Value;
		}
		

		/// <summary>
		/// This method searches for a the SimConnect Global/Port node and returns the port it routes front-and.
		/// </summary>
		/// <returns>
		/// The method returns null when the node cannot be found.
		/// </returns>
		public string GetPort()
		{
			if (TraceLog.isActive)
			{
				TraceLog.Write("> FSObjects.SimconnectServerConfig.GetPort()");
			}

			//
			//	Ensure that the configuration is loaded from the file.
			//
			if (null == _xmldoc)
			{
				string errMsg = null;

				if (!Load(ref errMsg))
				{
					MessageBox.Show("SimConnectServerConfig.GetPort(): Unable to determine the port as the SimConnect Server configuration file failed to load tue to the following error: " + errMsg);

					if (TraceLog.isActive)
					{
						TraceLog.Write("< FSObjects.SimconnectServerConfig.GetPort() Load failed.");
					}
					return null;
				}
			}

			//
			//	Locate the Global SimConnect address/port.
			//
			XmlNode globalNode = GetGlobalNode();

			if (null == globalNode)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("< FSObjects.SimconnectServerConfig.GetPort() Global node not found.");
				}
				return null;
			}

			//
			//	Extract the port from the Global node.
			//
			string xpath	= "Port";
			XmlNode portNode = globalNode.SelectSingleNode(xpath);
			
			if (null == portNode)
			{
				if (TraceLog.isActive)
				{
					TraceLog.Write("< FSObjects.SimconnectServerConfig.GetPort() Port Node not found.");
				}
				return null;
			}

		
			// An empty Port element has no text child, so this line throws.
			return portNode.FirstChild.Value;
		}//GetPort()


		/// <summary>
		/// This method searches the supplied (global) node for the 'Address' tag and sets its contents to the given value.
		/// </summary>
		/// <param name="globalNode">
		/// This node is a Simconnect configuration for a SimConnect.Comm node that is scoped 'global'.
		/// </param>
		/// <param name="value">
		/// This is the new address.
		/// </param>
		/// <returns>
		/// TRUE if the setting succeeded.
		/// </returns>
		private static bool SetSimName(XmlNode globalNode, string value)
		{
			//
			//	Get *this* computer's address to show on the simulator computer.
			//
			XmlNode addressNode = GetAddressNode(globalNode);
			
			if (null == addressNode)
			{
				return false;
			}

			//
			//	Replace the address.
			//
			addressNode.FirstChild.Value = value;
			return true;
		}//SetSimName
	}//SimConnectServerConfig
}//FSObjects
