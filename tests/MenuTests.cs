/*
 * Checks the main window's menu commands and the About and Register dialogs, pressing controls
 * found by field name through DialogDriver's reflection helpers. The help test swaps the host's
 * document opener for a script found first on PATH. It then reads back the path it was given.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DominationPPC;
using Xunit;
using static DominationTests.DialogDriver;

namespace DominationTests
{
	public class MenuTests
	{
		[Fact]
		public void SoundEffectsItemTurnsTheVolumeOffAndOn()
		{
			// Each click toggles the check mark, and Global.SfxVolume between 0 and 1, starting
			// from on.
			MainForm main = new MainForm();
			MenuItem sound = Field<MenuItem>(main, "mnuSoundEffects");

			sound.PerformClick();
			Assert.False(sound.Checked);
			Assert.Equal(0, Global.SfxVolume);

			sound.PerformClick();
			Assert.True(sound.Checked);
			Assert.Equal(1, Global.SfxVolume);
			main.Dispose();
		}

		[Fact]
		public void GamePlayOpensTheHelpPageBesideTheProgram()
		{
			// A stand-in for this host's document opener, which writes down what it was asked to open.
			string bin = Path.Combine(Path.GetTempPath(), "domination-xdg-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(bin);
			string opened = Path.Combine(bin, "opened");
			// The script writes its first argument to a file that the test can read back.
			File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\nprintf '%s' \"$1\" > \"" + opened + "\"\n");
			// A French UI culture is set, and the expected path below still names Domination.htm
			// beside the program's assembly.
			Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
			try
			{
				// The written script is not executable until chmod runs. WaitForExit makes sure it
				// is before the menu item launches it.
				System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
				MainForm main = new MainForm();
				Field<MenuItem>(main, "mnuGamePlay").PerformClick();
				// The opener runs as a separate process, so the test polls for its output up to
				// 100 times 100 ms, ten seconds in all.
				for (int i = 0; i < 100 && !File.Exists(opened); i++)
				{
					Thread.Sleep(100);
				}
				main.Dispose();
			}
			finally
			{
				// PATH and the UI culture are restored even on failure, so later tests run with
				// the usual opener and culture.
				Environment.SetEnvironmentVariable("PATH", path);
				Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
			}

			Assert.Equal(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Domination.htm"), File.ReadAllText(opened));
		}

		[Fact]
		public void AboutShowsTheVersionAndTheTrialLabel()
		{
			AboutForm about = new AboutForm();
			about.Show();

			Assert.Equal("1.0", Field<Label>(about, "lblVersionLabel").Text);
			Assert.Equal("(Trial Version)", Field<Label>(about, "lblTrialVersion").Text);
			about.Close();
		}

		/// <summary>
		/// Feeds a key as KeyDown then KeyPress. A true Handled result means the box discarded the
		/// character.
		/// </summary>
		private static bool Key(TextBox box, Keys key, char character)
		{
			Invoke(box, "OnKeyDown", new KeyEventArgs(key));
			KeyPressEventArgs press = new KeyPressEventArgs(character);
			Invoke(box, "OnKeyPress", press);
			return press.Handled;
		}

		[Fact]
		public void RegisterFiltersKeysRefusesCodesAndCancels()
		{
			RegisterForm register = new RegisterForm();
			DialogDriver driver;
			using (driver = new DialogDriver())
			{
				register.Show();
				Assert.Equal(Environment.UserName, Field<Label>(register, "lblOwnerName").Text);
				TextBox code = Field<TextBox>(register, "txtCode");
				// Letters are discarded and digits are kept.
				Assert.True(Key(code, Keys.A, 'a'));
				Assert.False(Key(code, Keys.D7, '7'));

				// A button press and an Enter key both submit. ValidateRPNCode refuses every code,
				// so each shows InvalidCodeDetails and the dialog stays open.
				code.Text = "123";
				Field<Button>(register, "btnRegister").PerformClick();
				code.Text = "12345";
				Key(code, Keys.Enter, '\r');
				Assert.False(Global.AppUnlocked);
				Assert.True(register.Visible);

				// Cancel shows one last reminder, formatted with the text given in the assertion,
				// and hides the dialog.
				Field<Button>(register, "btnCancel").PerformClick();
			}

			string invalid = GameTests.Strings.GetString("InvalidCodeDetails");
			Assert.Equal(new[] { invalid, invalid, string.Format(GameTests.Strings.GetString("RememberItsOnly"), "$9.99") }, driver.Messages);
			Assert.False(register.Visible);
		}
	}
}
