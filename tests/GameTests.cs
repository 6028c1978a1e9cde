/*
 * Drives the program's real forms through a DialogDriver, which answers message boxes and hands
 * each open form to a handler. Controls are read and pressed by their field names through
 * reflection. Each test starts from empty saved settings and opens the player setup, either
 * directly or through the start screen. It then checks the board built from the choices, what was
 * saved, the messages shown, and taps and menu commands on the main window. Strings and the setup
 * helpers are internal, so the menu tests can use them too.
 */
using System;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Domination.Controls;
using Domination.GameEngine;
using DominationPPC;
using Xunit;
using static DominationTests.DialogDriver;

namespace DominationTests
{
	public class GameTests
	{
		/// <summary>
		/// Reads the program's own localized message texts, so the asserted messages match whatever
		/// culture is in use.
		/// </summary>
		internal static readonly ResourceManager Strings = new ResourceManager("DominationPPC.LanguageStrings", typeof(MainForm).Assembly);

		/// <summary>A new user's settings: no saved setup, no games played.</summary>
		internal static void ResetSettings()
		{
			// Creating the parent first and deleting with throwOnMissingSubKey false lets this run
			// when nothing has been saved yet.
			Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\TorvoRia").DeleteSubKeyTree("Domination", false);
		}

		/// <summary>Picks the board size and the four player types by their list positions.</summary>
		private static void Choose(Form setup, int boardSize, params int[] playerTypes)
		{
			// Indices are list positions, not sizes: in the tests below, board position 6 gives a
			// 4-wide board and player position 0 leaves that seat empty.
			Field<ComboBox>(setup, "cmdBoardSize").SelectedIndex = boardSize;
			for (int i = 0; i < 4; i++)
			{
				Field<ComboBox>(setup, "cmbPlayer" + (i + 1)).SelectedIndex = playerTypes[i];
			}
		}

		/// <summary>Answers the splash and presses Play on the setup dialog, after an optional change.</summary>
		internal static Action<Form> PlayWith(Action<Form> change = null)
		{
			return form =>
			{
				// The splash may be open before the setup. CloseSplash presses Close only once it
				// is shown, so later ticks retry it.
				CloseSplash(form);
				if (form is PlayerList)
				{
					change?.Invoke(form);
					// Play is pressed after the change, so the changed choices are the ones
					// checked and saved.
					Field<Button>(form, "btnPlay").PerformClick();
				}
			};
		}

		/// <summary>The main window as a new user first sees it.</summary>
		private static MainForm ShownMainForm()
		{
			ResetSettings();
			MainForm main = new MainForm();
			main.Show();
			return main;
		}

		/// <summary>Presses the start screen's START button, as a user does.</summary>
		internal static void PressStart(MainForm main)
		{
			// The protected OnClick is invoked through reflection on the button, which is a
			// private field of the start screen control.
			Invoke(Field<Control>(Field<StartScreenControl>(main, "_startScreenControl"), "btnStartGame"), "OnClick", EventArgs.Empty);
		}

		private static void Tap(DominationControl control, BoardSquare square)
		{
			// Taps at X*24+12, Y*24+12, the middle of the square if squares are 24 pixels wide;
			// square (2,1) is tapped at (60,36).
			Invoke(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, square.X * 24 + 12, square.Y * 24 + 12, 0));
		}

		[Fact]
		public void PlayWithDefaultsBuildsTheBoardAndSavesTheChoices()
		{
			ResetSettings();
			Board board;
			bool firstNameFocused = false;
			// The handler runs while the setup is modal. It records whether the first name box had
			// focus before typing into it.
			using (new DialogDriver(PlayWith(form =>
			{
				firstNameFocused = form.ActiveControl == Field<TextBox>(form, "txtPlayerOne");
				Field<TextBox>(form, "txtPlayerOne").Text = "Ann";
			})))
			{
				// This returns only after the setup dialog closes, with the board built from the
				// choices.
				board = new PlayerList().DisplayPlayerListAndStartNewGame();
			}

			Assert.True(firstNameFocused);
			Assert.Equal(6, board.Width);
			Assert.Equal(6, board.Height);
			Assert.Equal(2, board.Players.Length);
			Assert.True(board.Players[0].IsHumanPlayer);
			Assert.Equal("Ann", board.Players[0].Name);
			Assert.IsType<ComputerPlayer>(board.Players[1]);
			Assert.Equal(1, board.Players[1].Id);

			// A new dialog loads the choices saved when the game started: the typed name, board
			// position 9 for the default 6x6, and position 2 for the second seat, which produced a
			// computer.
			PlayerList next = new PlayerList();
			Assert.Equal("Ann", Field<TextBox>(next, "txtPlayerOne").Text);
			Assert.Equal(9, Field<ComboBox>(next, "cmdBoardSize").SelectedIndex);
			Assert.Equal(2, Field<ComboBox>(next, "cmbPlayer2").SelectedIndex);
		}

		[Fact]
		public void TrialRefusalsKeepTheSetupOpenAndClosingItIsAPlayAttempt()
		{
			ResetSettings();
			// Each row is a board position followed by four player positions. The rows are refused
			// in order, with the messages asserted below: one player only, a board not offered in
			// the trial, a hard computer, and three computers.
			int[][] refused = { new[] { 9, 1, 0, 0, 0 }, new[] { 0, 1, 2, 0, 0 }, new[] { 9, 1, 4, 0, 0 }, new[] { 9, 1, 2, 2, 2 } };
			int step = 0;
			bool keptOpen = true;
			Board board;
			PlayerList setup = new PlayerList();
			DialogDriver driver;
			using (driver = new DialogDriver(form =>
			{
				CloseSplash(form);
				// The step guard stops the handler once it has closed the dialog, in case a later
				// tick still finds it open.
				if (form is PlayerList && step < refused.Length)
				{
					Choose(form, refused[step][0], refused[step].Skip(1).ToArray());
					Field<Button>(form, "btnPlay").PerformClick();
					// A refusal must leave the dialog shown, with no game options chosen.
					keptOpen &= form.Visible && Field<GameOptions>(form, "_selectedGameOptions") == null;
					if (++step == refused.Length)
					{
						// Board position 6 with seats 1 and 3 filled gives a 4-wide board for
						// players 0 and 2. Closing the window instead of pressing Play still
						// starts that game.
						Choose(form, 6, 2, 0, 1, 0);
						form.Close();
					}
				}
			}))
			{
				board = setup.DisplayPlayerListAndStartNewGame();
			}

			Assert.Equal(new[] { "2PlayerMin", "BoardSizeNotAvailable", "HardComputerInTrial", "Only2ComputerAllowed" }.Select(Strings.GetString), driver.Messages);
			Assert.True(keptOpen);
			Assert.Equal(4, board.Width);
			Assert.Equal(new[] { 0, 2 }, board.Players.Select(p => p.Id));

			// The next game's setup, on the same dialog: closing it is again a Play attempt.
			using (new DialogDriver(form =>
			{
				CloseSplash(form);
				if (form is PlayerList)
				{
					form.Close();
				}
			}))
			{
				// Reusing the same dialog, a plain close again returns a board.
				Assert.NotNull(setup.DisplayPlayerListAndStartNewGame());
			}
		}

		[Fact]
		public void TapPlacesAPieceAndTheComputerAnswers()
		{
			MainForm main = ShownMainForm();
			using (new DialogDriver(PlayWith()))
			{
				PressStart(main);
			}
			Board board = Field<Board>(main, "_currentGame");
			DominationControl control = Field<DominationControl>(main, "_dominationControl");
			Player human = board.Players[0], computer = board.Players[1];

			// Tapping (0,0) places the human's piece. The computer answers at once with one piece,
			// and the turn is back with the human.
			Tap(control, board[0, 0]);
			Assert.Same(human, board[0, 0].OwningPlayer);
			Assert.Equal(1, computer.NumPieces);
			Assert.Same(human, board.CurrentPlayer);

			// Scans all 36 squares of the 6x6 board, with x = i % 6 and y = i / 6, for the single
			// square the computer owns.
			BoardSquare theirs = Enumerable.Range(0, 36).Select(i => board[i % 6, i / 6]).Single(s => s.OwningPlayer == computer);
			// Tapping an opponent's square is refused: nothing changes and the human keeps the
			// turn with one piece.
			Tap(control, theirs);
			Assert.Same(computer, theirs.OwningPlayer);
			Assert.Equal(1, human.NumPieces);
			Assert.Same(human, board.CurrentPlayer);
			main.Close();
		}

		[Fact]
		public void GamePlayedToTheEndNamesTheWinner()
		{
			MainForm main = ShownMainForm();
			DialogDriver driver;
			// Position 2 in the first two seats and none in the rest makes two computer players,
			// so the whole game plays out inside PressStart with no tap.
			using (driver = new DialogDriver(PlayWith(form => Choose(form, 3, 2, 2, 0, 0))))
			{
				// Every message box, the game-over one included, is answered No.
				driver.Answer = DialogResult.No;
				PressStart(main);
			}
			Board board = Field<Board>(main, "_currentGame");

			Assert.True(board.IsGameOver);
			Player winner = board.Players.Single(p => !p.IsDead);
			// The only message is GameOver, formatted with the sole surviving player's name.
			Assert.Equal(new[] { string.Format(Strings.GetString("GameOver"), winner.Name) }, driver.Messages);
			main.Close();
		}

		[Fact]
		public void NewGameFinishesTheRunningGame()
		{
			MainForm main = ShownMainForm();
			using (new DialogDriver(PlayWith()))
			{
				PressStart(main);
				Board first = Field<Board>(main, "_currentGame");
				Assert.False(first.IsGameOver);

				// Starting a new game while one is running marks the old board as over and
				// replaces it.
				Field<MenuItem>(main, "mnuNewGame").PerformClick();

				Assert.True(first.IsGameOver);
				Assert.NotSame(first, Field<Board>(main, "_currentGame"));
			}
			main.Close();
		}

		[Fact]
		public void ExitAsksAndEndsOnYes()
		{
			MainForm main = new MainForm();
			bool asked = false, inFileMenu = false, keptOpen = false;
			DialogDriver driver = null;
			using (driver = new DialogDriver(form =>
			{
				// The handler runs once the main window is visible inside Application.Run. The
				// asked flag keeps later ticks from repeating it.
				if (form == main && !asked)
				{
					asked = true;
					inFileMenu = Field<MenuItem>(main, "mnuFile").MenuItems.Contains(Field<MenuItem>(main, "mnuExitApp"));
					// Answering No keeps the window open. Yes then closes and disposes it, which
					// ends Application.Run. Both presses show the same question.
					driver.Answer = DialogResult.No;
					Field<MenuItem>(main, "mnuExitApp").PerformClick();
					keptOpen = main.Visible;
					driver.Answer = DialogResult.Yes;
					Field<MenuItem>(main, "mnuExitApp").PerformClick();
				}
			}))
			{
				Application.Run(main);
			}

			Assert.True(inFileMenu);
			Assert.True(keptOpen);
			Assert.True(main.IsDisposed);
			Assert.Equal(new[] { Strings.GetString("ExitQuestion"), Strings.GetString("ExitQuestion") }, driver.Messages);
		}
	}
}
