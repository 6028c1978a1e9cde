/*
 * Runs the modal game setup dialog. It fills a board size list and four player type lists, then
 * restores the last choices from the registry or falls back to fixed defaults. When Play is
 * pressed, it checks the choices and packs them into game options.
 * DisplayPlayerListAndStartNewGame is the entry point: when the app is locked it shows a splash
 * dialog first, then shows this form and turns the stored options into a Board, or returns null.
 * The play handler counts players into two fields that both the trial checks and the player array
 * builder read, so the count has to run first. A close request while DialogResult is still OK is
 * turned into a Play attempt instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Domination.GameEngine;
using OpenNETCF.Win32;

namespace DominationPPC
{
    /// <summary>Contains forms logic for the player list form.</summary>
    public partial class PlayerList : BaseFormWithMenu
    {   /// <summary>Maintains list of available game board sizes.</summary>
        public partial struct GameBoardSize
        {   /// <summary>Constructor for GameBoardSize structure.</summary>
            /// <summary>
            /// Chains to the six-argument constructor with false for both trailing flags, so a size
            /// built this way is never offered in the trial.
            /// </summary>
            public GameBoardSize(int boardSizeID, string boardSizeName, int width, int height)
                : this(boardSizeID, boardSizeName, width, height, false, false)
            {
            }
            /// <summary>Constructor for GameBoardSize structure.</summary>
            public GameBoardSize(int boardSizeID, string boardSizeName, int width, int height, bool inTrial)
                : this(boardSizeID, boardSizeName, width, height, inTrial, false)
            {
            }
            /// <summary>Constructor for GameBoardSize structure.</summary>
            public GameBoardSize(int boardSizeID, string boardSizeName, int width, int height, bool inTrial, bool lastSelected)
            {
                this.boardSizeID = boardSizeID;
                this.boardSizeName = boardSizeName;
                this.boardSize = new System.Drawing.Size(width, height);
                this.inTrial = inTrial;
                this.lastSelected = lastSelected;
            }
            /// <summary>Maintains LastSelected field of this structure.</summary>
            public bool LastSelected
            {
                get
                {
                    return this.lastSelected;
                }
                set
                {
                    this.lastSelected = value;
                }
            }
            /// <summary>Maintains BoardSizeName field of this structure.</summary>
            public string BoardSizeName
            {
                get
                {
                    return this.boardSizeName;
                }
                // Writable so GetAvailableBoardSizes can add the trial label to an entry after it
                // has been built.
                set
                {
                    this.boardSizeName = value;
                }
            }
            /// <summary>Maintains BoardSizeID field of this structure.</summary>
            public int BoardSizeID
            {
                get
                {
                    return this.boardSizeID;
                }
            }
            /// <summary>Maintains BoardSize field of this structure.</summary>
            public System.Drawing.Size BoardSize
            {
                get
                {
                    return this.boardSize;
                }
            }
            /// <summary>Maintains InTrial field of this structure.</summary>
            public bool InTrial
            {
                get
                {
                    return this.inTrial;
                }
            }
            /// <summary>
            /// For every entry in GetAvailableBoardSizes this equals the entry's position in the
            /// array, which is also the combo index saved to the registry.
            /// </summary>
            private int boardSizeID;
            private string boardSizeName;
            /// <summary>
            /// Width and height handed to GameOptions and then to the Board built from those
            /// options.
            /// </summary>
            private System.Drawing.Size boardSize;
            private bool inTrial;
            private bool lastSelected;
        }
        /// <summary>Maintains list of available PlayerTypes (e.g., none, human, easy, etc.).</summary>
        public struct PlayerTypeStruct
        {   /// <summary>Constructor for PlayerTypeStruct structure.</summary>
            public PlayerTypeStruct(string playerTypeName, PlayerType playerType, bool inTrial)
            {
                this.playerTypeName = playerTypeName;
                this.playerType = playerType;
                this.inTrial = inTrial;
            }
            /// <summary>Maintains PlayerTypeName field of this structure.</summary>
            public string PlayerTypeName
            {
                get
                {
                    return this.playerTypeName;
                }
            }
            /// <summary>Maintains PlayerType field of this structure.</summary>
            public PlayerType PlayerType
            {
                get
                {
                    return this.playerType;
                }
            }
            /// <summary>Maintains InTrial field of this structure.</summary>
            public bool InTrial
            {
                get
                {
                    return this.inTrial;
                }
            }
            private string playerTypeName;
            private PlayerType playerType;
            /// <summary>
            /// False only for types that ValidTrialOptions refuses while the app is locked.
            /// </summary>
            private bool inTrial;
        }

        /// <summary>Initializes a new instance of the PlayerList class.</summary>
        public PlayerList()
        {   // This call is required by the Windows Form Designer.

            // Starting at OK makes OnClosing treat any close request as a Play attempt until
            // btnPlay_Click succeeds and switches the result to Yes.
            this.DialogResult = DialogResult.OK;
            this.InitializeComponent();
            // Must come after InitializeComponent, because SetUpForm binds data to the controls
            // created there.
            this.SetUpForm();
        }

        /// <summary>Disposes of resources used by this class.</summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads each layout and text property from the form's resources under keys of the form
        /// control.Property; a missing or wrongly typed entry makes the unboxing cast throw during
        /// construction. Only the four name boxes get fixed colours in code, and only the Play
        /// button gets an event handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager formResources = new System.Resources.ResourceManager(typeof(PlayerList));
            this.txtPlayerFour = new TextBox();
            this.txtPlayerThree = new TextBox();
            this.txtPlayerTwo = new TextBox();
            this.txtPlayerOne = new TextBox();
            this.btnPlay = new Button();
            this.lblBoardSize = new Label();
            this.cmdBoardSize = new ComboBox();
            this.cmbPlayer1 = new ComboBox();
            this.cmbPlayer2 = new ComboBox();
            this.cmbPlayer3 = new ComboBox();
            this.cmbPlayer4 = new ComboBox();
            this.lblGameSetup = new Label();
            this.lblPlayers = new Label();
            //
            // txtPlayerFour
            //
            this.txtPlayerFour.BackColor = System.Drawing.Color.Yellow;
            this.txtPlayerFour.Enabled = (bool)formResources.GetObject("txtPlayerFour.Enabled");
            this.txtPlayerFour.Font = (System.Drawing.Font)formResources.GetObject("txtPlayerFour.Font");
            this.txtPlayerFour.ForeColor = System.Drawing.Color.Black;
            this.txtPlayerFour.Location = (System.Drawing.Point)formResources.GetObject("txtPlayerFour.Location");
            this.txtPlayerFour.MaxLength = (int)formResources.GetObject("txtPlayerFour.MaxLength");
            this.txtPlayerFour.Multiline = (bool)formResources.GetObject("txtPlayerFour.Multiline");
            this.txtPlayerFour.PasswordChar = (char)formResources.GetObject("txtPlayerFour.PasswordChar");
            this.txtPlayerFour.ScrollBars = (ScrollBars)formResources.GetObject("txtPlayerFour.ScrollBars");
            this.txtPlayerFour.Size = (System.Drawing.Size)formResources.GetObject("txtPlayerFour.Size");
            this.txtPlayerFour.Text = formResources.GetString("txtPlayerFour.Text");
            this.txtPlayerFour.TextAlign = (HorizontalAlignment)formResources.GetObject("txtPlayerFour.TextAlign");
            this.txtPlayerFour.Visible = (bool)formResources.GetObject("txtPlayerFour.Visible");
            this.txtPlayerFour.WordWrap = (bool)formResources.GetObject("txtPlayerFour.WordWrap");
            //
            // txtPlayerThree
            //
            this.txtPlayerThree.BackColor = System.Drawing.Color.Blue;
            this.txtPlayerThree.Enabled = (bool)formResources.GetObject("txtPlayerThree.Enabled");
            this.txtPlayerThree.Font = (System.Drawing.Font)formResources.GetObject("txtPlayerThree.Font");
            this.txtPlayerThree.ForeColor = System.Drawing.Color.White;
            this.txtPlayerThree.Location = (System.Drawing.Point)formResources.GetObject("txtPlayerThree.Location");
            this.txtPlayerThree.MaxLength = (int)formResources.GetObject("txtPlayerThree.MaxLength");
            this.txtPlayerThree.Multiline = (bool)formResources.GetObject("txtPlayerThree.Multiline");
            this.txtPlayerThree.PasswordChar = (char)formResources.GetObject("txtPlayerThree.PasswordChar");
            this.txtPlayerThree.ScrollBars = (ScrollBars)formResources.GetObject("txtPlayerThree.ScrollBars");
            this.txtPlayerThree.Size = (System.Drawing.Size)formResources.GetObject("txtPlayerThree.Size");
            this.txtPlayerThree.Text = formResources.GetString("txtPlayerThree.Text");
            this.txtPlayerThree.TextAlign = (HorizontalAlignment)formResources.GetObject("txtPlayerThree.TextAlign");
            this.txtPlayerThree.Visible = (bool)formResources.GetObject("txtPlayerThree.Visible");
            this.txtPlayerThree.WordWrap = (bool)formResources.GetObject("txtPlayerThree.WordWrap");
            //
            // txtPlayerTwo
            //
            this.txtPlayerTwo.BackColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.txtPlayerTwo.Enabled = (bool)formResources.GetObject("txtPlayerTwo.Enabled");
            this.txtPlayerTwo.Font = (System.Drawing.Font)formResources.GetObject("txtPlayerTwo.Font");
            this.txtPlayerTwo.Location = (System.Drawing.Point)formResources.GetObject("txtPlayerTwo.Location");
            this.txtPlayerTwo.MaxLength = (int)formResources.GetObject("txtPlayerTwo.MaxLength");
            this.txtPlayerTwo.Multiline = (bool)formResources.GetObject("txtPlayerTwo.Multiline");
            this.txtPlayerTwo.PasswordChar = (char)formResources.GetObject("txtPlayerTwo.PasswordChar");
            this.txtPlayerTwo.ScrollBars = (ScrollBars)formResources.GetObject("txtPlayerTwo.ScrollBars");
            this.txtPlayerTwo.Size = (System.Drawing.Size)formResources.GetObject("txtPlayerTwo.Size");
            this.txtPlayerTwo.Text = formResources.GetString("txtPlayerTwo.Text");
            this.txtPlayerTwo.TextAlign = (HorizontalAlignment)formResources.GetObject("txtPlayerTwo.TextAlign");
            this.txtPlayerTwo.Visible = (bool)formResources.GetObject("txtPlayerTwo.Visible");
            this.txtPlayerTwo.WordWrap = (bool)formResources.GetObject("txtPlayerTwo.WordWrap");
            //
            // txtPlayerOne
            //
            this.txtPlayerOne.BackColor = System.Drawing.Color.Red;
            this.txtPlayerOne.Enabled = (bool)formResources.GetObject("txtPlayerOne.Enabled");
            this.txtPlayerOne.Font = (System.Drawing.Font)formResources.GetObject("txtPlayerOne.Font");
            this.txtPlayerOne.ForeColor = System.Drawing.Color.White;
            this.txtPlayerOne.Location = (System.Drawing.Point)formResources.GetObject("txtPlayerOne.Location");
            this.txtPlayerOne.MaxLength = (int)formResources.GetObject("txtPlayerOne.MaxLength");
            this.txtPlayerOne.Multiline = (bool)formResources.GetObject("txtPlayerOne.Multiline");
            this.txtPlayerOne.PasswordChar = (char)formResources.GetObject("txtPlayerOne.PasswordChar");
            this.txtPlayerOne.ScrollBars = (ScrollBars)formResources.GetObject("txtPlayerOne.ScrollBars");
            this.txtPlayerOne.Size = (System.Drawing.Size)formResources.GetObject("txtPlayerOne.Size");
            this.txtPlayerOne.Text = formResources.GetString("txtPlayerOne.Text");
            this.txtPlayerOne.TextAlign = (HorizontalAlignment)formResources.GetObject("txtPlayerOne.TextAlign");
            this.txtPlayerOne.Visible = (bool)formResources.GetObject("txtPlayerOne.Visible");
            this.txtPlayerOne.WordWrap = (bool)formResources.GetObject("txtPlayerOne.WordWrap");
            //
            // btnPlay
            //
            this.btnPlay.Enabled = (bool)formResources.GetObject("btnPlay.Enabled");
            this.btnPlay.Font = (System.Drawing.Font)formResources.GetObject("btnPlay.Font");
            this.btnPlay.Location = (System.Drawing.Point)formResources.GetObject("btnPlay.Location");
            this.btnPlay.Size = (System.Drawing.Size)formResources.GetObject("btnPlay.Size");
            this.btnPlay.Text = formResources.GetString("btnPlay.Text");
            this.btnPlay.Visible = (bool)formResources.GetObject("btnPlay.Visible");
            this.btnPlay.Click += new EventHandler(this.btnPlay_Click);
            //
            // lblBoardSize
            //
            this.lblBoardSize.Enabled = (bool)formResources.GetObject("lblBoardSize.Enabled");
            this.lblBoardSize.Font = (System.Drawing.Font)formResources.GetObject("lblBoardSize.Font");
            this.lblBoardSize.Location = (System.Drawing.Point)formResources.GetObject("lblBoardSize.Location");
            this.lblBoardSize.Size = (System.Drawing.Size)formResources.GetObject("lblBoardSize.Size");
            this.lblBoardSize.Text = formResources.GetString("lblBoardSize.Text");
            this.lblBoardSize.TextAlign = (System.Drawing.ContentAlignment)formResources.GetObject("lblBoardSize.TextAlign");
            this.lblBoardSize.Visible = (bool)formResources.GetObject("lblBoardSize.Visible");
            //
            // cmdBoardSize
            //
            this.cmdBoardSize.Enabled = (bool)formResources.GetObject("cmdBoardSize.Enabled");
            this.cmdBoardSize.Font = (System.Drawing.Font)formResources.GetObject("cmdBoardSize.Font");
            this.cmdBoardSize.Location = (System.Drawing.Point)formResources.GetObject("cmdBoardSize.Location");
            this.cmdBoardSize.Size = (System.Drawing.Size)formResources.GetObject("cmdBoardSize.Size");
            this.cmdBoardSize.Text = formResources.GetString("cmdBoardSize.Text");
            this.cmdBoardSize.Visible = (bool)formResources.GetObject("cmdBoardSize.Visible");
            //
            // cmbPlayer1
            //
            this.cmbPlayer1.Enabled = (bool)formResources.GetObject("cmbPlayer1.Enabled");
            this.cmbPlayer1.Font = (System.Drawing.Font)formResources.GetObject("cmbPlayer1.Font");
            this.cmbPlayer1.Location = (System.Drawing.Point)formResources.GetObject("cmbPlayer1.Location");
            this.cmbPlayer1.Size = (System.Drawing.Size)formResources.GetObject("cmbPlayer1.Size");
            this.cmbPlayer1.Text = formResources.GetString("cmbPlayer1.Text");
            this.cmbPlayer1.Visible = (bool)formResources.GetObject("cmbPlayer1.Visible");
            //
            // cmbPlayer2
            //
            this.cmbPlayer2.Enabled = (bool)formResources.GetObject("cmbPlayer2.Enabled");
            this.cmbPlayer2.Font = (System.Drawing.Font)formResources.GetObject("cmbPlayer2.Font");
            this.cmbPlayer2.Location = (System.Drawing.Point)formResources.GetObject("cmbPlayer2.Location");
            this.cmbPlayer2.Size = (System.Drawing.Size)formResources.GetObject("cmbPlayer2.Size");
            this.cmbPlayer2.Text = formResources.GetString("cmbPlayer2.Text");
            this.cmbPlayer2.Visible = (bool)formResources.GetObject("cmbPlayer2.Visible");
            //
            // cmbPlayer3
            //
            this.cmbPlayer3.Enabled = (bool)formResources.GetObject("cmbPlayer3.Enabled");
            this.cmbPlayer3.Font = (System.Drawing.Font)formResources.GetObject("cmbPlayer3.Font");
            this.cmbPlayer3.Location = (System.Drawing.Point)formResources.GetObject("cmbPlayer3.Location");
            this.cmbPlayer3.Size = (System.Drawing.Size)formResources.GetObject("cmbPlayer3.Size");
            this.cmbPlayer3.Text = formResources.GetString("cmbPlayer3.Text");
            this.cmbPlayer3.Visible = (bool)formResources.GetObject("cmbPlayer3.Visible");
            //
            // cmbPlayer4
            //
            this.cmbPlayer4.Enabled = (bool)formResources.GetObject("cmbPlayer4.Enabled");
            this.cmbPlayer4.Font = (System.Drawing.Font)formResources.GetObject("cmbPlayer4.Font");
            this.cmbPlayer4.Location = (System.Drawing.Point)formResources.GetObject("cmbPlayer4.Location");
            this.cmbPlayer4.Size = (System.Drawing.Size)formResources.GetObject("cmbPlayer4.Size");
            this.cmbPlayer4.Text = formResources.GetString("cmbPlayer4.Text");
            this.cmbPlayer4.Visible = (bool)formResources.GetObject("cmbPlayer4.Visible");
            //
            // lblGameSetup
            //
            this.lblGameSetup.Enabled = (bool)formResources.GetObject("lblGameSetup.Enabled");
            this.lblGameSetup.Font = (System.Drawing.Font)formResources.GetObject("lblGameSetup.Font");
            this.lblGameSetup.ForeColor = System.Drawing.Color.Green;
            this.lblGameSetup.Location = (System.Drawing.Point)formResources.GetObject("lblGameSetup.Location");
            this.lblGameSetup.Size = (System.Drawing.Size)formResources.GetObject("lblGameSetup.Size");
            this.lblGameSetup.Text = formResources.GetString("lblGameSetup.Text");
            this.lblGameSetup.TextAlign = (System.Drawing.ContentAlignment)formResources.GetObject("lblGameSetup.TextAlign");
            this.lblGameSetup.Visible = (bool)formResources.GetObject("lblGameSetup.Visible");
            //
            // lblPlayers
            //
            this.lblPlayers.Enabled = (bool)formResources.GetObject("lblPlayers.Enabled");
            this.lblPlayers.Font = (System.Drawing.Font)formResources.GetObject("lblPlayers.Font");
            this.lblPlayers.Location = (System.Drawing.Point)formResources.GetObject("lblPlayers.Location");
            this.lblPlayers.Size = (System.Drawing.Size)formResources.GetObject("lblPlayers.Size");
            this.lblPlayers.Text = formResources.GetString("lblPlayers.Text");
            this.lblPlayers.TextAlign = (System.Drawing.ContentAlignment)formResources.GetObject("lblPlayers.TextAlign");
            this.lblPlayers.Visible = (bool)formResources.GetObject("lblPlayers.Visible");
            //
            // PlayerList
            //
            this.ClientSize = (System.Drawing.Size)formResources.GetObject("$this.ClientSize");
            this.Controls.Add(this.lblPlayers);
            this.Controls.Add(this.lblGameSetup);
            this.Controls.Add(this.cmbPlayer4);
            this.Controls.Add(this.cmbPlayer3);
            this.Controls.Add(this.cmbPlayer2);
            this.Controls.Add(this.cmbPlayer1);
            this.Controls.Add(this.cmdBoardSize);
            this.Controls.Add(this.lblBoardSize);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.txtPlayerFour);
            this.Controls.Add(this.txtPlayerThree);
            this.Controls.Add(this.txtPlayerTwo);
            this.Controls.Add(this.txtPlayerOne);
            this.Enabled = (bool)formResources.GetObject("$this.Enabled");
            this.Font = (System.Drawing.Font)formResources.GetObject("$this.Font");
            this.Icon = (System.Drawing.Icon)formResources.GetObject("$this.Icon");
            this.Location = (System.Drawing.Point)formResources.GetObject("$this.Location");
            this.Text = formResources.GetString("$this.Text");
            this.Visible = (bool)formResources.GetObject("$this.Visible");
            this.Load += new EventHandler(this.PlayerList_Load);
        }

        /// <summary>
        /// Builds a fresh array in a fixed order. Saved registry indices and the fallback indices
        /// in LoadPlayerListDefaults are positions in this array, so inserting or reordering
        /// entries changes what stored settings select. HardComputer is the only type flagged as
        /// not allowed in the trial.
        /// </summary>
        private PlayerTypeStruct[] GetPlayerTypes()
        {
            PlayerTypeStruct[] playerTypes;

            playerTypes = new PlayerTypeStruct[] { new PlayerTypeStruct(resources.GetString("None"), PlayerType.None, true),
                                                   new PlayerTypeStruct(resources.GetString("Human"), PlayerType.Human, true),
                                                   new PlayerTypeStruct(resources.GetString("EasyComputer"), PlayerType.EasyComputer, true),
                                                   new PlayerTypeStruct(resources.GetString("MediumComputer"), PlayerType.MediumComputer, true),
                                                   new PlayerTypeStruct(resources.GetString("HardComputer"), PlayerType.HardComputer, false)};

            return playerTypes;
        }

        /// <summary>
        /// Returns a new array on every call, so the trial label added below is never appended
        /// twice.
        /// </summary>
        private GameBoardSize[] GetAvailableBoardSizes()
        {
            // Position in this array is what the board combo index means, both in the registry and
            // in the fallback index 9.
            GameBoardSize[] boardSizes =
                new GameBoardSize[] {   new GameBoardSize(0, "2 x 6", 2, 6),
                                        new GameBoardSize(1, "3 x 3", 3, 3),
                                        new GameBoardSize(2, "3 x 4", 3, 4),
                                        new GameBoardSize(3, "3 x 6", 3, 6, true),
                                        new GameBoardSize(4, "3 x 8", 3, 8),
                                        new GameBoardSize(5, "4 x 4", 4, 4),
                                        new GameBoardSize(6, "4 x 6", 4, 6, true),
                                        new GameBoardSize(7, "4 x 8", 4, 8),
                                        new GameBoardSize(8, "6 x 5", 6, 5),
                                        new GameBoardSize(9, "6 x 6", 6, 6, true, true),
                                        new GameBoardSize(10, "6 x 8", 6, 8),
                                        new GameBoardSize(11, "8 x 8", 8, 8) };

            if (!Global.AppUnlocked)
            {   // highlight trial board sizes

                for (byte count = 0; count < boardSizes.Length; count++)
                {
                    if (boardSizes[count].InTrial)
                    {   // identify board size as a trial only

                        // Indexing the array changes the stored struct in place; a foreach
                        // variable or a local copy would change only a copy. Example: "3 x 6"
                        // becomes "3 x 6   (" plus the localized trial word plus ")".
                        boardSizes[count].BoardSizeName += "   (" + resources.GetString("TrialLowerCase") + ")";
                    }
                }
            }

            return boardSizes;
        }

        private void SetUpForm()
        {
            // Disables the inherited New Game menu item while the setup screen is open.
            this.mnuNewGame.Enabled = false;

            // Binding happens before LoadPlayerListDefaults, because setting SelectedIndex needs
            // the items in place.
            this.cmdBoardSize.DataSource = this.GetAvailableBoardSizes();
            this.cmdBoardSize.DisplayMember = "BoardSizeName";
            this.cmdBoardSize.ValueMember = "BoardSizeName";

            PlayerTypeStruct[] playerTypes = this.GetPlayerTypes();

            // All four combos share one array; LoadPlayerTypes gives each its own binding context
            // so they don't move together.
            this.LoadPlayerTypes(this.cmbPlayer1, playerTypes);
            this.LoadPlayerTypes(this.cmbPlayer2, playerTypes);
            this.LoadPlayerTypes(this.cmbPlayer3, playerTypes);
            this.LoadPlayerTypes(this.cmbPlayer4, playerTypes);

            this.LoadPlayerListDefaults();

            this.DisplayComboBoxes(this.cmbPlayer1, true);
            this.DisplayComboBoxes(this.cmbPlayer2, true);
            this.DisplayComboBoxes(this.cmbPlayer3, true);
            this.DisplayComboBoxes(this.cmbPlayer4, true);
            this.DisplayComboBoxes(this.cmdBoardSize, true);
        }

        private void DisplayComboBoxes(ComboBox combobox, bool visible)
        {
            combobox.Visible = visible;
        }

        /// <summary>
        /// Gives the first player's name box focus when the form loads.
        /// </summary>
        private void PlayerList_Load(object sender, EventArgs e)
        {
            this.txtPlayerOne.Focus();
        }

        private void LoadPlayerListDefaults()
        {
            if (!this.LoadDefaultsFromRegistry())
            {   // if loading from registry fails, then set default dropdown values

                // The fallback board is one of the three sizes flagged for the trial, so a locked
                // app passes the board check with these defaults.
                this.cmdBoardSize.SelectedIndex = 9; // 6x6 (trial)
                this.cmbPlayer1.SelectedIndex = 1;  // Human
                this.cmbPlayer2.SelectedIndex = 2;  // EasyComputer
                this.cmbPlayer3.SelectedIndex = 0;  // None
                this.cmbPlayer4.SelectedIndex = 0;  // None
            }
        }

        /// <summary>
        /// Returns true only when the board size value exists and every assignment below completes.
        /// </summary>
        private bool LoadDefaultsFromRegistry()
        {
            bool loadResult = false;
            RegistryKey appRegKey = this.GetAppRegistryKey();

            using (appRegKey)
            {
                // If the key is null, GetValue throws inside this try and the method reports
                // false.
                try
                {
                    // Only the board size value is tested. A missing player type value converts
                    // from null to 0 and selects None, and a missing name is cast to null.
                    if (appRegKey.GetValue(boardSizeIndexKeyName) != null)
                    {
                        // A stored index beyond the list, such as 12 for the twelve sizes, makes
                        // SelectedIndex throw. The catch then returns false, the caller resets all
                        // five combos to fixed defaults, and the name boxes are never reached.
                        this.cmdBoardSize.SelectedIndex = Convert.ToInt32(appRegKey.GetValue(boardSizeIndexKeyName));
                        this.cmbPlayer1.SelectedIndex = Convert.ToInt32(appRegKey.GetValue(player1TypeIndexKeyName));
                        this.cmbPlayer2.SelectedIndex = Convert.ToInt32(appRegKey.GetValue(player2TypeIndexKeyName));
                        this.cmbPlayer3.SelectedIndex = Convert.ToInt32(appRegKey.GetValue(player3TypeIndexKeyName));
                        this.cmbPlayer4.SelectedIndex = Convert.ToInt32(appRegKey.GetValue(player4TypeIndexKeyName));

                        this.txtPlayerOne.Text = (string)appRegKey.GetValue(player1NameKeyName);
                        this.txtPlayerTwo.Text = (string)appRegKey.GetValue(player2NameKeyName);
                        this.txtPlayerThree.Text = (string)appRegKey.GetValue(player3NameKeyName);
                        this.txtPlayerFour.Text = (string)appRegKey.GetValue(player4NameKeyName);

                        loadResult = true;
                    }
                }
                catch (Exception)
                {   // loadResult already equals false

                }
            }
            return loadResult;
        }
        /// <summary>
        /// Stores combo indices rather than values, so saved settings depend on the order of the
        /// two source arrays. Any write failure is ignored, and the key is closed in the finally
        /// block either way.
        /// </summary>
        private void SavePlayerListDefaults()
        {
            RegistryKey appRegKey = this.GetAppRegistryKey();
            try
            {
                appRegKey.SetValue(boardSizeIndexKeyName, this.cmdBoardSize.SelectedIndex);

                appRegKey.SetValue(player1NameKeyName, this.txtPlayerOne.Text);
                appRegKey.SetValue(player2NameKeyName, this.txtPlayerTwo.Text);
                appRegKey.SetValue(player3NameKeyName, this.txtPlayerThree.Text);
                appRegKey.SetValue(player4NameKeyName, this.txtPlayerFour.Text);

                appRegKey.SetValue(player1TypeIndexKeyName, this.cmbPlayer1.SelectedIndex);
                appRegKey.SetValue(player2TypeIndexKeyName, this.cmbPlayer2.SelectedIndex);
                appRegKey.SetValue(player3TypeIndexKeyName, this.cmbPlayer3.SelectedIndex);
                appRegKey.SetValue(player4TypeIndexKeyName, this.cmbPlayer4.SelectedIndex);
            }
            catch (Exception)
            {   // do nothing

            }
            finally
            {
                if (appRegKey != null)
                {
                    appRegKey.Close();
                }
            }
        }

        private void LoadPlayerTypes(ComboBox combobox, PlayerTypeStruct[] playerTypes)
        {
            // Without a separate context, the four combos bound to the same array would share one
            // position, and choosing a type in one would change all four.
            combobox.BindingContext = new BindingContext();

            combobox.DataSource = playerTypes;
            combobox.DisplayMember = "PlayerTypeName";
            // Players are read back through SelectedItem casts, not SelectedValue, so the value
            // member affects nothing shown here.
            combobox.ValueMember = "PlayerType";
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            // Must run first: it fills totalActivePlayers and totalComputerPlayers, which the
            // check below, ValidTrialOptions and SetupPlayers all read.
            this.CountActivePlayers();

            // Example: Human, EasyComputer, None, None counts 2 players and passes; a lone Human
            // counts 1 and shows the warning.
            if (this.totalActivePlayers < 2)
            {
                MessageBox.Show(resources.GetString("2PlayerMin"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            else
            {
                if (this.ValidTrialOptions())
                {
                    this._selectedGameOptions = new GameOptions(   ((GameBoardSize)this.cmdBoardSize.SelectedItem).BoardSize,
                                                                    this.SetupPlayers(),
                                                                    this.totalActivePlayers);
                    // Settings are saved only after the choices pass the checks, so rejected
                    // choices are not remembered.
                    SavePlayerListDefaults();

                    // Yes rather than OK lets the Close below reach base.OnClosing instead of
                    // being cancelled and sent back here.
                    this.DialogResult = DialogResult.Yes;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so at most one warning appears: first
        /// a board size outside the trial, then any slot holding a type outside the trial, then
        /// more than two computer players. An unlocked app always passes.
        /// </summary>
        private bool ValidTrialOptions()
        {
            bool validTrialOptionsResult = true;
            if (!Global.AppUnlocked)
            {   // if game hasn't been upgraded, see if player tried to do too much

                if (!((GameBoardSize)this.cmdBoardSize.SelectedItem).InTrial)
                {   // if the board sized chosen is not available, error out

                    MessageBox.Show(resources.GetString("BoardSizeNotAvailable"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    validTrialOptionsResult = false;
                }
                else if (   !((PlayerTypeStruct)this.cmbPlayer1.SelectedItem).InTrial ||
                            !((PlayerTypeStruct)this.cmbPlayer2.SelectedItem).InTrial ||
                            !((PlayerTypeStruct)this.cmbPlayer3.SelectedItem).InTrial ||
                            !((PlayerTypeStruct)this.cmbPlayer4.SelectedItem).InTrial)
                {   // hard computer is player type chosen, error out

                    MessageBox.Show(resources.GetString("HardComputerInTrial"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    validTrialOptionsResult = false;
                }
                else if (this.totalComputerPlayers > 2)
                {   // only two computer players allowed in trial

                    // Example: Human plus three EasyComputer slots gives totalComputerPlayers 3
                    // and fails here.
                    MessageBox.Show(resources.GetString("Only2ComputerAllowed"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    validTrialOptionsResult = false;
                }
            }

            return validTrialOptionsResult;
        }

        private void CountActivePlayers()
        {
            // Both totals persist between presses, so they are zeroed before every recount.
            this.totalActivePlayers = 0;
            this.totalComputerPlayers = 0;

            this.CountActiveComboPlayer(this.cmbPlayer1, ref this.totalActivePlayers, ref this.totalComputerPlayers);
            this.CountActiveComboPlayer(this.cmbPlayer2, ref this.totalActivePlayers, ref this.totalComputerPlayers);
            this.CountActiveComboPlayer(this.cmbPlayer3, ref this.totalActivePlayers, ref this.totalComputerPlayers);
            this.CountActiveComboPlayer(this.cmbPlayer4, ref this.totalActivePlayers, ref this.totalComputerPlayers);
        }

        /// <summary>
        /// Every type other than None and Human counts as a computer, so Easy, Medium and Hard
        /// players add to both totals.
        /// </summary>
        private void CountActiveComboPlayer(ComboBox comboBox, ref int totalActivePlayers, ref int totalComputerPlayers)
        {
            if (((PlayerTypeStruct)comboBox.SelectedItem).PlayerType != PlayerType.None)
            {
                totalActivePlayers++;

                if (((PlayerTypeStruct)comboBox.SelectedItem).PlayerType != PlayerType.Human)
                {
                    totalComputerPlayers++;
                }
            }
        }

        /// <summary>
        /// playerNumber advances only for active slots, packing players without gaps.
        /// comboBoxNumber advances for every slot and is stored as the player's slot number.
        /// Example: Human, None, EasyComputer, None gives players[0] with slot 0 and players[1]
        /// with slot 2.
        /// </summary>
        private void CreatePlayerInfo(PlayerInfo[] players, ref int playerNumber, ref int comboBoxNumber, ComboBox playerComboBox, TextBox playerTextBox)
        {
            PlayerType playerType = ((PlayerTypeStruct)playerComboBox.SelectedItem).PlayerType;

            if (playerType != PlayerType.None)
            {
                players[playerNumber] = new PlayerInfo(playerTextBox.Text, comboBoxNumber, playerType);

                playerNumber++;
            }

            comboBoxNumber++;
        }

        private PlayerInfo[] SetupPlayers()
        {
            // Sized from the last count, so CountActivePlayers must have run on these same
            // selections; then exactly this many slots are active and every element gets filled.
            PlayerInfo[] players = new PlayerInfo[this.totalActivePlayers];

            int playerNumber = 0;
            int comboBoxNumber = 0;

            this.CreatePlayerInfo(players, ref playerNumber, ref comboBoxNumber, this.cmbPlayer1, this.txtPlayerOne);
            this.CreatePlayerInfo(players, ref playerNumber, ref comboBoxNumber, this.cmbPlayer2, this.txtPlayerTwo);
            this.CreatePlayerInfo(players, ref playerNumber, ref comboBoxNumber, this.cmbPlayer3, this.txtPlayerThree);
            this.CreatePlayerInfo(players, ref playerNumber, ref comboBoxNumber, this.cmbPlayer4, this.txtPlayerFour);

            return players;
        }

        /// <summary>Displays list of board sizes and what players are playing.</summary>
        public Board DisplayPlayerListAndStartNewGame()
        {
            // When locked, the splash dialog is shown on every call, reusing one instance across
            // calls.
            if (!Global.AppUnlocked)
            {   // if app not unlocked, show splash screen

                if (this._splashForm == null)
                {
                    this._splashForm = new SplashForm();
                }

                this._splashForm.ShowDialog();
            }

            // Cleared before showing so a previous game's options are not taken as a new Play.
            this._selectedGameOptions = null;
            // A previous game's Play left Yes; back to OK, a close request is again a Play attempt.
            this.DialogResult = DialogResult.OK;
            this.ShowDialog();

            if (this._selectedGameOptions != null)
            {   // player pressed OK on dialog - if _selectedGameOptions == null caller can assume cancel was pressed

                // Uses the width and height of the chosen board size and the packed player array
                // built when Play succeeded.
                return new Board(   this._selectedGameOptions.BoardSize.Width,
                                        this._selectedGameOptions.BoardSize.Height,
                                        this._selectedGameOptions.Players);
            }
            else
            {
                return null;
            }
        }

        #region overrides

        /// <summary>overriding the onClosing event, which is triggered anytime the form gets closed - this one is overridden so that
        /// the player list setup window can't be closed until user either starts a new game (click OK) or exits out of this form
        /// (click the big Red X)</summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {   // prevents user for closing this form until they either click new game or exit game (both cause event to fire twice, but this is too little overhead
                // to improve upon it)
                e.Cancel = true;

                // If the play attempt fails a check, e.Cancel stays true and the form stays open.
                // If it succeeds, btnPlay_Click sets Yes and closes again, and that second request
                // reaches base.OnClosing.
                this.btnPlay_Click(this, e);
            }
            else
            {
                base.OnClosing(e);
            }
        }

        /// <summary>overriding mnuNewGame_Click in BaseForm to do nothing</summary>
        protected override void mnuNewGame_Click(object sender, EventArgs e)
        {
            // do nothing here
        }
        #endregion overrides

        /// <summary>
        /// Value names under the app's registry key; board and type entries hold combo indices, and
        /// name entries hold the raw text.
        /// </summary>
        private const string boardSizeIndexKeyName = "BoardSizeIndex";

        private const string player1NameKeyName = "Player1Name";
        private const string player2NameKeyName = "Player2Name";
        private const string player3NameKeyName = "Player3Name";
        private const string player4NameKeyName = "Player4Name";

        private const string player1TypeIndexKeyName = "Player1TypeIndex";
        private const string player2TypeIndexKeyName = "Player2TypeIndex";
        private const string player3TypeIndexKeyName = "Player3TypeIndex";
        private const string player4TypeIndexKeyName = "Player4TypeIndex";

        private SplashForm _splashForm;
        private TextBox txtPlayerFour;
        private TextBox txtPlayerThree;
        private TextBox txtPlayerTwo;
        private Button btnPlay;
        private Label lblBoardSize;
        private ComboBox cmdBoardSize;
        private ComboBox cmbPlayer1;
        private ComboBox cmbPlayer2;
        private ComboBox cmbPlayer3;
        private ComboBox cmbPlayer4;
        private TextBox txtPlayerOne;
        /// <summary>
        /// Recomputed by CountActivePlayers on every Play press and read by the trial check and
        /// SetupPlayers.
        /// </summary>
        private int totalActivePlayers;
        private int totalComputerPlayers;
        private Label lblGameSetup;
        private Label lblPlayers;
        /// <summary>
        /// Null until a Play passes its checks; DisplayPlayerListAndStartNewGame reads it once
        /// ShowDialog returns.
        /// </summary>
        private GameOptions _selectedGameOptions;
    }
}
