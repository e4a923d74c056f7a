using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

using FSObjects;
using STB.Messages;
using STB.Simulator;
using STB.Utilities;

namespace STB.DeployableObjects
{
	
	/// <summary>
	/// Provides functionality to determine whether the Simconnect server (simconnect.xml) 
	/// can be deployed by hooking in to the SuperTrafficBoard.
	/// Class methods can also be used to Redeploy the parameters contained in the
	/// simconnect.xml file if it has been deployed, or deploy the parameters if
	/// it has not been deployed
	/// </summary>
	public class SimConnectServerDeployer : SimConnectServerConfig, IDeployableObjects
	{
		/// <summary>
		/// The base class locates simconnect.xml; this class only decides and applies the global
		/// entry.
		/// </summary>
		public SimConnectServerDeployer()
		{
			if(TraceLog.isActive){TraceLog.Write(">< SimConnectServerDeployer.ctor()");}
		}
		/// <summary>
		/// For use by the UnitTest Method only
		/// </summary>
		public SimConnectServerDeployer(string folder, string file) : base (folder,file)
		{
			if(TraceLog.isActive){TraceLog.Write(">< SimConnectServerDeployer.ctor() for unit test.");}
		}
		
		/// <summary>
		/// Returns null when every case passes, otherwise the message of the first failing case; it
		/// stops at the first failure.
		/// </summary>
		public static string UnitTest()
		{
			// Test 1: File does not exist. Return false;
			SimConnectServerDeployer DT = new SimConnectServerDeployer("rubbish","and some more");
			
			if(DT.IsDeployed())
			{
				return ("SimConnectServerDeployer.UnitTest(): Failed on a non existant XML file representing a deployed state.");
			}
			
			// Test 2:File exists, but no global element, return false.
			
			string testFs = @"..\..\..\..\..\DeployableObjects\DeployableObjects\Test Files\";
			
			// Relative to the working directory, so these cases depend on running from the
			// expected build output folder.
			DT = new SimConnectServerDeployer(testFs,"SimConnect.NoGlobal.xml");
			
			if(DT.IsDeployed())
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on an XML file without a global configuration representing a deployed state.");
			}
			
			// Test 3:File exists, but has global element, return true.
			
			DT = new SimConnectServerDeployer(testFs,"SimConnect.Deployed.xml");
			
			if(!DT.IsDeployed())
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on an XML file with a global configuration not representing a deployed state.");
			}
			
			// Test 4 : is deployable for a file that does not exist.
			string errorMsg = null;
			DT = new SimConnectServerDeployer("rubbish","and some more");
			
			if(DT.IsDeployable(ref errorMsg))
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on non-existant containing folder reporting as deployable.");
			}
			if(!errorMsg.StartsWith("Unable to determine or locate the folder required to contain the simconnect server configuration file"))
			{
				return ("SimConnectServerDeployer.UnitTest(): Failed on non-existant containing folder reporting unexpected error msg " + errorMsg);
			}
			// Test 5 : is deployable for a file that was deployed on an xml file without a global config.	
			errorMsg = null;
			SimConnectServerDeployer DT1 = new SimConnectServerDeployer(testFs,"rubbish");
			
			if(!DT1.IsDeployable(ref errorMsg))
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on non-existant file reporting as not deployable.");
			}
			
			if(errorMsg != null)
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on non-existant file reporting unexpected isDeployable error msg " + errorMsg);
			}
			
			// Test 6 : is deployable for a file requesting deployment on an xml file with a global config.
			errorMsg = null;
			DT1 = new SimConnectServerDeployer(testFs,"SimConnect.Deployed.xml");
			
			if(DT1.IsDeployable(ref errorMsg))
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on XML file with global configuration reporting as deployable.");
			}
			
			if(errorMsg != "The Simconnect server configuration file simconnect.xml is already deployed and contains a global configuration entry.")
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on XML file with global configuration reporting unexpected isDeployable error msg " + errorMsg);
			}
			
			// Test 7 : is deployable for a file requesting deployment on an xml file without a global config.
			errorMsg = null;
			DT1 = new SimConnectServerDeployer(testFs,"SimConnect.NoGlobal.xml");
			
			if(!DT1.IsDeployable(ref errorMsg))
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on XML file without a global configuration reporting as not deployable.");
			}
			
			if(errorMsg != null)
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on XML file without a global configuration reporting unexpected isDeployable error msg " + errorMsg);
			}
			
			// Test 8 : Deploy command for a file requesting deployment on an xml file with a global config.
			errorMsg = null;
			DT1 = new SimConnectServerDeployer(testFs,"SimConnect.Deployed.xml");
			
			if(DT1.Deploy(ref errorMsg))
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on existing XML file with global configuration reporting successful deployment.");
			}
			
			if(errorMsg != "The Simconnect server configuration file simconnect.xml is already deployed and contains a global configuration entry.")
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on existing XML file with global configuration reporting unexpected Deploy error msg " + errorMsg);
			}
			
			// Test 9 : Deploy command for a file that does not exist.
			errorMsg = null;
			DT1 = new SimConnectServerDeployer("rubbish","and some more");
			
			if(DT1.Deploy(ref errorMsg))
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on non-existant containing folder reporting as successful deployment.");
			}
			if(!errorMsg.StartsWith("Unable to determine or locate the folder required to contain the simconnect server configuration file"))
			{
				return ("SimConnectServerDeployer.UnitTest(): Failed on non-existant containing folder reporting unexpected Deploy error msg " + errorMsg);
			}
			
			// Test 10 : is deployable for a file that exists, and does not have the global element (in which case its created.)
			string testXml = testFs + "\\New.SimConnect.Deployed.xml";
			// Removed first so the deploy below takes the create-from-defaults path.
			if(File.Exists(testXml))
			{
				File.Delete(testXml);
			}
			errorMsg = null;
			DT1 = new SimConnectServerDeployer(testFs,"New.SimConnect.Deployed.xml");
			
			if(!DT1.Deploy(ref errorMsg))
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on non-existing XML file reporting deployment failure.");
			}
			
			if(errorMsg != null)
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on non-existing XML file reporting unexpected Deploy error msg " + errorMsg);
			}
			
			if(!DT1.IsDeployed())
			{
				return("SimConnectServerDeployer.UnitTest(): Deployment of default XML file successful, however it does not report as IsDeployed()");
			}
			
			// Test 11 : Deploy command for a file with corrupt XML.
			errorMsg = null;
			DT1 = new SimConnectServerDeployer(testFs,"SimConnect.Corrupt.xml");
			
			if(DT1.Deploy(ref errorMsg))
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on corrupt XML reporting as successful deployment.");
			}
			
			// The expected text is the parser's own message, so it ties this case to the exact
			// content of the corrupt test file.
			if(!errorMsg.StartsWith("System.Xml.XmlException: The 'SimConnect.Comm' start tag on line 6 does not match the end tag of 'SimBase.Document'. Line 15, position 3."))
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on corrupt XML reporting unexpected Deploy error msg " + errorMsg);
			}
			
			// Test 12 Deploy command for a file requesting deployment on an xml file with a global config.
			errorMsg = null;
			DT1 = new SimConnectServerDeployer(testFs,"SimConnect.Deployed.xml");
			
			if(DT1.Deploy(ref errorMsg))
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on XML file with global configuration reporting as successfully deployed.");
			}
			
			if(errorMsg != "The Simconnect server configuration file simconnect.xml is already deployed and contains a global configuration entry.")
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on XML file with global configuration reporting unexpected deploy error msg " + errorMsg);
			}
			
			// Test 13 : is deployable for a file that exists, and does not have the global element.
			errorMsg = null;
			string testSource = testFs + "\\SimConnect.NoGlobal.xml";
			string testDestination = testFs + "\\New.SimConnect.NoGlobal.xml";
			
			// Works on a copy so the NoGlobal source file stays unmodified for the other cases.
			File.Copy(testSource,testDestination,true);
			
			DT1 = new SimConnectServerDeployer(testFs,"New.SimConnect.NoGlobal.xml");
			
			if(!DT1.Deploy(ref errorMsg))
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on XML file without global reporting deployment failure.");
			}
			
			if(errorMsg != null)
			{
				return("SimConnectServerDeployer.UnitTest(): Failed on XML file without global reporting unexpected Deploy error msg " + errorMsg);
			}
			
			if(!DT1.IsDeployed())
			{
				return("SimConnectServerDeployer.UnitTest(): Deployment to XML file without global successful, however it does not report as IsDeployed()");
			}
		
			return null;
		}
		
		/// <summary>
		/// Deployed means the file exists, parses, and already holds the global configuration
		/// entry; a load failure counts as not deployed.
		/// </summary>
		public bool IsDeployed()
		{
			if (!FileExists())
			{
				return false;
			}
			
			string errorMsg = null;
			if(!Load(ref errorMsg))
			{
				return false;
			}
			
			return ContainsGlobal();
		}
		
		/// <summary>
		/// A missing file in an existing folder is deployable because Deploy will create it from
		/// defaults; only the folder must exist.
		/// </summary>
		public bool IsDeployable(ref string errorMsg)
		{
			if(TraceLog.isActive){TraceLog.Write("> SimConnectServerDeployer.IsDeployable()");}
			
			if(!FolderExists())
			{
				// Placeholder {1} comes before {0} in the text; the argument order matches that.
				errorMsg = string.Format("Unable to determine or locate the folder required to contain the simconnect server configuration file {1}.  This is usually the {0} installation folder.",FlightSimulator.GetSimulatorName(),"simconnect.xml"); 
				if(TraceLog.isActive){TraceLog.Write("< SimConnectServerDeployer.IsDeployable() False, " + errorMsg);}
				
				return false;
			}
			
			if(!FileExists())
			{
				if(TraceLog.isActive){TraceLog.Write("< SimConnectServerDeployer.IsDeployable() True.");}
				
				return true;
			}
			
			// A parse failure leaves the load error text in errorMsg for the caller.
			if(!Load(ref errorMsg))
			{
				if(TraceLog.isActive){TraceLog.Write("< SimConnectServerDeployer.IsDeployable() false.");}	

				return false;
			}
			
			if(ContainsGlobal())
			{	
				errorMsg = string.Format("The Simconnect server configuration file {0} is already deployed and contains a global configuration entry.","simconnect.xml");

				if(TraceLog.isActive){TraceLog.Write("< SimConnectServerDeployer.IsDeployable() false.");}	

				return false;
			}
			if(TraceLog.isActive){TraceLog.Write("< SimConnectServerDeployer.IsDeployable() True.");}

			return true;
		}
		
		public bool Deploy(ref string errorMsg)
		{
			if(TraceLog.isActive){TraceLog.Write("> SimConnectServerDeployer.Deploy()");}
			
			// Checked before IsDeployable so an existing global entry gives this message rather
			// than the deployable check's wording.
			if (IsDeployed())
			{
				errorMsg = string.Format("The Simconnect server configuration file {0} is already deployed and contains a global configuration entry.","simconnect.xml"); 
				if(TraceLog.isActive){TraceLog.Write("< SimConnectServerDeployer.Deploy() Already deployed.");}
				
				return false;
			}
			
			if (!IsDeployable(ref errorMsg))
			{
				if(TraceLog.isActive){TraceLog.Write("< SimConnectServerDeployer.Deploy() UnDeployable.");}
				
				return false;
			}
			
			// No file means defaults are written and nothing is loaded or merged.
			if(!FileExists())
			{
				CreateDefaults();
				
				if(TraceLog.isActive){TraceLog.Write("< SimConnectServerDeployer.Deploy() Deployed from default file.");}
				
				return true;
			}
			
			if (!Load(ref errorMsg))
			{
				if(TraceLog.isActive){TraceLog.Write("< SimConnectServerDeployer.Deploy() Unable to load.");}
				
				return false;
			}
			// Reached only after ContainsGlobal was false, so a false here comes from AddGlobal
			// itself.
			if(!AddGlobal())
			{
				errorMsg = string.Format("The Simconnect server configuration file {0} is already deployed.","simconnect.xml"); 
				if(TraceLog.isActive){TraceLog.Write("< SimConnectServerDeployer.Deploy() Already deployed.");}
				
				return false;
			}
			
			// The global entry is only in memory until this save succeeds.
			if (!Save())
			{
				errorMsg =  string.Format("The Simconnect server configuration file {0} could not be saved.","simconnect.xml"); 
				if(TraceLog.isActive){TraceLog.Write("< SimConnectServerDeployer.Deploy() Unable to save.");}
				
				return false;
			}
			
			if(TraceLog.isActive){TraceLog.Write("< SimConnectServerDeployer.Deploy() Deployed by adding global configuration.");}
			
			return true;
		}	
		
		public void Remove()
		{
			throw new NotImplementedException("SimConnectServerDeployer.Remove()");
		}
		
		public bool requiresElevation()
		{
			return false;
		}
	}
}
