using System.Windows.Forms;

namespace DominationPPC
{
	/// <summary>
	/// Picks a layout value for the screen the program runs on.
	/// </summary>
	public class Platform
	{
		/// <summary>
		/// The first value on a 240x320 Pocket PC screen, the second on a taller screen.
		/// </summary>
		public static int GetPlatformValue(int pocketPCValue, int tallScreenValue)
		{
			return Screen.PrimaryScreen.Bounds.Height > 320 ? tallScreenValue : pocketPCValue;
		}
	}
}
