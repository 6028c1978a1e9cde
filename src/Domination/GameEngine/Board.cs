/*
 * Holds the grid of squares and the ordered player array, and drives whose turn it is. The
 * constructor builds the grid through BoardSquareGridBuilder, numbers each player by array
 * position and counts live players by listening for their deaths. MoveToNextPlayer then cycles
 * through live players, letting automatic players move until a human must act or at most one
 * player is left alive. Clone copies players and squares into a separate board that
 * MaxnEvaluator's search changes freely.
 */
using System;
using System.Text;
using System.Globalization;

namespace Domination.GameEngine
{
	public class Board
	{
		/// <summary>
		/// Subscribing adds the handler to each square's own event, so the sender is the square
		/// itself; handlers on this board are not carried over to the squares of a Clone.
		/// </summary>
		public event EventHandler Changed 
		{
			add 
			{
				for (int i = 0 ; i < Width ; ++i)
				{
					for (int j = 0 ; j < Height ; ++j)
					{
						GetBoardSquare(i, j).Changed += value;
					}
				}
			}
			remove
			{
				for (int i = 0 ; i < Width ; ++i)
				{
					for (int j = 0 ; j < Height ; ++j)
					{
						GetBoardSquare(i, j).Changed -= value;
					}
				}
			}
		}
		
		public event EventHandler Explosion 
		{
			add 
			{
				for (int i = 0 ; i < Width ; ++i)
				{
					for (int j = 0 ; j < Height ; ++j)
					{
						GetBoardSquare(i, j).Explosion += value;
					}
				}
			}
			remove
			{
				for (int i = 0 ; i < Width ; ++i)
				{
					for (int j = 0 ; j < Height ; ++j)
					{
						GetBoardSquare(i, j).Explosion -= value;
					}
				}
			}
		}

		private BoardSquare[,] _boardSquares;
		private int _width;
		private int _height;
		private Player[] _players;
		private int _numLivePlayers = 0;
		private int _currentPlayerIdx;

		public Board(int width, int height, Player[] players)
		{
			if (players == null)
			{
				throw new ArgumentNullException("players");
			}

			_width = width;
			_height = height;
			_boardSquares = new BoardSquareGridBuilder().NewGrid(this, width, height);
			_players = players;

			// Indexes must be set before any clone is made, because cloned squares find their
			// owner in the new board by this index and ScoreTuple entries are addressed by it.
			AssignCorrectIndexesToPlayers(_players);
			WatchForPlayerDeath();

			// -1 means no turn has started: CurrentPlayer returns null until the first advance
			// moves to index 0.
			_currentPlayerIdx = -1;
		}

		private void AssignCorrectIndexesToPlayers(Player[] players)
		{
			for (int i = 0 ; i < players.Length ; ++i)
			{
				players[i].IndexInPlayerListArray = i;
			}
		}
		
		private void WatchForPlayerDeath()
		{
			foreach (Player player in _players)
			{
				player.PlayerDeath += new System.EventHandler(Players_PlayerDeath);
				if (!player.IsDead)
				{
					_numLivePlayers++;
				}
			}
		}
		
		private Board(Board other)
		{
			_width = other._width;
			_height = other._height;
			// Reset to zero so WatchForPlayerDeath recounts from the cloned players and hooks
			// their deaths to this board, not the original.
			_numLivePlayers = 0;
			_players = new Player[other._players.Length];
			_currentPlayerIdx = other._currentPlayerIdx;
			for (int i = 0 ; i < _players.Length ; ++i)
			{
				_players[i] = other._players[i].Clone();
			}
			
			// Players must be cloned first, since each cloned square looks up its owner in this
			// board's new player array.
			_boardSquares = new BoardSquareGridBuilder().CloneGrid(this, other._boardSquares);
			WatchForPlayerDeath();
		}
		
		protected Board()
		{
			// Over 1000 to ensure that the game doesn't register it as finished in the first cycle of move,
			// after which a valid value is provided.
			_numLivePlayers = 1000;
		}

		public bool IsGameOver 
		{
			get { return _numLivePlayers <= 1; }
		}

		public Player[] Players
		{
			get { return _players; }
		}

		public int Width
		{
			get { return _width; }
		}

		public int Height
		{
			get { return _height; }
		}

		public Player CurrentPlayer
		{
			get
			{
				if (_currentPlayerIdx != -1)
				{
					return _players[_currentPlayerIdx];
				}
				return null;
			}
		}

		/// <summary>
		/// Advances at least once, wraps past the end and skips dead players, so it needs a live
		/// player to stop; e.g. with three players at index 2, the next index tried is 0.
		/// </summary>
		private void MoveToNextNonDeadPlayer()
		{
			do
			{
				if (++_currentPlayerIdx >= _players.Length)
				{
					_currentPlayerIdx = 0;
				}
			}
			while (CurrentPlayer.IsDead);
		}

		public void MoveToNextPlayerWithoutTellingThem()
		{
			MoveToNextNonDeadPlayer();
			OnPlayersTurn(new PlayerEventArgs(CurrentPlayer));
		}

		/// <summary>
		/// Each pass checks for game over before advancing; a computer player's ItsYourGo moves and
		/// returns true so the loop goes on, while a human's returns false and control returns to
		/// wait for their input.
		/// </summary>
		public void MoveToNextPlayer()
		{
			do
			{
				if (IsGameOver)
				{
					OnGameOver(EventArgs.Empty);
					return;
				}

				MoveToNextPlayerWithoutTellingThem();
			}
			while (CurrentPlayer.ItsYourGo(this));
		}

		public BoardSquare GetBoardSquare(int x, int y)
		{
			return _boardSquares[x, y];
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int x = 0 ; x < Width ; ++x)
			{
				for (int y = 0 ; y < Height ; ++y)
				{
					stringBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0} ", GetBoardSquare(x, y));
				}
				stringBuilder.Append("\n");
			}

			return stringBuilder.ToString();
		}

		private void Players_PlayerDeath(object sender, EventArgs e)
		{
			_numLivePlayers--;
		}

		public event EventHandler GameOver;

		protected virtual void OnGameOver(System.EventArgs args)
		{
			if (GameOver != null) 
			{
				GameOver(this, args);
			}
		}

		public event PlayerEventHandler PlayersTurn;

		protected virtual void OnPlayersTurn(PlayerEventArgs args)
		{
			if (PlayersTurn != null) 
			{
				PlayersTurn(this, args);
			}
		}

		public Board Clone()
		{
			return new Board(this);
		}

		public Player FindPlayer(int index)
		{
			return Players[index];
		}

		public BoardSquare this[int x, int y]
		{
			get { return GetBoardSquare(x, y); }
		}

		/// <summary>
		/// Zero live players makes IsGameOver true, which also stops explosions from spreading in
		/// BoardSquare.
		/// </summary>
		public void FinishGame()
		{
			_numLivePlayers = 0;
		}
	}
}
