// Stand-in for OpenNETCF.Diagnostics.Process (Windows CE shell launch): opens a document as this
// host's shell does, with xdg-open, after turning CE's backslashes into this host's separator.
using System.IO;

namespace OpenNETCF.Diagnostics
{
	public class Process
	{
		public static void Start(string fileName)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo("xdg-open", "\"" + fileName.Replace('\\', Path.DirectorySeparatorChar) + "\"");
			System.Diagnostics.ProcessStartInfo hostStartInfo = new System.Diagnostics.ProcessStartInfo(startInfo.FileName, startInfo.Arguments);
			hostStartInfo.UseShellExecute = false;
			System.Diagnostics.Process.Start(hostStartInfo);
		}
	}
}
