/*
 * Deploys a simulator host name and optional ports into STB's own configuration file through the
 * StbExeConfigFile base class. IsDeployed reloads the file and compares the host and ports. Deploy
 * loads, updates, and then calls IsDeployed to confirm the values were stored. IsDeployable only
 * checks that the .config file exists.
 */
using System;
using System.IO;
using System.Windows.Forms;

using STB.ExeConfig;
using STB.Messages;
using STB.Simulator;
using STB.Utilities;

namespace STB.DeployableObjects
{
	public class StbExeConfigDeployer : StbExeConfigFile,IDeployableObjects
	{
		string _requiredSimComputerName;
		/// <summary>
		/// -1 means no port was given, so IsDeployed skips that port check; only the three-argument
		/// constructor sets real values.
		/// </summary>
		int _requiredUt2Port = -1;
		int _requiredStbdsPort = -1;
		
		
		public StbExeConfigDeployer(string simComputerName)
		{
			if(TraceLog.isActive){TraceLog.Write(string.Format(">< StbExeConfigDeployer.ctor(): SimComputerName:{0}",simComputerName));}
			
			// Stored lowercased and compared with == in IsDeployed, so a host read back in
			// different casing does not count as deployed.
			_requiredSimComputerName = simComputerName.ToLower();
			
		}
		public StbExeConfigDeployer(string simComputerName, int stbDsPort, int ut2Port) : this(simComputerName)
		{
			if(TraceLog.isActive){TraceLog.Write(string.Format(">< StbExeConfigDeployer.ctor(): SimComputerName:{0}, stbds:{1}, ut2:{2}",simComputerName,stbDsPort,ut2Port));}
		
			_requiredStbdsPort = stbDsPort;
			_requiredUt2Port = ut2Port;
			
		}
		
		public bool IsDeployed()
		{
			base.Load();

			if(base.StbDataServerHost != _requiredSimComputerName ) return false; // Ok we are not pointing at the right host.
			if(_requiredStbdsPort != -1 && base.StbDataServerPort != _requiredStbdsPort) return false; // Wrong port.
			if(_requiredUt2Port != -1 && base.ut2TransmissionPort != _requiredUt2Port) return false; // Wrong Port.
			
			// Ok its deployed.
			return true;
		}
		
		public  bool IsDeployable(ref string msg)
		{
			// Determine if I can push the button.
			string fqFileName = base.GetPath() + ".config";
			if(System.IO.File.Exists(fqFileName))
			{
				return true;
			}
			
			msg = string.Format("Configuration file {0} cannot be found.",fqFileName);
			
			return false;
		}
		
		public  bool Deploy(ref string msg)
		{
			if(TraceLog.isActive){TraceLog.Write("> StbExeConfigDeployer.Deploy");}
				
			base.Load();
			try
			{
				base.Update(_requiredUt2Port,_requiredSimComputerName,_requiredStbdsPort);
			}
			catch(Exception e)
			{
				// Any exception from Update becomes this message, with its stack trace, and a
				// false result.
				msg = string.Format("{0}\n\n{1}",e.Message, e.StackTrace);
				if(TraceLog.isActive){TraceLog.Write("< StbExeConfigDeployer.Deploy Exception:" + msg);}
				
				return false;
			}
			
			// Deployment counts only if a fresh load matches the required host and ports.
			bool deployed = IsDeployed();
			if(TraceLog.isActive){TraceLog.Write("< StbExeConfigDeployer.Deploy State:" + deployed);}
			return deployed;
		}
		
		public bool requiresElevation()
		{
			// Have to run as administrator (elevation) if this path is under program files.
			return true;
		}
		
		[Obsolete("Not implemented, no alternative.")]
		public void Remove()
		{
			throw new StbUserException("StbExeConfigDeployer.Remove() not implemented.");
		}
	}
}
