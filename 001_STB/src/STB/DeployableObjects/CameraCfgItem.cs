/*
 * Parses one line of a camera configuration file into a keyword and a value. It then answers
 * questions about that line: whether it opens a camera definition stanza, carries the hot key,
 * holds the fixed Guid value, or marks the end of a stanza. GetStanzaIndex takes a suffix from a
 * stanza header, which isAiCameraStanza then matches against other headers.
 */
using System;
namespace STB.DeployableObjects
{
	
	internal class CameraCfgItem
	{
		const int KEYWORD_INDEX = 0;
		const int VALUE_INDEX = 1;
		const string CAMERA_DEFINITION_STANZA = "[CameraDefinition.";
		const string HOT_KEY_SELECT_KEY = "HotKeySelect";
		const string END_OF_CAMERA_KEY = "CycleHidden"; // IF you can believe this is actually the end of the camera definition stanza.
		
		private string _keyword;
		private string _value;
		
		/// <summary>
		/// Only a line with exactly one '=' is split, so "HotKeySelect = 3" gives keyword
		/// "HotKeySelect" and value "3". Any other line keeps the whole untrimmed line as the
		/// keyword and leaves the value null.
		/// </summary>
		public CameraCfgItem(string line)
		{
			string[] split = line.Split('=');
			if(split.Length != 2) // If its not KEYWORD = VALUE it MUST be a STANZA
			{
				_keyword = line;// represents stanza only.
				
				return;
			}
			
			_keyword = split[KEYWORD_INDEX].Trim();
			_value = split[VALUE_INDEX].Trim();
		}
		public bool isCameraStanza()
		{
			return _keyword.StartsWith(CAMERA_DEFINITION_STANZA);
		}
		public bool isHotKeySelect(ref int hotKeySelectValue)
		{
			if(!_keyword.Equals(HOT_KEY_SELECT_KEY))
			{
				return false;
			}
			
			hotKeySelectValue = Convert.ToInt32(_value);
			return true;
		}
		public bool isAiCamera()
		{
			return _keyword == "Guid" && _value == "{75A8357E-AB58-4294-9416-90C73FAFDD90}";
		}
		public string GetStanzaIndex()
		{
			if(!isCameraStanza())
			{
				return null;
			}
			
			// The dot is always found here because the checked prefix contains one, so
			// "[CameraDefinition.5]" yields ".5]".
			int firstDotIndex = _keyword.IndexOf(".");
			return _keyword.Substring(firstDotIndex);
		}
		public bool isAiCameraStanza(string aiCameraStanzaIndex)
		{
			return isCameraStanza() && _keyword.EndsWith(aiCameraStanzaIndex);
		}
		public bool isEndOfStanza()
		{
			return _keyword.StartsWith(END_OF_CAMERA_KEY);
		}
		public static string CreateHotKeySelect(string hotKeySelect)
		{
			return string.Format("{0}={1}", HOT_KEY_SELECT_KEY, hotKeySelect);
		}
	
	}
}
