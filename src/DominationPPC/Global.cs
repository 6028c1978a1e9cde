/*
 * Holds process-wide static state for the game: an unlock flag, music and sound volumes, and
 * helpers for the version and owner name. The unlock state is stored in a registry key under
 * LocalMachine. CheckAppUnlocked treats any value in that key as unlocked. UnlockApp validates an
 * owner name and code against a stored RPN expression and writes a TimeStamp value, and LockApp
 * deletes that value. Main calls CheckAppUnlocked at startup to seed the static flag from the
 * registry.
 */
using System;
using System.Reflection;
using SmartThinker.Common.CompactFramework;
using SmartThinker.Common.Utilities;
using OpenNETCF.Win32;
using System.Windows.Forms;

namespace DominationPPC
{
	public class Global
	{
		public Global()
		{
		}
		# region "App Unlock Stuff"

		private static bool appUnlocked = false;
		public static bool AppUnlocked
		{
			get { return appUnlocked;  }
			set { appUnlocked = value; }
		}

		private static string RpnString = "i 0 == 4 * Key + c 6 * +";

		private static int musicVolume = 0;
		private static int sfxVolume = 1;

		public static int SfxVolume
		{
			get { return Global.sfxVolume;  }
			set { Global.sfxVolume = value; }
		}

		public static int MusicVolume
		{
			get { return Global.musicVolume;  }
			set { Global.musicVolume = value; }
		}

		public static bool CheckAppUnlocked()
		{
			bool lockTimeStampExists = false;

			RegistryKey lastInvokedKey = GetAppRegistryKey();

			// Any value in the key counts, not only TimeStamp, so an unrelated value also reads as
			// unlocked.
			if (lastInvokedKey.ValueCount != 0)
			{
				lockTimeStampExists = true;
			}

			lastInvokedKey.Close();

			appUnlocked = lockTimeStampExists;

			return lockTimeStampExists;
		}

		private static RegistryKey GetAppRegistryKey()
		{
			// CreateSubKey opens the key or creates it, so every caller gets a key back and must
			// close it.
			RegistryKey lastInvokedKey = OpenNETCF.Win32.Registry.LocalMachine.CreateSubKey("Software\\Microsoft\\DN\\LastInvoked");

			return lastInvokedKey;
		}

		public static void LockApp()
		{
			RegistryKey lastInvokedKey = GetAppRegistryKey();

			lastInvokedKey.DeleteValue("TimeStamp");

			lastInvokedKey.Close();

			appUnlocked = false;
		}

		public static bool UnlockApp(string ownerName, string code)
		{
			bool codeValidates = false;

			// The code is checked against the owner name and the fixed RpnString, so a code only
			// validates for that owner.
			codeValidates = RPNUtilities.ValidateRPNCode(ownerName, RpnString, code);

			if (codeValidates)
			{
				RegistryKey lastInvokedKey = GetAppRegistryKey();
				try
				{
					// The flag is set before the registry write, so a failed write still unlocks
					// this session but is not remembered at the next CheckAppUnlocked.
					appUnlocked = true;

					string timeStampStr = DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString();

					lastInvokedKey.SetValue("TimeStamp", timeStampStr);
				}
				catch (Exception)
				{
					// swallow 
				}
				finally
				{
					if (lastInvokedKey != null)
					{
						lastInvokedKey.Close();
					}
				}
			}

			return codeValidates;
		}

		# endregion

		public static string GetVersion()
		{
			Assembly currentAssembly = Assembly.GetExecutingAssembly();

			AssemblyName asmName = currentAssembly.GetName();

			return string.Format("{0:D}.{1:D}", asmName.Version.Major, asmName.Version.Minor);
		}

		public static string GetOwnerName()
		{
			SmartThinker.Common.CompactFramework.GeneralUtilities generalUtilities = new SmartThinker.Common.CompactFramework.GeneralUtilities();

			return generalUtilities.GetOwnerName();
		}
	}
}
