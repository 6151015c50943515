namespace Utilities
{
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Threading;

	public static class PathUtils
	{
		/// <summary>
		/// Replaces each known bracketed folder token, such as [DIR_DATA], with its configured
		/// directory plus a trailing backslash, then resolves a result that starts with '.' against
		/// the current directory.
		/// </summary>
		public static string ReplaceRelativeFolderIDs(this string sPath, MyConfigFile pConfigIni)
		{
			// Null or empty input is returned as it is, with no config lookup.
			if(string.IsNullOrEmpty(sPath))
			{
				return sPath;
			}

			string sRet = sPath;
			int i = 0;
			// Each pass handles the next token in the switch order and replaces every occurrence
			// of it, so a path holding only [DIR_DATA] takes four passes and looks up four
			// directories.
			while(sRet.Contains("["))
			{
				i++;
				string sFolder = "";
				string sRelativeFolder = "";
				switch(i) 
				{
					case 1:
						sFolder = "DIR_TEMPLATES";
						sRelativeFolder = ConfigUtilsMetering.GetGlobalDir(eDirTypes.Templates, pConfigIni);
						break;
					case 2:
						sFolder = "DIR_PROG";
						sRelativeFolder = ConfigUtilsMetering.GetGlobalDir(eDirTypes.Prog, pConfigIni);
						break;
					case 3:
						sFolder = "DIR_REPORTS";
						sRelativeFolder = ConfigUtilsMetering.GetGlobalDir(eDirTypes.Reports, pConfigIni);
						break;
					case 4:
						sFolder = "DIR_DATA";
						sRelativeFolder = ConfigUtilsMetering.GetGlobalDir(eDirTypes.Data, pConfigIni);
						break;
					case 5:
						sFolder = "DIR_CONFIG";
						sRelativeFolder = ConfigUtilsMetering.GetGlobalDir(eDirTypes.Config, pConfigIni);
						break;
					case 6:
						sFolder = "DIR_RES";
						sRelativeFolder = ConfigUtilsMetering.GetGlobalDir(eDirTypes.Resources, pConfigIni);
						break;
					case 7:
						sFolder = "DIR_TRIGGER";
						sRelativeFolder = ConfigUtilsMetering.GetGlobalDir(eDirTypes.Trigger, pConfigIni);
						break;
					case 8:
						sFolder = "DIR_DOC"; 
						sRelativeFolder = ConfigUtilsMetering.GetGlobalDir(eDirTypes.Documentation, pConfigIni);
						break;
					case 9:
						sFolder = "DIR_LOG";
						sRelativeFolder = ConfigUtilsMetering.GetGlobalDir(eDirTypes.Logging, pConfigIni);
						break;
					case 10:
						sFolder = "DIR_WORK";
						sRelativeFolder = ConfigUtilsMetering.GetGlobalDir(eDirTypes.Work, pConfigIni);
						break;
					case 11:
						sFolder = "DIR_SCREENS";
						sRelativeFolder = ConfigUtilsMetering.GetGlobalDir(eDirTypes.ScreenDef, pConfigIni);
						break;
					case 12:
						sFolder = "DIR_ONLVALS";
						sRelativeFolder = ConfigUtilsMetering.GetGlobalDir(eDirTypes.OnlValDef, pConfigIni);
						break;
				}

				// After the twelfth token no case matches, so any '[' that is still left,
				// including unknown tokens, stays in the result and the loop ends.
				if(sFolder == "")
				{
					break;
				}

				sRet = sRet.Replace(string.Format("[{0}]", sFolder), DirUtils.IncludeTrailingBackslash(sRelativeFolder));
				Thread.Sleep(0);
			}
			try 
			{
				// For example, ".\sub\..\file" becomes the current directory followed by "\file".
				if(sRet.Length > 0 && sRet[0] == '.')
				{
					Path.GetFullPath(sRet);
					string sFullPath = Path.Combine(Directory.GetCurrentDirectory(), sRet);
					return Path.GetFullPath(sFullPath);
				}
				return sRet;
			} 
			catch 
			{
				// If any path call throws, the string with its substituted tokens is returned
				// unresolved.
				return sRet;
			}
		}
	}
}
