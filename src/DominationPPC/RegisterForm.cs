/*
 * Unlock dialog that asks for a five-character code and passes it, with the device owner name, to
 * Global.UnlockApp. DialogResult starts as OK and serves as a state flag: OnClosing treats OK as
 * undecided and turns any close into a registration attempt. The window closes only after
 * btnCancel sets Cancel, a successful unlock sets Yes, or OnLoad finds no owner name. KeyDown
 * sorts each key into two flags that KeyPress then reads, dropping non-digits and submitting on
 * Enter.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DominationPPC
{
    /// <summary>
    /// Summary description for RegisterForm.
    /// </summary>
    public class RegisterForm : BaseFormWithMenu
    {
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Button btnRegister;
        private System.Windows.Forms.Label lblOwnerName;
        private System.Windows.Forms.Label lblRegistrationHeading;
        private System.Windows.Forms.Label lblPurchasingBlurb;
        private System.Windows.Forms.Label lblEnterCode;
        private System.Windows.Forms.Button btnCancel;
        private string ownerName;
        private System.Windows.Forms.Label lblOwnerNameExactly;
        /// <summary>
        /// Set by txtCode_KeyDown and read by txtCode_KeyPress for the same keystroke; both flags
        /// are cleared on every KeyDown.
        /// </summary>
        private bool nonNumberEntered = false;
        private bool enterPressed = false;

        public RegisterForm()
        {
            // OK marks the dialog as undecided; see OnClosing.
            base.DialogResult = DialogResult.OK;
			
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
			// The inherited New Game menu item is disabled here, and its handler is overridden
			// below to do nothing.
			mnuNewGame.Enabled  = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RegisterForm));
            this.lblOwnerName = new System.Windows.Forms.Label();
            this.lblRegistrationHeading = new System.Windows.Forms.Label();
            this.lblPurchasingBlurb = new System.Windows.Forms.Label();
            this.lblEnterCode = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.btnRegister = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblOwnerNameExactly = new System.Windows.Forms.Label();
            // 
            // lblOwnerName
            // 
            this.lblOwnerName.Enabled = ((bool)(resources.GetObject("lblOwnerName.Enabled")));
            this.lblOwnerName.Font = ((System.Drawing.Font)(resources.GetObject("lblOwnerName.Font")));
            this.lblOwnerName.Location = ((System.Drawing.Point)(resources.GetObject("lblOwnerName.Location")));
            this.lblOwnerName.Size = ((System.Drawing.Size)(resources.GetObject("lblOwnerName.Size")));
            this.lblOwnerName.Text = resources.GetString("lblOwnerName.Text");
            this.lblOwnerName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblOwnerName.TextAlign")));
            this.lblOwnerName.Visible = ((bool)(resources.GetObject("lblOwnerName.Visible")));
            // 
            // lblRegistrationHeading
            // 
            this.lblRegistrationHeading.Enabled = ((bool)(resources.GetObject("lblRegistrationHeading.Enabled")));
            this.lblRegistrationHeading.Font = ((System.Drawing.Font)(resources.GetObject("lblRegistrationHeading.Font")));
            this.lblRegistrationHeading.ForeColor = System.Drawing.Color.Green;
            this.lblRegistrationHeading.Location = ((System.Drawing.Point)(resources.GetObject("lblRegistrationHeading.Location")));
            this.lblRegistrationHeading.Size = ((System.Drawing.Size)(resources.GetObject("lblRegistrationHeading.Size")));
            this.lblRegistrationHeading.Text = resources.GetString("lblRegistrationHeading.Text");
            this.lblRegistrationHeading.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRegistrationHeading.TextAlign")));
            this.lblRegistrationHeading.Visible = ((bool)(resources.GetObject("lblRegistrationHeading.Visible")));
            // 
            // lblPurchasingBlurb
            // 
            this.lblPurchasingBlurb.Enabled = ((bool)(resources.GetObject("lblPurchasingBlurb.Enabled")));
            this.lblPurchasingBlurb.Font = ((System.Drawing.Font)(resources.GetObject("lblPurchasingBlurb.Font")));
            this.lblPurchasingBlurb.Location = ((System.Drawing.Point)(resources.GetObject("lblPurchasingBlurb.Location")));
            this.lblPurchasingBlurb.Size = ((System.Drawing.Size)(resources.GetObject("lblPurchasingBlurb.Size")));
            this.lblPurchasingBlurb.Text = resources.GetString("lblPurchasingBlurb.Text");
            this.lblPurchasingBlurb.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPurchasingBlurb.TextAlign")));
            this.lblPurchasingBlurb.Visible = ((bool)(resources.GetObject("lblPurchasingBlurb.Visible")));
            // 
            // lblEnterCode
            // 
            this.lblEnterCode.Enabled = ((bool)(resources.GetObject("lblEnterCode.Enabled")));
            this.lblEnterCode.Font = ((System.Drawing.Font)(resources.GetObject("lblEnterCode.Font")));
            this.lblEnterCode.Location = ((System.Drawing.Point)(resources.GetObject("lblEnterCode.Location")));
            this.lblEnterCode.Size = ((System.Drawing.Size)(resources.GetObject("lblEnterCode.Size")));
            this.lblEnterCode.Text = resources.GetString("lblEnterCode.Text");
            this.lblEnterCode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblEnterCode.TextAlign")));
            this.lblEnterCode.Visible = ((bool)(resources.GetObject("lblEnterCode.Visible")));
            // 
            // txtCode
            // 
            this.txtCode.Enabled = ((bool)(resources.GetObject("txtCode.Enabled")));
            this.txtCode.Font = ((System.Drawing.Font)(resources.GetObject("txtCode.Font")));
            this.txtCode.ForeColor = System.Drawing.Color.Green;
            this.txtCode.Location = ((System.Drawing.Point)(resources.GetObject("txtCode.Location")));
            this.txtCode.MaxLength = ((int)(resources.GetObject("txtCode.MaxLength")));
            this.txtCode.Multiline = ((bool)(resources.GetObject("txtCode.Multiline")));
            this.txtCode.PasswordChar = ((char)(resources.GetObject("txtCode.PasswordChar")));
            this.txtCode.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtCode.ScrollBars")));
            this.txtCode.Size = ((System.Drawing.Size)(resources.GetObject("txtCode.Size")));
            this.txtCode.Text = resources.GetString("txtCode.Text");
            this.txtCode.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtCode.TextAlign")));
            this.txtCode.Visible = ((bool)(resources.GetObject("txtCode.Visible")));
            this.txtCode.WordWrap = ((bool)(resources.GetObject("txtCode.WordWrap")));
            this.txtCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCode_KeyDown);
            this.txtCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCode_KeyPress);
            // 
            // btnRegister
            // 
            this.btnRegister.Enabled = ((bool)(resources.GetObject("btnRegister.Enabled")));
            this.btnRegister.Font = ((System.Drawing.Font)(resources.GetObject("btnRegister.Font")));
            this.btnRegister.Location = ((System.Drawing.Point)(resources.GetObject("btnRegister.Location")));
            this.btnRegister.Size = ((System.Drawing.Size)(resources.GetObject("btnRegister.Size")));
            this.btnRegister.Text = resources.GetString("btnRegister.Text");
            this.btnRegister.Visible = ((bool)(resources.GetObject("btnRegister.Visible")));
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
            this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
            this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("btnCancel.Location")));
            this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("btnCancel.Size")));
            this.btnCancel.Text = resources.GetString("btnCancel.Text");
            this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblOwnerNameExactly
            // 
            this.lblOwnerNameExactly.Enabled = ((bool)(resources.GetObject("lblOwnerNameExactly.Enabled")));
            this.lblOwnerNameExactly.Font = ((System.Drawing.Font)(resources.GetObject("lblOwnerNameExactly.Font")));
            this.lblOwnerNameExactly.Location = ((System.Drawing.Point)(resources.GetObject("lblOwnerNameExactly.Location")));
            this.lblOwnerNameExactly.Size = ((System.Drawing.Size)(resources.GetObject("lblOwnerNameExactly.Size")));
            this.lblOwnerNameExactly.Text = resources.GetString("lblOwnerNameExactly.Text");
            this.lblOwnerNameExactly.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblOwnerNameExactly.TextAlign")));
            this.lblOwnerNameExactly.Visible = ((bool)(resources.GetObject("lblOwnerNameExactly.Visible")));
            // 
            // RegisterForm
            // 
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.lblOwnerNameExactly);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.lblEnterCode);
            this.Controls.Add(this.lblPurchasingBlurb);
            this.Controls.Add(this.lblRegistrationHeading);
            this.Controls.Add(this.lblOwnerName);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));

        }
        #endregion

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel is set before Close so that OnClosing lets the close go through instead of
            // trying to register.
            this.DialogResult = DialogResult.Cancel;
            MessageBox.Show(string.Format(resources.GetString("RememberItsOnly"), "$9.99"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            this.Close();
        }

        private void AttemptRegistration()
        {
            // A failed length check and a code rejected by UnlockApp show the same message and
            // leave the dialog open.
            if (ValidateCodeText())
            {
                Cursor.Current = Cursors.WaitCursor;

                if (Global.UnlockApp(ownerName, txtCode.Text))
                {
                    this.UpdateFormTrialVersion();
                    Cursor.Current = Cursors.Default;
                    // Yes, not OK, is set before Close, so OnClosing lets this close through and
                    // the caller can tell an unlock from a cancel.
                    this.DialogResult = DialogResult.Yes;
					System.Windows.Forms.MessageBox.Show(resources.GetString("RegistrationSuccessful"), this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    this.Close();
                }
                else
                {
                    Cursor.Current = Cursors.Default;
					System.Windows.Forms.MessageBox.Show(resources.GetString("InvalidCodeDetails"), this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
				System.Windows.Forms.MessageBox.Show(resources.GetString("InvalidCodeDetails"), this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
        }
        private void btnRegister_Click(object sender, System.EventArgs e)
        {
            AttemptRegistration();
        }

        private bool ValidateCodeText()
        {
            //Check length
            bool isCodeValid = false;

            // Only the trimmed length is checked: "12345" and " 12345 " pass, while "1234" fails;
            // digits are enforced only by the key filter.
            if (txtCode.Text.Trim().Length == 5)
            {
                isCodeValid = true;
            }

            return isCodeValid;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // A blank name closes the form with Cancel before base.OnLoad runs; otherwise the name
            // is kept for UnlockApp and shown.
            string name = Global.GetOwnerName();

            if (name.Trim().Length == 0)
            {
				System.Windows.Forms.MessageBox.Show(resources.GetString("InvalidOwnerName"), this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            else
            {
                ownerName = name;
                lblOwnerName.Text = ownerName;
            }
            txtCode.Focus();
            base.OnLoad(e);
        }

        private void txtCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            nonNumberEntered = false;
            enterPressed = false;
            // Top-row and keypad digits pass. Backspace passes too, Return or Enter flags a
            // submit, and every other key is marked for suppression in KeyPress.
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9))
            {
                if (e.KeyCode != Keys.Back && e.KeyCode != Keys.Return && e.KeyCode != Keys.Enter)
                {
                    nonNumberEntered = true;
                }
                else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
                {
                    enterPressed = true;
                }
            }
        }

        private void txtCode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (nonNumberEntered == true)
            {
                // Handled keeps the character out of the text box.
                e.Handled = true;
            }
            else if (enterPressed == true)
            {
                AttemptRegistration();
            }
        }

        protected override void mnuNewGame_Click(object sender, System.EventArgs e)
        {
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Cancelling the close and trying to register stops the close box from dismissing
                // an undecided dialog; a failed attempt keeps it open.
                e.Cancel = true;
                this.btnRegister_Click(this, e);
            }
            else
            {
                base.OnClosing(e);
            }
        }
    }
}
