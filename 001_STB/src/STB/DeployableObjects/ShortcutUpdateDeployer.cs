using System;
using System.IO;
using System.Windows.Forms;
using STB.Messages;

namespace STB.DeployableObjects
{
	/// <summary>
	/// Upgrades the start menu items and desktop shortcut from 3.1 naming to 3.2 naming.
	/// This class is needed because the start menu folder name and desktop shortcut name cannot
	/// be upgraded via the installer, because the installer requires a different application guid for the
	/// new installation.  And because the application GUID needs to be different, this prevents the
	/// installer from updating the existing 3.1 settings.
	/// </summary>
	public class ShortcutUpdateDeployer : IDeployableObjects
	{
		string _oldStbStartMenuFolder;
		string _newStbStartMenuFolder;
		string _oldStbDesktopShortcut;
		string _newStbDesktopShortcut;
		
		public ShortcutUpdateDeployer()
		{
			if(TraceLog.isActive){TraceLog.Write("> ShortcutUpdateDeployer.ctor()");}
			
			// Uses the per-user start menu, not the common one.
			string startMenu = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
			_oldStbStartMenuFolder = string.Format("{0}\\Programs\\SuperTrafficBoard V3.1", startMenu);
			_newStbStartMenuFolder = string.Format("{0}\\Programs\\SuperTrafficBoard for FSX", startMenu);
			
			string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			_oldStbDesktopShortcut = string.Format("{0}\\Super Traffic Board V3.1.lnk", desktop);
			_newStbDesktopShortcut = string.Format("{0}\\STB V3.2 for FSX.lnk", desktop);
			
			if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.ctor()");}
		}
		
		/// <summary>
		/// Determine whether the updated start menu group and desktop shortcut exist.
		/// </summary>
		/// <returns>true if the start menu group and desktop shortcut have been 
		/// updated to STB 3.2 naming.
		/// </returns>
		public bool IsDeployed()
		{
			try
			{
				bool hasOldMenu = Directory.Exists(_oldStbStartMenuFolder); 
				bool hasOldShortcut = File.Exists(_oldStbDesktopShortcut);
				
				if(TraceLog.isActive){TraceLog.Write(string.Format("< ShortcutUpdateDeployer.IsDeployed() oldMenu:{0}, oldShortcut:{1}",hasOldMenu,hasOldShortcut));}
				
				
				// Reports deployed when neither old item exists, since there is then nothing left
				// to rename.
				bool ret = (!hasOldMenu && !hasOldShortcut);//How can a Deployable item report that its deployed, if there is nothing to redeploy.
				
				if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.IsDeployed() " + ret);}
				
				return ret; 
			}
			catch(Exception e)
			{
				if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.IsDeployed() Exception: " + e);}
			}
			
			// An exception while probing is reported as deployed, so Deploy is not attempted on an
			// unreadable state.
			return true;
		}
		/// <summary>
		/// Determine if the updated start menu group and desktop shortcut can be deployed.
		/// </summary>
		/// <returns>true if the start menu group and desktop shortcut are not deployed, but can be.</returns>
		public bool IsDeployable(ref string errorMsg)
		{
			if(TraceLog.isActive){TraceLog.Write("> ShortcutUpdateDeployer.IsDeployable()");}
			
			try
			{
				bool hasOldMenu = Directory.Exists(_oldStbStartMenuFolder); 
				bool hasOldShortcut = File.Exists(_oldStbDesktopShortcut);
				bool hasNewMenu = Directory.Exists(_newStbStartMenuFolder); 
				bool hasNewShortcut = File.Exists(_newStbDesktopShortcut);
	
				
				if(TraceLog.isActive){TraceLog.Write(string.Format("ShortcutUpdateDeployer.IsDeployable() oldMenu:{0}, oldShortcut:{1}, newMenu:{2}, newShortcut:{3}",hasOldMenu,hasOldShortcut,hasNewMenu,hasNewShortcut));}
				
				// There is something to rename, and the rename should not fail if one of these already exist.
				bool ret = ((hasOldMenu || hasOldShortcut) && (!hasNewMenu && !hasNewShortcut));
				
				if(!ret)
				{
					errorMsg = string.Format("Unable to locate the desktop shortcut and Start Menu group for STB V3.1, or the upgraded shortcut and start menu group already exist\\nV3.1 Shortcut: {0}\nV3.1 Start Menu Group: {1},  V3.2 Shortcut: {2}\nV3.2 Start Menu Group: {3}", _oldStbDesktopShortcut, _oldStbStartMenuFolder,hasNewMenu,!hasNewShortcut);
				}
				
				if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.IsDeployable() " + ret);}
				
				return ret;
			}
			catch(Exception e)
			{
				if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.IsDeployable() Exception: " + e);}	
				
				errorMsg = e.ToString();
			}
			
			return false;
		}
		/// <summary>
		/// Rename the start menu group and desktop shortcut.
		/// </summary>
		/// <returns>true if the start menu group and desktop shortcut could be renamed.</returns>
		public bool Deploy(ref string errorMsg)
		{
			if(TraceLog.isActive){TraceLog.Write("> ShortcutUpdateDeployer.Deploy()");}
				
			// Rechecks deployability here so Deploy never moves anything when a new name is
			// already taken.
			if(!IsDeployable(ref errorMsg))
			{
				if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.Deploy():  Not Deployable: " + errorMsg);}	
				
				return false;
			}
			
			// Each upgrade step reports its own failures in a message box and returns normally, so
			// Deploy returns true even if a move failed.
			UpgradeShortcut();
			UpgradeStartMenu();
			
			if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.Deploy():  Complete");}	
			
			return true;
		}
		
		public void UpgradeShortcut()
		{
			if(TraceLog.isActive){TraceLog.Write("> ShortcutUpdateDeployer.UpgradeShortcut()");}	
			
			try
			{
				// Only one of the two old items may exist; a missing one is skipped silently.
				if(!File.Exists(_oldStbDesktopShortcut))
				{
					if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.UpgradeShortcut() No old shortcut to migrate.");}	
					return;
				}
				
				if(File.Exists(_newStbDesktopShortcut))
				{
					string whatsWrong = string.Format("The upgraded shortcut {0} already exists. Shortcut {1} cannot be upgraded.",_newStbDesktopShortcut,_oldStbDesktopShortcut);
					MessageBox.Show(null, whatsWrong,"SuperTrafficBoard", MessageBoxButtons.OK,MessageBoxIcon.Warning);
					
					if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.UpgradeShortcut() " + whatsWrong);}	
					
					return;
				}
				
				if(TraceLog.isActive){TraceLog.Write(string.Format("ShortcutUpdateDeployer.UpgradeShortcut(): Moving {0} to {1}",_oldStbDesktopShortcut,_newStbDesktopShortcut));}	
				
				// File.Move throws if the target exists, which the check above avoids; any other
				// failure is shown, not rethrown.
				File.Move(_oldStbDesktopShortcut,_newStbDesktopShortcut);
				
				if(TraceLog.isActive){TraceLog.Write("ShortcutUpdateDeployer.UpgradeShortcut(): Moved!");}	
			}
			catch(Exception e)
			{
				string whatsWrong = string.Format("The following eror occurred when trying to upgrade shortcut {0} to {1}\n\n{2}",_oldStbDesktopShortcut,_newStbDesktopShortcut, e.ToString());
				
				MessageBox.Show(null, whatsWrong,"SuperTrafficBoard", MessageBoxButtons.OK,MessageBoxIcon.Warning);
				
				if(TraceLog.isActive){TraceLog.Write("ShortcutUpdateDeployer.UpgradeShortcut(): " + whatsWrong);}	
			}
			
			if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.UpgradeShortcut()");}	
		}
		
		public void UpgradeStartMenu()
		{
			if(TraceLog.isActive){TraceLog.Write("> ShortcutUpdateDeployer.UpgradeStartMenu()");}	
			
			try
			{
				if(!Directory.Exists(_oldStbStartMenuFolder))
				{
					if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.UpgradeStartMenu() No old shortcut to migrate.");}	
					return;
				}
				
				if(Directory.Exists(_newStbStartMenuFolder))
				{
					string whatsWrong = string.Format("The upgraded start menu group {0} already exists. Group {1} cannot be upgraded.",_newStbStartMenuFolder,_oldStbStartMenuFolder);
					MessageBox.Show(null, whatsWrong,"SuperTrafficBoard", MessageBoxButtons.OK,MessageBoxIcon.Warning);
					
					if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.UpgradeStartMenu() " + whatsWrong);}	
					
					return;
				}
				
				if(TraceLog.isActive){TraceLog.Write(string.Format("ShortcutUpdateDeployer.UpgradeStartMenu(): Moving {0} to {1}",_oldStbStartMenuFolder,_newStbStartMenuFolder));}	
				
				// Directory.Move renames the whole group, carrying its shortcuts with it.
				Directory.Move(_oldStbStartMenuFolder,_newStbStartMenuFolder);
				
				if(TraceLog.isActive){TraceLog.Write("ShortcutUpdateDeployer.UpgradeStartMenu(): Moved!");}	
			}
			catch(Exception e)
			{
				string whatsWrong = string.Format("The following eror occurred when trying to upgrade start menu group {0} to {1}\n\n{2}",_oldStbStartMenuFolder,_newStbStartMenuFolder, e.ToString());
				
				MessageBox.Show(null, whatsWrong,"SuperTrafficBoard", MessageBoxButtons.OK,MessageBoxIcon.Warning);
				
				if(TraceLog.isActive){TraceLog.Write("ShortcutUpdateDeployer.UpgradeStartMenu(): " + whatsWrong);}	
			}
			
			if(TraceLog.isActive){TraceLog.Write("< ShortcutUpdateDeployer.UpgradeStartMenu()");}	
		}
		
		public void Remove()
		{
			throw new NotImplementedException("ShortcutUpdateDeployer.Remove()");
		}
		
		/// <summary>
		/// The start menu and desktop folders are per user, so no elevation is asked for.
		/// </summary>
		public bool requiresElevation()
		{
			return false;
		}
	}
}
