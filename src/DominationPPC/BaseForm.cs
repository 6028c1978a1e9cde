using System;
using System.Text;
using System.Windows.Forms;
using OpenNETCF.Win32;

namespace DominationPPC
{
    public class BaseForm : Form
    {
        protected System.Resources.ResourceManager resources;
        /// <summary>
        /// Loads the shared LanguageStrings table before any designer setup runs. Derived forms
        /// read their messages from it, such as ExitQuestion and Registered.
        /// </summary>
        public BaseForm()
        {
            resources = new System.Resources.ResourceManager("DominationPPC.LanguageStrings", System.Reflection.Assembly.GetExecutingAssembly());

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
		
        protected virtual void UpdateFormTrialVersion()
        {
        }

        private void InitializeComponent()
        {

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DominationPPC.BaseFormWithMenu));
            // 
            // $this
            // 
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Set after base.OnLoad, so this title replaces whatever the form resources supplied.
            this.Text = "Domination";

            // Runs on every load, so each form reflects the trial or unlocked state current when
            // it opens.
            UpdateFormTrialVersion();
        }

        /// <summary>
        /// Gets the application registry key for the machine that the application is being run on.
        /// </summary>
        /// <returns></returns>
        protected RegistryKey GetAppRegistryKey()
        {
            // Check to see if the key already exists.  This will happen on subsequent starts.
            RegistryKey appKey = Registry.LocalMachine.CreateSubKey(@"Software\TorvoRia\Domination");

            return appKey;
        }
    }
}
