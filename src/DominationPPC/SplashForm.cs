/*
 * Shows a thank-you screen that counts down from the stored number of games played before it shows
 * its Close button. On load the count is read from the app registry key, put into the labels, and
 * the countdown timer starts. Each tick lowers the count; at zero the timer stops, a sound plays,
 * Close appears, and the count plus one is written back. The count read at load stays in a field
 * so the save can add one to it.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Drawing;
using OpenNETCF.Win32;

namespace DominationPPC
{
	/// <summary>
	/// This is the thank you form.  
	/// </summary>
	public class SplashForm : BaseForm
	{
		private const string gamesPlayed = "GamesPlayed";
		private int countDown = 20;
		private int numTimesPlayed = 1;
		private string _numTimesBaseText;

		private System.Windows.Forms.Label lblCostBlurb;
		private System.Windows.Forms.Label lblCountDown;
		private System.Windows.Forms.PictureBox picTorvoRia;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.Timer timerCountdown;
		private System.Windows.Forms.Label lblNumTimes;
		private System.Windows.Forms.Label lblSite;
		private System.Windows.Forms.Label lblThanksForPlaying;

		public SplashForm()
		{
			InitializeComponent();
			// Keeps the designer text as a format template, since Load later replaces the label
			// text with the formatted count.
			_numTimesBaseText = lblNumTimes.Text;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SplashForm));
			this.lblCostBlurb = new System.Windows.Forms.Label();
			this.lblNumTimes = new System.Windows.Forms.Label();
			this.lblThanksForPlaying = new System.Windows.Forms.Label();
			this.lblCountDown = new System.Windows.Forms.Label();
			this.picTorvoRia = new System.Windows.Forms.PictureBox();
			this.cmdClose = new System.Windows.Forms.Button();
			this.timerCountdown = new System.Windows.Forms.Timer();
			this.lblSite = new System.Windows.Forms.Label();
			// 
			// lblCostBlurb
			// 
			this.lblCostBlurb.Enabled = ((bool)(resources.GetObject("lblCostBlurb.Enabled")));
			this.lblCostBlurb.Font = ((System.Drawing.Font)(resources.GetObject("lblCostBlurb.Font")));
			this.lblCostBlurb.ForeColor = System.Drawing.Color.Black;
			this.lblCostBlurb.Location = ((System.Drawing.Point)(resources.GetObject("lblCostBlurb.Location")));
			this.lblCostBlurb.Size = ((System.Drawing.Size)(resources.GetObject("lblCostBlurb.Size")));
			this.lblCostBlurb.Text = resources.GetString("lblCostBlurb.Text");
			this.lblCostBlurb.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCostBlurb.TextAlign")));
			this.lblCostBlurb.Visible = ((bool)(resources.GetObject("lblCostBlurb.Visible")));
			// 
			// lblNumTimes
			// 
			this.lblNumTimes.Enabled = ((bool)(resources.GetObject("lblNumTimes.Enabled")));
			this.lblNumTimes.Font = ((System.Drawing.Font)(resources.GetObject("lblNumTimes.Font")));
			this.lblNumTimes.ForeColor = System.Drawing.Color.Black;
			this.lblNumTimes.Location = ((System.Drawing.Point)(resources.GetObject("lblNumTimes.Location")));
			this.lblNumTimes.Size = ((System.Drawing.Size)(resources.GetObject("lblNumTimes.Size")));
			this.lblNumTimes.Text = resources.GetString("lblNumTimes.Text");
			this.lblNumTimes.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblNumTimes.TextAlign")));
			this.lblNumTimes.Visible = ((bool)(resources.GetObject("lblNumTimes.Visible")));
			// 
			// lblThanksForPlaying
			// 
			this.lblThanksForPlaying.Enabled = ((bool)(resources.GetObject("lblThanksForPlaying.Enabled")));
			this.lblThanksForPlaying.Font = ((System.Drawing.Font)(resources.GetObject("lblThanksForPlaying.Font")));
			this.lblThanksForPlaying.ForeColor = System.Drawing.Color.Green;
			this.lblThanksForPlaying.Location = ((System.Drawing.Point)(resources.GetObject("lblThanksForPlaying.Location")));
			this.lblThanksForPlaying.Size = ((System.Drawing.Size)(resources.GetObject("lblThanksForPlaying.Size")));
			this.lblThanksForPlaying.Text = resources.GetString("lblThanksForPlaying.Text");
			this.lblThanksForPlaying.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblThanksForPlaying.TextAlign")));
			this.lblThanksForPlaying.Visible = ((bool)(resources.GetObject("lblThanksForPlaying.Visible")));
			// 
			// lblCountDown
			// 
			this.lblCountDown.Enabled = ((bool)(resources.GetObject("lblCountDown.Enabled")));
			this.lblCountDown.Font = ((System.Drawing.Font)(resources.GetObject("lblCountDown.Font")));
			this.lblCountDown.ForeColor = System.Drawing.Color.Red;
			this.lblCountDown.Location = ((System.Drawing.Point)(resources.GetObject("lblCountDown.Location")));
			this.lblCountDown.Size = ((System.Drawing.Size)(resources.GetObject("lblCountDown.Size")));
			this.lblCountDown.Text = resources.GetString("lblCountDown.Text");
			this.lblCountDown.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCountDown.TextAlign")));
			this.lblCountDown.Visible = ((bool)(resources.GetObject("lblCountDown.Visible")));
			// 
			// picTorvoRia
			// 
			this.picTorvoRia.Image = ((System.Drawing.Image)(resources.GetObject("picTorvoRia.Image")));
			this.picTorvoRia.Location = ((System.Drawing.Point)(resources.GetObject("picTorvoRia.Location")));
			this.picTorvoRia.Size = ((System.Drawing.Size)(resources.GetObject("picTorvoRia.Size")));
			this.picTorvoRia.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("picTorvoRia.SizeMode")));
			this.picTorvoRia.Text = resources.GetString("picTorvoRia.Text");
			this.picTorvoRia.Visible = ((bool)(resources.GetObject("picTorvoRia.Visible")));
			// 
			// cmdClose
			// 
			this.cmdClose.Enabled = ((bool)(resources.GetObject("cmdClose.Enabled")));
			this.cmdClose.Font = ((System.Drawing.Font)(resources.GetObject("cmdClose.Font")));
			this.cmdClose.Location = ((System.Drawing.Point)(resources.GetObject("cmdClose.Location")));
			this.cmdClose.Size = ((System.Drawing.Size)(resources.GetObject("cmdClose.Size")));
			this.cmdClose.Text = resources.GetString("cmdClose.Text");
			this.cmdClose.Visible = ((bool)(resources.GetObject("cmdClose.Visible")));
			this.cmdClose.Click += cmdClose_Click;
			// 
			// timerCountdown
			// 
			this.timerCountdown.Interval = 250;
			this.timerCountdown.Tick += timerCountdown_Tick;
			// 
			// lblSite
			// 
			this.lblSite.Enabled = ((bool)(resources.GetObject("lblSite.Enabled")));
			this.lblSite.Font = ((System.Drawing.Font)(resources.GetObject("lblSite.Font")));
			this.lblSite.Location = ((System.Drawing.Point)(resources.GetObject("lblSite.Location")));
			this.lblSite.Size = ((System.Drawing.Size)(resources.GetObject("lblSite.Size")));
			this.lblSite.Text = resources.GetString("lblSite.Text");
			this.lblSite.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSite.TextAlign")));
			this.lblSite.Visible = ((bool)(resources.GetObject("lblSite.Visible")));
			// 
			// SplashForm
			// 
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.lblSite);
			this.Controls.Add(this.lblCountDown);
			this.Controls.Add(this.picTorvoRia);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.lblCostBlurb);
			this.Controls.Add(this.lblNumTimes);
			this.Controls.Add(this.lblThanksForPlaying);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.Load += new System.EventHandler(this.SplashForm_Load);
		}
		#endregion

		private void SplashForm_Load(object sender, System.EventArgs e)
		{
			// For example, a stored count of 3 gives three timer ticks before Close appears.
			countDown = GetNumberGamesPlayedFromRegistry();
			lblNumTimes.Text = String.Format(_numTimesBaseText,countDown.ToString());
			cmdClose.Visible = false;
			lblCountDown.Visible = true;
			lblCountDown.Text = countDown.ToString();
			timerCountdown.Enabled = true;
			lblCostBlurb.Text = String.Format(lblCostBlurb.Text,"$9.99");
		}

		private int GetNumberGamesPlayedFromRegistry()
		{
			using (RegistryKey appRegistryKey = GetAppRegistryKey())
			{
				try
				{
					// A null value converts to 0, which is then raised to 1 so the countdown has
					// at least one tick.
					numTimesPlayed = Convert.ToInt32(appRegistryKey.GetValue(gamesPlayed));
					if (numTimesPlayed == 0)
						numTimesPlayed = 1;
				}
				catch (Exception)
				{
					numTimesPlayed = 1;
				}
			}
			return numTimesPlayed;
		}

		private void SaveNumberGamesPlayed()
		{
			using (RegistryKey appRegistryKey = GetAppRegistryKey())
			{
				try
				{
					// Stores one more than the count read at load; a failed write is ignored.
					appRegistryKey.SetValue(gamesPlayed,numTimesPlayed + 1);
				}
				catch (Exception)
				{
				}
			}
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void timerCountdown_Tick(object sender, System.EventArgs e)
		{
			countDown--;
			lblCountDown.Text = countDown.ToString();
			if ( countDown == 0)
			{
				SoundUtilities su = new SoundUtilities();
				su.PlaySound(SoundEffect.BubblePop);

				lblCountDown.Visible = false;
				cmdClose.Visible = true;
				timerCountdown.Enabled = false;

				// we can save now, we most likely won't be called again
				SaveNumberGamesPlayed();
			}
		}

	}
}
