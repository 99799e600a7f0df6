/*
 * Static helpers tied to where the program lives. RootExecutablePath strips a trailing bin\Release
 * or bin\Debug from the application base directory, so a run from either build folder resolves
 * files against the folder above bin. GetExecutableRelativeFile joins a relative path onto that
 * root, LaunchWebBrowser hands a URL to the shell, and AssemblyVersion pulls the version text out
 * of the assembly's full name.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Reflection;

namespace Valvinix.DL2.Tools
{
	/// <summary>
	/// Summary description for ApplicationTools.
	/// </summary>
	public sealed class ApplicationTools
	{
		#region Constructor
        /// <summary>
        /// The private constructor stops instances from being made; everything is used through the
        /// static members.
        /// </summary>
        private ApplicationTools()
        {
            
        }
        #endregion Constructor

        #region Public Getters
        /// <summary>
        /// Gets the root executable path.
        /// Don't use Environment.CurrentDirectory, is like current where process executed.
        /// </summary>
        /// <value>The root executable path.</value>
        public static string RootExecutablePath
        {
            get
            {
                // The trailing separator must be trimmed first so the $-anchored patterns can
                // match. For example, C:\App\bin\Debug\ becomes C:\App\bin\Debug and then C:\App.
                string path = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
                // Only an exact, case-sensitive backslash suffix is removed, so a path such as
                // C:\App\bin\x86\Debug stays as it is.
                path = Regex.Replace(path,@"\\bin\\Release$","");
                path = Regex.Replace(path,@"\\bin\\Debug$","");
                return path;
            }
        }

        public static string GetExecutableRelativeFile( string relativeFile )
        {
        	// A rooted relativeFile replaces the root entirely, because Path.Combine returns it
        	// unchanged.
        	return Path.Combine( RootExecutablePath, relativeFile );
        }

        public static void LaunchWebBrowser(string url)
        {
        	Process process = new Process();
        	// With shell execution, the OS opens the URL with its registered handler instead of
        	// treating it as an executable path.
        	process.StartInfo.UseShellExecute = true;
        	process.StartInfo.FileName = url;
        	process.Start();
        }
        
        
        public static string AssemblyVersion
        {
        	get
        	{
        		// This is the assembly that contains this code, not necessarily the program that
        		// started the process.
        		Assembly assembly = Assembly.GetExecutingAssembly();

				string fullName = assembly.FullName;
				// The version group captures the text between "Version=" and ", Culture=". For
				// example, "Name, Version=A, Culture=neutral, PublicKeyToken=null" yields A.
				string version = RegexTools.GetGroupItem( fullName, "(?<name>.*?), Version=(?<version>.*?), Culture=(?<culture>.*?), PublicKeyToken=(?<publicKeyToken>.*)", RegexOptions.None, "version", "");
				
				return version;
        	}
        }
        #endregion Public Getters
    }
}
