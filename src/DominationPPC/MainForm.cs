/*
 * Hosts the game screens: a start screen that covers the client area, a board control in the upper
 * area and a score panel below it. Every start, whether from the start screen, the New Game menu
 * or the game-over prompt, goes through StartNewGame. It gets a Board from the player list, hooks
 * its GameOver event, and sizes and centres the board control. It then switches which controls are
 * visible and starts play.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Domination.Controls;
using Domination.GameEngine;
using System.Resources;
using System.Threading;
using DominationPPC;

namespace DominationPPC
{
	public class MainForm : BaseFormWithMenu
	{
		#region Private Fields

		private DominationControl _dominationControl;
		private ScoreControl _scoreControl;
		private StartScreenControl _startScreenControl;
		private PictureBox gameBackground;
		private Board _currentGame = null;

		private PlayerList _playerList = new PlayerList();

		#endregion

		#region Public Methods and Constructors

		public MainForm()
		{
			_dominationControl = new DominationControl();
			_dominationControl.Location = new Point(0, 0);
			// The board control starts at the maximum size and is shrunk to the drawn board size
			// in StartNewGame.
			_dominationControl.Size = _maximumDominationControlSize;
			_dominationControl.Visible = false;
			Controls.Add(_dominationControl);

			_scoreControl = new ScoreControl();
			_scoreControl.Location = new Point(0, _maximumDominationControlSize.Height);
			// This uses the form's size as it is before InitializeComponent, called last, sets
			// ClientSize.
			_scoreControl.Size = new Size(Width, Height - _maximumDominationControlSize.Height);
			_scoreControl.BackColor = Color.WhiteSmoke;
			_scoreControl.Visible = false;
			Controls.Add(_scoreControl);

			_startScreenControl = new StartScreenControl();
			_startScreenControl.Bounds = ClientRectangle;
			_startScreenControl.StartGame += new EventHandler(this.startScreenControl_StartGame);
			Controls.Add(_startScreenControl);

			InitializeComponent();
		}

		private void StartNewGame()
		{
			_currentGame = _playerList.DisplayPlayerListAndStartNewGame();

			// With no board returned, visibility is left unchanged, but _currentGame is now null.
			if (null == _currentGame)
				 return;

			// Each new Board gets its own handler, so the game-over prompt follows whichever game
			// is current.
			_currentGame.GameOver += new EventHandler(currentGame_GameOver);

			_dominationControl.InitializeGame(_currentGame);

			Size drawnBoardSize = _dominationControl.GetDrawnBoardSize();

			_dominationControl.Size = drawnBoardSize;

			// The board is centred in the maximum area with integer division: with a 225x285 area
			// and a 200x250 board, the location is (12, 17).
			_dominationControl.Location = new Point(
				(_maximumDominationControlSize.Width - drawnBoardSize.Width) / 2,
				(_maximumDominationControlSize.Height - drawnBoardSize.Height) / 2);

			_scoreControl.Board = _currentGame;

			_dominationControl.Visible = true;
			_scoreControl.Visible = true;
			_startScreenControl.Visible = false;

			// The form repaints with the new layout before StartGame begins play.
			Refresh();

			_dominationControl.StartGame();
		}

		#endregion

		#region Maximum Size Checking

		/// <summary>
		/// The width is 225 in both cases; the height is 210 or 285, whichever
		/// Platform.GetPlatformValue selects.
		/// </summary>
		private static readonly Size _maximumDominationControlSize = new Size(Platform.GetPlatformValue(225, 225), Platform.GetPlatformValue(210, 285));

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(MainForm));
			this.gameBackground = new System.Windows.Forms.PictureBox();
			// 
			// gameBackground
			// 
			this.gameBackground.Image = ((System.Drawing.Image)(resourceManager.GetObject("gameBackground.Image")));
			this.gameBackground.Size = new System.Drawing.Size(240, 320);
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(234, 288);
			this.Controls.Add(this.gameBackground);
			this.Icon = ((System.Drawing.Icon)(resourceManager.GetObject("$this.Icon")));
			this.Text = "Domination";
		}

		#endregion

		#region Game Completion

		private void currentGame_GameOver(object sender, EventArgs e)
		{
			Refresh();

			_scoreControl.Refresh();

			SoundUtilities soundUtilities = new SoundUtilities();

			// The sound depends on the player who is current when the game ends: a computer player
			// gets the game-over sound and a human gets applause.
			if (_currentGame.CurrentPlayer is ComputerPlayer)
			{
				soundUtilities.PlaySound(SoundEffect.GameOver);
			}
			else
			{
				soundUtilities.PlaySound(SoundEffect.Applause);
			}
			// This blocks the UI thread for one second before the prompt appears.
			System.Threading.Thread.Sleep(1000);

			// The prompt names the current player, and Yes starts a new game straight away through
			// StartNewGame.
			if (MessageBox.Show(
				String.Format(resources.GetString("GameOver"), _currentGame.CurrentPlayer.Name),
				Text,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				StartNewGame();
			}
		}

		#endregion

		#region StartScreenControl

		private void startScreenControl_StartGame(object sender, EventArgs e)
		{
			StartNewGame();
		}

		#endregion

		protected override void mnuNewGame_Click(object sender, EventArgs e)
		{
			// Any running game is finished before StartNewGame replaces _currentGame.
			if (_currentGame != null)
				_currentGame.FinishGame();

			StartNewGame();
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main()
		{
            // The static unlock flag is read from the registry before the form is created.
            Global.CheckAppUnlocked();

			Application.Run(new MainForm());
		}
	}
}
