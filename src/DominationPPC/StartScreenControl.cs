using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;

namespace DominationPPC
{
	/// <summary>
	/// Basically, the start screen.
	/// </summary>
    public class StartScreenControl : Control
    {
        private string versionText;

        #region Start Screen Items
        private PictureButton.PictureButton btnStartGame;
        #endregion

		private Image backgroundImage;
		/// <summary>
		/// This is kept as a field because OnPaint reads the TRIAL string on every paint.
		/// </summary>
		private ResourceManager resources;


        public StartScreenControl()
        {
            InitializeComponent();
            SetUpForm();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // btnStartGame
            // 
            this.btnStartGame = new DominationPPC.PictureButton.PictureButton();
            this.btnStartGame.ForeColor = Color.Black;
            this.btnStartGame.Font = new Font("Arial Black", 11.25F, FontStyle.Bold);
            this.btnStartGame.Location = new Point(64, 160);
            this.btnStartGame.Size = new Size(120, 40);
            this.btnStartGame.Click += new EventHandler(btnStartGame_Click);

            this.Controls.Add(btnStartGame);
            this.Text = "Domination";

        }
        #endregion

        private void SetUpForm()
        {
            // Set the localized text.
            resources = new ResourceManager("DominationPPC.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());
            // Manifest resource names use the form namespace.folder.file, so renaming or moving an
            // image breaks this lookup.
            this.btnStartGame.BackgroundImage = GetImage(@"DominationPPC.Images.BoardButton.jpg");

            this.btnStartGame.Text = resources.GetString("START");
            this.backgroundImage = GetImage(@"DominationPPC.Images.Background.jpg");
            // This is built once at setup, so OnPaint only measures and draws it.
            this.versionText =  resources.GetString("Version") + " " + Global.GetVersion();
        }

        private Image GetImage(string filenamePath)
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            using (System.IO.Stream stream = assembly.GetManifestResourceStream(filenamePath))
            {
                if (stream == null)
                {
                    System.Windows.Forms.MessageBox.Show("File " + filenamePath + " not embedded correctly!");
                    System.Diagnostics.Debugger.Break();
                }

                // GDI+ reads a bitmap's stream while the bitmap lives, so a copy is returned.
                using (Bitmap loaded = new Bitmap(stream))
                {
                    return new Bitmap(loaded);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The source rectangle for the background must match the width and height of the destination.
            // The formula for the source destination is any pixel on the original image you want to show
            // The width and height define the cropping and correspond to the width and height of the destination rectangle
            e.Graphics.DrawImage(this.backgroundImage, this.ClientRectangle,  // destination
                new Rectangle(60, 20, this.ClientRectangle.Width, this.ClientRectangle.Height), // source
                GraphicsUnit.Pixel);

            // Paint a simple version number text.
            Font font = new Font("Arial", 10, FontStyle.Bold);
            Brush brush = new SolidBrush(Color.White);

            float rightBoundary = 10;
            SizeF textSize = e.Graphics.MeasureString(this.versionText, font);
            float startX = Screen.PrimaryScreen.Bounds.Width - textSize.Width - rightBoundary;
            // The text is placed from the screen bounds, not the control's own size. For example,
            // a 240-pixel-wide screen and 80-pixel-wide text give startX = 240 - 80 - 10 = 150.
            float startY = Screen.PrimaryScreen.Bounds.Height - textSize.Height - 60; // n.b. hard to find this statically.
            e.Graphics.DrawString(this.versionText, font, brush, startX, startY);

            if (!Global.AppUnlocked)
            {
                // The trial notice goes on the same line as the version, 10 pixels in from the
                // left edge.
                e.Graphics.DrawString(this.resources.GetString("TRIAL"), font, brush, rightBoundary, startY);
            }
            font.Dispose();
            brush.Dispose();

            base.OnPaint(e);
        }

        private void btnStartGame_Click(object sender, EventArgs e)
        {
            // With no subscribers the event is null, so the click is dropped.
            if (StartGame != null)
                StartGame(this, EventArgs.Empty);
        }

		/// <summary>
		/// Bubbles up the raw click event from the Start button.
		/// </summary>
		public event EventHandler StartGame;
	}
}
