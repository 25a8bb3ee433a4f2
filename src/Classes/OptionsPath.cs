using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

namespace MELSALIO.Classes
{

	/// <summary>Class support methods for option (ini,config file etc.) reading or writing
	/// If don't use specific option file than use general '.Options' file</summary>
	public class OptionsPath
	{

        /// <summary>Get paths for reading and writing .Options file.</summary>
		/// <param name="sPathRead">Path for reading file.</param>
		/// <param name="sPathWrite">Path for writing file.</param>
        /// <returns>True or false if operation succeded or not.</returns>
		public static bool Get(	out string sPathRead, out string sPathWrite)
		{
			// The default name is ProductName, plus the executable's extension, plus ".Options".
			// For example, "Saver" run from "X.scr" gives "Saver.scr.Options".
			string sFileName = Application.ProductName + Path.GetExtension(Application.ExecutablePath) + ".Options";
			return Get(sFileName, out sPathRead, out sPathWrite);
		}

        /// <summary>Get paths for reading and writing .Options file.</summary>
		/// <param name="sFileName">File name for reading and writing.</param>
		/// <param name="sPathRead">Path for reading file.</param>
		/// <param name="sPathWrite">Path for writing file.</param>
        /// <returns>True or false if operation succeded or not.</returns>
		public static bool Get(	string sFileName, out string sPathRead, out string sPathWrite)
		{
			// Outputs start empty, so any failure leaves empty strings.
			sPathRead = string.Empty;
			sPathWrite = string.Empty;
			try
			{
				sPathRead =  Get(sFileName, true);
				sPathWrite = Get(sFileName, false);
                // The read and write lookups may stop at different candidates, since reading needs
                // less access. When the writable file exists, reads use it so they see what was
                // written. The comparison ignores case.
                if (string.Compare(sPathRead, sPathWrite, true) != 0 && File.Exists(sPathWrite))
                    sPathRead = sPathWrite;
				// True only when both a read path and a write path were found.
				return false == (string.IsNullOrEmpty(sPathRead) || string.IsNullOrEmpty(sPathWrite));
			}
			catch
			{
			}
			return false;
		}

        /// <summary>Get paths for reading and writing file.</summary>
        /// <param name="arFilePaths">File paths for reading and writing (it should be in public use paths).</param>
        /// <param name="sPathRead">Path for reading file.</param>
        /// <param name="sPathWrite">Path for writing file.</param>
        /// <returns>True or false if operation succeded or not.</returns>
        public static bool Get(List<string> arFilePaths, out string sPathRead, out string sPathWrite)
        {
            sPathRead = "";
            sPathWrite = "";
            try
            {
                sPathRead = Get(arFilePaths, true);
                sPathWrite = Get(arFilePaths, false);
                if (string.Compare(sPathRead, sPathWrite, true) != 0 && File.Exists(sPathWrite))
                    sPathRead = sPathWrite;
                return false == (string.IsNullOrEmpty(sPathRead) || string.IsNullOrEmpty(sPathWrite));
            }
            catch
            {
            }
            return false;
        }

        /// <summary>Get path for .Options file.</summary>
		/// <returns>String with file path</returns>
		public static string Get()
		{
			// The same file as Get(bool) for writing: the product name, the extension and ".Options".
			return Get(false);
		}

		/// <summary>Get path for .Options file.</summary>
		/// <returns>String with file path</returns>
		public static string Get(bool bReadOnly)
		{
			string sExt = Path.GetExtension(Application.ExecutablePath);
			return Get(Application.ProductName, sExt + ".Options", bReadOnly);
		}

       /// <summary>Get path without path of file name.</summary>
        /// <param name="sProductName">Product name.</param>
        /// <param name="sExtension">File extension (format ".SomeExtension" ).</param>
		/// <param name="bReadOnly">True if file will be read only, false if will be use for writing.</param>
		/// <returns>File name string</returns>
		public static string Get(	string sProductName, string sExtension, bool bReadOnly)
		{
            // now is all sames as is the most common
			return Get(sProductName + sExtension, bReadOnly);
		}

        /// <summary>Get a .ini or whatever file path by file name.</summary>
        /// <param name="sFileName">File name.</param>
        /// <returns>Directory path with filename (whole path).</returns>
        public static string Get(string sFileName)
        {
            return Get(sFileName, false);
        }

        /// <summary>Get a .ini or whatever file path by file name.</summary>
        /// <param name="sFileName">File name.</param>
        /// <param name="bReadOnly">Set if will be use for reading (True) or writing (False) values.</param>
        /// <returns>Directory path with filename (whole path).</returns>
        public static string Get(string sFileName, bool bReadOnly)
        {
            // The order of candidates sets priority: executable folder, all-users data, roaming
            // profile, then local profile. The first one that opens wins.
            var oPaths = new List<string>();
            // First try local folder 
            oPaths.Add(Path.GetDirectoryName(Application.ExecutablePath) + "\\" + sFileName);

            // All user
            oPaths.Add(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) 
                + "\\" + Application.CompanyName + "\\" + Application.ProductName + "\\" + sFileName);

            // User roamning profile
            oPaths.Add(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                + "\\" + Application.CompanyName + "\\" + Application.ProductName + "\\" + sFileName);

            // User local profile
            oPaths.Add(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                + "\\" + Application.CompanyName + "\\" + Application.ProductName + "\\" + sFileName);

            return Get(oPaths, bReadOnly);
        }

        /// <summary>Get a path for specific files in forehand known folders.</summary>
        /// <param name="arFilePaths">Array of paths, there are probably file paths.</param>
        /// <param name="bReadOnly">Set if will be use for reading (True) or writing (False) values.</param>
        /// <returns>First found file path (existed file).</returns>
        public static string Get(List<string> arFilePaths, bool bReadOnly)
        {
            // Stays empty when no candidate can be opened.
            string sFilePath = "";
            foreach (var sPath in arFilePaths)
            {
                try
                {   // try create path for this file if will be needed
                    string sDir = Path.GetDirectoryName(sPath);
                    // Missing folders are created as a side effect, even if the file in them then
                    // fails to open.
                    if (!Directory.Exists(sDir))
                        Directory.CreateDirectory(sDir);

                    // try create file or file not exists for reading
                    FileAccess eAccess = bReadOnly ? FileAccess.Read : FileAccess.ReadWrite;

                    // for sure every time
                    FileStream oStream = File.Open(sPath, FileMode.OpenOrCreate, eAccess);

                    // file is accesible and was created or was not (existed)
                    if (oStream != null)
                    {
                        // The stream is closed at once, because only openability is tested. Any
                        // exception moves on to the next candidate.
                        oStream.Close();
                        sFilePath = sPath;
                        break;
                    }
                }
                catch { }
            }
            return sFilePath;
        }
	}

}
