// Stand-in for Citrix's HDX4VideoSites.dll, built with mcs -t:library.
using System.Reflection;

[assembly: AssemblyVersion("1.0.8.124")]
[assembly: AssemblyTitle("HDX4VideoSites stand-in")]
