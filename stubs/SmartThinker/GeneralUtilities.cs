// Stand-in for the maker's device utilities: the Pocket PC's owner name is this machine's user
// name.
using System;

namespace SmartThinker.Common.CompactFramework
{
	public class GeneralUtilities
	{
		public string GetOwnerName()
		{
			return Environment.UserName;
		}
	}
}
