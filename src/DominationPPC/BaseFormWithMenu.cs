/*
 * Abstract form base that gives every game screen the same File, Options and Help menus and their
 * handlers: sound toggle, localized help file, About, Register and Exit. Subclasses must supply
 * the New Game handler. Register and About are added to the Help menu only when
 * UpdateFormTrialVersion runs from BaseForm's load path, which also enables or disables Register
 * according to whether the app is unlocked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using OpenNETCF.Win32;
using System.IO;
using System.Globalization;
using OpenNETCF.Diagnostics;

namespace DominationPPC
{
    /// <summary>
    /// Summary description for BaseFormWithMenu.
    /// </summary>
    public abstract class BaseFormWithMenu : BaseForm
    {
        private System.Windows.Forms.MainMenu mnuMain;
        private System.Windows.Forms.MenuItem mnuFile;
        protected System.Windows.Forms.MenuItem mnuNewGame;
        private System.Windows.Forms.MenuItem mnuOptions;
        private System.Windows.Forms.MenuItem mnuHelp;
        private System.Windows.Forms.MenuItem mnuGamePlay;
        private System.Windows.Forms.MenuItem mnuSep1;
        private System.Windows.Forms.MenuItem mnuAbout;
        private System.Windows.Forms.MenuItem mnuSoundEffects;
        private System.Windows.Forms.MenuItem mnuRegister;
        private System.Windows.Forms.MenuItem mnuSep;
        private System.Windows.Forms.MenuItem mnuDebug;
        private System.Windows.Forms.MenuItem mnuResetRegistry;
        private System.Windows.Forms.MenuItem mnuLockApplication;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem mnuExitApp;

        /// <summary>
        /// Wired to the New Game menu item in InitializeComponent, so each concrete form decides
        /// how a new game starts.
        /// </summary>
        protected abstract void mnuNewGame_Click(object sender, EventArgs e);

        public BaseFormWithMenu()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DominationPPC.BaseFormWithMenu));
            this.mnuMain = new System.Windows.Forms.MainMenu();
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.mnuNewGame = new System.Windows.Forms.MenuItem();
            this.mnuOptions = new System.Windows.Forms.MenuItem();
            this.mnuSoundEffects = new System.Windows.Forms.MenuItem();
            this.mnuHelp = new System.Windows.Forms.MenuItem();
            this.mnuGamePlay = new System.Windows.Forms.MenuItem();
            this.mnuSep1 = new System.Windows.Forms.MenuItem();
            this.mnuAbout = new System.Windows.Forms.MenuItem();
            this.mnuRegister = new System.Windows.Forms.MenuItem();
            this.mnuSep = new System.Windows.Forms.MenuItem();
            this.mnuDebug = new System.Windows.Forms.MenuItem();
            this.mnuResetRegistry = new System.Windows.Forms.MenuItem();
            this.mnuLockApplication = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuExitApp = new System.Windows.Forms.MenuItem();
            // 
            // mnuMain
            // 
            this.mnuMain.MenuItems.Add(this.mnuFile);
            this.mnuMain.MenuItems.Add(this.mnuOptions);
            this.mnuMain.MenuItems.Add(this.mnuHelp);
            // 
            // mnuFile
            // 
            this.mnuFile.Enabled = ((bool)(resources.GetObject("mnuFile.Enabled")));
            this.mnuFile.MenuItems.Add(this.mnuNewGame);
            this.mnuFile.MenuItems.Add(this.mnuSep);
            this.mnuFile.MenuItems.Add(this.mnuExitApp);
            this.mnuFile.Text = resources.GetString("mnuFile.Text");
            // 
            // mnuNewGame
            // 
            this.mnuNewGame.Enabled = ((bool)(resources.GetObject("mnuNewGame.Enabled")));
            this.mnuNewGame.Text = resources.GetString("mnuNewGame.Text");
            this.mnuNewGame.Click += new EventHandler(mnuNewGame_Click);
            // 
            // mnuOptions
            // 
            this.mnuOptions.Enabled = ((bool)(resources.GetObject("mnuOptions.Enabled")));
            this.mnuOptions.MenuItems.Add(this.mnuSoundEffects);
            this.mnuOptions.Text = resources.GetString("mnuOptions.Text");
            // 
            // mnuSoundEffects
            // 
            this.mnuSoundEffects.Checked = true;
            this.mnuSoundEffects.Enabled = ((bool)(resources.GetObject("mnuSoundEffects.Enabled")));
            this.mnuSoundEffects.Text = resources.GetString("mnuSoundEffects.Text");
            this.mnuSoundEffects.Click += new EventHandler(mnuSound_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Enabled = ((bool)(resources.GetObject("mnuHelp.Enabled")));
            this.mnuHelp.MenuItems.Add(this.mnuGamePlay);
            this.mnuHelp.MenuItems.Add(this.mnuSep1);
            this.mnuHelp.Text = resources.GetString("mnuHelp.Text");
            // 
            // mnuGamePlay
            // 
            this.mnuGamePlay.Enabled = ((bool)(resources.GetObject("mnuGamePlay.Enabled")));
            this.mnuGamePlay.Text = resources.GetString("mnuGamePlay.Text");
            this.mnuGamePlay.Click += new EventHandler(mnuGamePlay_Click);
            // 
            // mnuSep1
            // 
            this.mnuSep1.Enabled = ((bool)(resources.GetObject("mnuSep1.Enabled")));
            this.mnuSep1.Text = resources.GetString("mnuSep1.Text");
            // 
            // mnuAbout
            // 
            this.mnuAbout.Enabled = ((bool)(resources.GetObject("mnuAbout.Enabled")));
            this.mnuAbout.Text = resources.GetString("mnuAbout.Text");
            this.mnuAbout.Click += new EventHandler(mnuAbout_Click);
            // 
            // mnuRegister
            // 
            this.mnuRegister.Enabled = ((bool)(resources.GetObject("mnuRegister.Enabled")));
            this.mnuRegister.Text = resources.GetString("mnuRegister.Text");
            this.mnuRegister.Click += new EventHandler(mnuRegister_Click);
            // 
            // mnuSep
            // 
            this.mnuSep.Enabled = ((bool)(resources.GetObject("mnuSep.Enabled")));
            this.mnuSep.Text = resources.GetString("mnuSep.Text");
            // 
            // menuItem1
            // 
            this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
            this.menuItem1.Text = resources.GetString("menuItem1.Text");
            // 
            // mnuExitApp
            // 
            this.mnuExitApp.Enabled = ((bool)(resources.GetObject("mnuExitApp.Enabled")));
            this.mnuExitApp.Text = resources.GetString("mnuExitApp.Text");
            this.mnuExitApp.Click += new EventHandler(this.mnuExitApp_Click);

            this.mnuLockApplication.Text = "Lock App";
            this.mnuLockApplication.Click += new EventHandler(mnuLockApplication_Click);
            
            this.mnuResetRegistry.Text = "Reset Dom. Registry";
            this.mnuResetRegistry.Click += new EventHandler(mnuResetRegistry_Click);
            // 
            // $this
            // 
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Menu = this.mnuMain;
        }

        /// <summary>
        /// Opens the parent key, creating it if needed, and deletes the whole Domination subtree
        /// beneath it.
        /// </summary>
        private void mnuResetRegistry_Click(object sender, EventArgs e)
        {
            RegistryKey torvoRiaKey = Registry.LocalMachine.CreateSubKey(@"Software\TorvoRia");
            torvoRiaKey.DeleteSubKeyTree("Domination");

            MessageBox.Show("All traces of Domination in registry are deleted (except registration info)");
        }

        private void mnuLockApplication_Click(object sender, EventArgs e)
        {
            Global.LockApp();

            MessageBox.Show("locked - in Trial mode");
        }

        private void mnuSound_Click(object sender, EventArgs e)
        {
            // Flips the check mark. Checking sets the effects volume to 1 and plays a sample pop,
            // and unchecking sets it to 0.
            mnuSoundEffects.Checked = !mnuSoundEffects.Checked;
            if (mnuSoundEffects.Checked)
            {
                Global.SfxVolume = 1;
                
                SoundUtilities s = new SoundUtilities();
                s.PlaySound(SoundEffect.BubblePop);
            }
            else
            {
                Global.SfxVolume = 0;
            }
        }

        private void mnuGamePlay_Click(object sender, EventArgs e)
        {
            // Chooses the help file by UI culture. A specific culture such as "fr-FR" uses its
            // parent and gives "Domination_fr.htm", and a neutral culture such as "de" gives
            // "Domination_de.htm". If the file is not beside the executable, "Domination.htm" is
            // used instead.
            CultureInfo currentCulture = CultureInfo.CurrentUICulture;
            string helpFilename = "Domination_";
            if (currentCulture.IsNeutralCulture)
            {
                helpFilename += currentCulture.Name + ".htm";
            }
            else
            {
                // All sub-cultures currently use the same help file
                helpFilename += currentCulture.Parent.Name + ".htm";
            }

            // The executable's folder is taken from the full path of the assembly's first module.
            string exeDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            if (!File.Exists(exeDirectory + "\\" + helpFilename))
            {
                // Languages for which we haven't got a doc, default to English
                helpFilename = "Domination.htm";
            }
            Process.Start(exeDirectory + "\\" + helpFilename);
        }

        /// <summary>
        /// Set up the form to work with either the trial or unlocked version - i.e. show/hide
        /// the menu options that are relevant
        /// </summary>
        protected override void UpdateFormTrialVersion()
        {
            // Register is added to Help only the first time this runs while the app is locked;
            // later locked calls just enable it. About is appended once, so Help ends with Game
            // Play, the separator, Register if added, and then About.
            if (Global.AppUnlocked)
            {
                mnuRegister.Enabled = false;
            }
            else
            {
                if (mnuHelp.MenuItems.Contains(mnuRegister))
                {
                    mnuRegister.Enabled = true;
                }
                else
                {
                    mnuHelp.MenuItems.Add(mnuRegister);
                }
            }

            if (!mnuHelp.MenuItems.Contains(mnuAbout))
            {
                mnuHelp.MenuItems.Add(mnuAbout);
            }
        }


        private void mnuExitApp_Click(object sender, EventArgs e)
        {
            // Exits the whole application only if the user answers Yes.
            if (MessageBox.Show(resources.GetString("ExitQuestion"), this.Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                Application.Exit();
            }
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog();
        }

        private void mnuRegister_Click(object sender, EventArgs e)
        {
            // If the app is already unlocked, the wrong-move sound plays instead of opening the
            // registration form.
            if (Global.AppUnlocked)
            {
                SoundUtilities s = new SoundUtilities();
                s.PlaySound(SoundEffect.WrongMove);
            }
            else
            {
                RegisterForm registerForm = new RegisterForm();
                registerForm.ShowDialog();
            }
        }
    }
}
