/*
 * Locates the simulator's exe.xml in its application data folder, creates it by copying a sample,
 * loads it into an XmlDocument and writes it back. Load must run before Save, because the document
 * is only created in Load. Save first copies the current file into a backup folder. It then writes
 * the document to a side file and copies that over the original, so exe.xml is only overwritten
 * once the new content has been written out in full.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using STB.Messages;
using STB.Simulator;
using STB.Utilities;


namespace STB.DeployableObjects
{
	public class SimExeXml
	{
		const string ExeXml = "exe.xml";
	
		protected XmlDocument _xmldoc;
		/// <summary>
		/// Stays null when no app data folder is found; Exists then returns false and Create
		/// returns without copying.
		/// </summary>
		string _exePath;
		string _folder;
		public string folder{get{return _folder;}}
		
		public SimExeXml()
		{
			if(TraceLog.isActive){TraceLog.Write("> FsObjects.SimExeXml.ctor()");}
			
			FileHelper fileHelper = FileHelper.Instance;
			
			_folder =fileHelper.GetSimAppDataFolder();
			if(!String.IsNullOrEmpty(_folder))
			{
				_exePath = string.Format(@"{0}\{1}", fileHelper.GetSimAppDataFolder(),ExeXml);
				if(TraceLog.isActive){TraceLog.Write("< FsObjects.SimExeXml.ctor() exePath:" + _exePath);}
			}
			else
			{
				if(TraceLog.isActive){TraceLog.Write("< FsObjects.SimExeXml.ctor() exePath is null.");}
			}
		}
		
		
		public bool FolderExists() 
		{
			if(string.IsNullOrEmpty(_folder))
			{
				return false;
			}
			return Directory.Exists(_folder);
		}
		public bool Exists() 
		{
			if(string.IsNullOrEmpty(_exePath))
			{
				return false;
			}
			return System.IO.File.Exists(_exePath);
		}
		
		public void Create()
		{
			if(TraceLog.isActive){TraceLog.Write("> FsObjects.SimExeXml.Create");}
				
			if(string.IsNullOrEmpty(_exePath))
			{
				if(TraceLog.isActive){TraceLog.Write("< FsObjects.SimExeXml.Create: No Path to sim app data folder.");}
				return ;
			}
			if(!FolderExists())
			{
				if(TraceLog.isActive){TraceLog.Write("< FsObjects.SimExeXml.Create: Application data folder does not exist.");}
				return ;
			}
			
			// Resolved against the application's startup folder, which holds the Samples folder.
			string src = Path.Combine(Application.StartupPath, @"Samples\exe.xml");
			if(TraceLog.isActive){TraceLog.Write(string.Format("FsObjects.SimExeXml.Create: Copying {0} to {1}",src,_exePath));}
			
			// The copy does not overwrite, so an existing exe.xml makes this throw rather than be
			// replaced.
			File.Copy(src,_exePath);
			
			if(TraceLog.isActive){TraceLog.Write("< FsObjects.SimExeXml.Create");}
			
		}
		
		public void Load()
		{
			if(TraceLog.isActive){TraceLog.Write("> FsObjects.SimExeXml.Load");}
				
			if(!Exists())
			{
				// When the file is missing, only a dialogue is shown, and the previous document
				// (or null) stays in place.
				Language.Dialogue(string.Format("{0} {2} file could not be found at {1}.",FlightSimulator.GetFullSimulatorName(),_exePath,ExeXml));
				
				return;
			}
			
			if(TraceLog.isActive){TraceLog.Write(string.Format("SimExeXml.Load: Loading from:{0}",_exePath));}
			
			_xmldoc = new XmlDocument();
			_xmldoc.Load(_exePath);
			if(TraceLog.isActive){TraceLog.Write("< FsObjects.SimExeXml.Load");}
			
		}
		
		protected void Save(Deployment.Command action)
		{
			if(TraceLog.isActive){TraceLog.Write("> FsObjects.SimExeXml.Save");}
			
			Backup(action);
			
			// Save first to stb file.
			
			string stbName = _exePath + "stb";
			
			
			if(TraceLog.isActive){TraceLog.Write(string.Format("SimExeXml.Save: Saving to:{0}",stbName));}
			
			// With an exe path of "...\exe.xml", the side file is "...\exe.xmlstb".
			_xmldoc.Save(stbName);
			
			// And rename my new file.
			
			if(TraceLog.isActive){TraceLog.Write(string.Format("SimExeXml.Save: Renaming XML:{0} to {1}",stbName,_exePath));}
		
			// The overwriting copy replaces the existing exe.xml, and the side file is then
			// removed.
			File.Copy(stbName,_exePath,true);
			File.Delete(stbName);
			
			if(TraceLog.isActive){TraceLog.Write("< FsObjects.SimExeXml.Save");}
		}
		
		private void Backup(Deployment.Command action)
		{
			if(TraceLog.isActive){TraceLog.Write("> FsObjects.SimExeXml.Backup");}
			
			FileHelper fileHelper = FileHelper.Instance;
			if(TraceLog.isActive){TraceLog.Write("FsCameraDeployer.ctor(): FileHelperFactory vended type: " + fileHelper.ToString());}
			
		    string backupFolder = string.Format(@"{0}\{1}",fileHelper.GetSimAppDataFolder(),"stb_backups");
			// The backup name joins the backup folder, "exe.xml" and the suffix that
			// MakeBackupFileName builds from the command name.
			string backFileName = string.Format(@"{0}\{1}.{2}",backupFolder,ExeXml,FileHelper.MakeBackupFileName(action.ToString(),null));
			if(TraceLog.isActive){TraceLog.Write(string.Format("FsObjects.SimExeXml.Backup: Backing up {0} to {1}",_exePath,backFileName));}
			
			System.IO.Directory.CreateDirectory(backupFolder);
			// Runs before Save writes anything, so the backup holds the previous contents. If
			// exe.xml is missing or the backup name already exists, this copy throws and Save
			// stops before writing.
			System.IO.File.Copy(_exePath, backFileName);
			
			if(TraceLog.isActive){TraceLog.Write("< FsObjects.SimExeXml.Backup");}	
		}	
	}
}
