// Stand-in for the .NET Framework's Publish, whose GacInstall Mono leaves unimplemented:
// it hands the install to Mono's gacutil.
using System;
using System.Diagnostics;

namespace System.EnterpriseServices.Internal
{
	public class Publish
	{
		public void GacInstall(string AssemblyPath)
		{
			ProcessStartInfo psi = new ProcessStartInfo("gacutil", "-i \"" + AssemblyPath + "\"");
			psi.UseShellExecute = false;
			Process p = Process.Start(psi);
			p.WaitForExit();
			if(p.ExitCode != 0)
			{
				throw new Exception("gacutil could not install " + AssemblyPath);
			}
		}
	}
}
