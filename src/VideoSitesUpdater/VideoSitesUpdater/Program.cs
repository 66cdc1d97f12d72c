/*
 * Finds the file version of an assembly loaded through a temporary application domain and compares
 * it with the file version of a DLL named on the command line. If the two differ, the DLL is
 * installed into the global assembly cache. Main reports which path it took through its exit code.
 */
using System;
using System.IO;
using System.Reflection;
using System.EnterpriseServices.Internal;
using System.Diagnostics;

namespace VideoSitesUpdater
{
	class Program
	{
		public static Version GetGACVersion(string assemblyname, string sDomainName)
		{
			Version v = null;

			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = Environment.CurrentDirectory;
			setup.DisallowBindingRedirects = false;
			setup.DisallowCodeDownload = true;
			setup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

			// Loading into a separate domain lets the assembly be dropped again by the unload
			// below, instead of staying loaded in this process.
			AppDomain ad = AppDomain.CreateDomain(sDomainName, null, setup);
			try
			{
				Assembly a = ad.Load(assemblyname);
				FileVersionInfo ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(a.Location);

				Trace.WriteLine(ver.FileVersion.ToString() + " (" + ver.FileDescription + ")");
				v = new Version(ver.FileVersion);
			}
			catch(IOException)
			{
				// not in the global assembly cache in that version: v stays null and the dll gets installed
			}

			AppDomain.Unload(ad);

			return v;
		}

		private static void PrintUsage()
		{
			Console.WriteLine("Usage: VideoSites <path to HDX4VideoSites.dll>");
			Console.WriteLine("");
			Console.WriteLine("Following error levels are defined:");
			Console.WriteLine(" 0 -> dll was updated successfully.");
			Console.WriteLine(" 1 -> version already installed.");
			Console.WriteLine(" 2 -> no argument (<dll path>) was passed via command line.");
			Console.WriteLine(" 3 -> dll doesn't exist.");
			Console.WriteLine(" 4 -> error on objPublish.GacInstall(dllpath);");
			Console.WriteLine(" 5 -> not specified error");
		}

		static int Main(string[] args)
		{
			FileVersionInfo fvi = null;
			// The lookup runs before the arguments are checked so that the no-argument case can
			// print it; vgac is null when the load failed.
			Version vgac = GetGACVersion("HDX4VideoSites, Version=1.0.8.124, Culture=Neutral, PublicKeyToken=b33f3752cf2ac3e6", "AD #1");
			Version vdll = null;
				
			if(args.Length == 0)
			{
				Console.WriteLine("Current Version: " + vgac);
				return 2;
			}

			string dllpath = args[0];
			
			// A path that does not exist, or that contains "?", prints usage and returns 3.
			if(!System.IO.File.Exists(dllpath) || dllpath.Contains("?"))
			{
				Program.PrintUsage();
				return 3;
			}

			fvi = FileVersionInfo.GetVersionInfo(dllpath);
			vdll = new Version(fvi.FileVersion);
				
			// Version's equality operator compares components, and a null vgac never equals vdll,
			// so a failed lookup leads to installing.
			if(vgac == vdll)
			{
				return 1;
			}

			Publish objPublish = new Publish();

			// Any exception from the install is traced and mapped to exit code 4.
			try
			{
				objPublish.GacInstall(dllpath);
				return 0;
			}
			catch(Exception exc)
			{
				System.Diagnostics.Trace.WriteLine(exc.Message);
				return 4;
			}
		}
	}
}
