// Stand-in for the maker's registration-code (licence) check. It has no key and no algorithm:
// every code is refused, so the program stays in its trial.
namespace SmartThinker.Common.Utilities
{
	public class RPNUtilities
	{
		public static bool ValidateRPNCode(string ownerName, string rpn, string code)
		{
			return false;
		}
	}
}
