/*
 * About dialog whose layout and text come from localized resources. After the load event sets the
 * version label from Global, the load path in BaseForm calls UpdateFormTrialVersion, which
 * replaces the trial label text with a registered note when the app is unlocked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DominationPPC
{
    /// <summary>
    /// Summary description for AboutForm.
    /// </summary>
    public class AboutForm : BaseForm
    {
        private System.Windows.Forms.Label lblVersionLabel;
        private System.Windows.Forms.Label lblDominationName;
        private System.Windows.Forms.PictureBox picDominationIconLarge;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox picTorvoRia;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblSite;
        private System.Windows.Forms.Label lblVersionText;
        private System.Windows.Forms.Label lblTrialVersion;

        /// <summary>
        /// Clearing Menu means this dialog shows no main menu.
        /// </summary>
        public AboutForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // No menu
            Menu = null;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutForm));
            this.lblVersionLabel = new System.Windows.Forms.Label();
            this.lblDominationName = new System.Windows.Forms.Label();
            this.picDominationIconLarge = new System.Windows.Forms.PictureBox();
            this.lblTrialVersion = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.picTorvoRia = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblSite = new System.Windows.Forms.Label();
            this.lblVersionText = new System.Windows.Forms.Label();
            // 
            // lblVersionLabel
            // 
            this.lblVersionLabel.Enabled = ((bool)(resources.GetObject("lblVersionLabel.Enabled")));
            this.lblVersionLabel.Font = ((System.Drawing.Font)(resources.GetObject("lblVersionLabel.Font")));
            this.lblVersionLabel.Location = ((System.Drawing.Point)(resources.GetObject("lblVersionLabel.Location")));
            this.lblVersionLabel.Size = ((System.Drawing.Size)(resources.GetObject("lblVersionLabel.Size")));
            this.lblVersionLabel.Text = resources.GetString("lblVersionLabel.Text");
            this.lblVersionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblVersionLabel.TextAlign")));
            this.lblVersionLabel.Visible = ((bool)(resources.GetObject("lblVersionLabel.Visible")));
            // 
            // lblDominationName
            // 
            this.lblDominationName.Enabled = ((bool)(resources.GetObject("lblDominationName.Enabled")));
            this.lblDominationName.Font = ((System.Drawing.Font)(resources.GetObject("lblDominationName.Font")));
            this.lblDominationName.ForeColor = System.Drawing.Color.Green;
            this.lblDominationName.Location = ((System.Drawing.Point)(resources.GetObject("lblDominationName.Location")));
            this.lblDominationName.Size = ((System.Drawing.Size)(resources.GetObject("lblDominationName.Size")));
            this.lblDominationName.Text = resources.GetString("lblDominationName.Text");
            this.lblDominationName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDominationName.TextAlign")));
            this.lblDominationName.Visible = ((bool)(resources.GetObject("lblDominationName.Visible")));
            // 
            // picDominationIconLarge
            // 
            this.picDominationIconLarge.Image = ((System.Drawing.Image)(resources.GetObject("picDominationIconLarge.Image")));
            this.picDominationIconLarge.Location = ((System.Drawing.Point)(resources.GetObject("picDominationIconLarge.Location")));
            this.picDominationIconLarge.Size = ((System.Drawing.Size)(resources.GetObject("picDominationIconLarge.Size")));
            this.picDominationIconLarge.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("picDominationIconLarge.SizeMode")));
            this.picDominationIconLarge.Text = resources.GetString("picDominationIconLarge.Text");
            this.picDominationIconLarge.Visible = ((bool)(resources.GetObject("picDominationIconLarge.Visible")));
            // 
            // lblTrialVersion
            // 
            this.lblTrialVersion.Enabled = ((bool)(resources.GetObject("lblTrialVersion.Enabled")));
            this.lblTrialVersion.Font = ((System.Drawing.Font)(resources.GetObject("lblTrialVersion.Font")));
            this.lblTrialVersion.ForeColor = System.Drawing.Color.Red;
            this.lblTrialVersion.Location = ((System.Drawing.Point)(resources.GetObject("lblTrialVersion.Location")));
            this.lblTrialVersion.Size = ((System.Drawing.Size)(resources.GetObject("lblTrialVersion.Size")));
            this.lblTrialVersion.Text = resources.GetString("lblTrialVersion.Text");
            this.lblTrialVersion.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTrialVersion.TextAlign")));
            this.lblTrialVersion.Visible = ((bool)(resources.GetObject("lblTrialVersion.Visible")));
            // 
            // label6
            // 
            this.label6.Enabled = ((bool)(resources.GetObject("label6.Enabled")));
            this.label6.Font = ((System.Drawing.Font)(resources.GetObject("label6.Font")));
            this.label6.Location = ((System.Drawing.Point)(resources.GetObject("label6.Location")));
            this.label6.Size = ((System.Drawing.Size)(resources.GetObject("label6.Size")));
            this.label6.Text = resources.GetString("label6.Text");
            this.label6.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label6.TextAlign")));
            this.label6.Visible = ((bool)(resources.GetObject("label6.Visible")));
            // 
            // label1
            // 
            this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
            this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
            this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
            this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
            this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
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
            // label3
            // 
            this.label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
            this.label3.Font = ((System.Drawing.Font)(resources.GetObject("label3.Font")));
            this.label3.Location = ((System.Drawing.Point)(resources.GetObject("label3.Location")));
            this.label3.Size = ((System.Drawing.Size)(resources.GetObject("label3.Size")));
            this.label3.Text = resources.GetString("label3.Text");
            this.label3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.TextAlign")));
            this.label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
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
            // lblVersionText
            // 
            this.lblVersionText.Enabled = ((bool)(resources.GetObject("lblVersionText.Enabled")));
            this.lblVersionText.Font = ((System.Drawing.Font)(resources.GetObject("lblVersionText.Font")));
            this.lblVersionText.Location = ((System.Drawing.Point)(resources.GetObject("lblVersionText.Location")));
            this.lblVersionText.Size = ((System.Drawing.Size)(resources.GetObject("lblVersionText.Size")));
            this.lblVersionText.Text = resources.GetString("lblVersionText.Text");
            this.lblVersionText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblVersionText.TextAlign")));
            this.lblVersionText.Visible = ((bool)(resources.GetObject("lblVersionText.Visible")));
            // 
            // AboutForm
            // 
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.lblVersionText);
            this.Controls.Add(this.lblSite);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.picTorvoRia);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblTrialVersion);
            this.Controls.Add(this.lblVersionLabel);
            this.Controls.Add(this.lblDominationName);
            this.Controls.Add(this.picDominationIconLarge);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.Load += new EventHandler(AboutForm_Load);
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            // Replaces the designer text with the version reported at run time.
            lblVersionLabel.Text = Global.GetVersion();
        }

        /// <summary>
        /// Set up the form to work with either the trial or unlocked version - i.e. show/hide
        /// the menu options that are relevant
        /// </summary>
        protected override void UpdateFormTrialVersion()
        {
            // Uses the language strings manager inherited from BaseForm, not the local one in
            // InitializeComponent. When the app is locked, the label keeps its designer text.
            if (Global.AppUnlocked)
            {
                lblTrialVersion.Text = "(" + resources.GetString("Registered") + ")";
            }

            base.UpdateFormTrialVersion();
        }
    }
}
