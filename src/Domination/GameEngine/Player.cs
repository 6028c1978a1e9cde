/*
 * Holds a player's identity, piece total and dead flag. Squares call ModifyPieceCount as pieces
 * move; when the total reaches zero the player is marked dead for good and PlayerDeath lets Board
 * lower its live count. ItsYourGo returns false here, meaning the board must wait for input, and
 * ComputerPlayer overrides it to move.
 */
using System;

namespace Domination.GameEngine
{
	public class Player : IFormattable
	{
		/// <summary>
		/// Only the parameterless constructor draws ids from this counter; ids passed in do not
		/// advance it.
		/// </summary>
		private static int m_nextId = 1;
		private bool _dead = false;
		private string _name;
		private int _id;
		private int _numPieces = 0;
		private int _indexInPlayerListArray;

		public event EventHandler PlayerDeath;

		public Player(string name, int id)
		{
			_name = name;
			_id = id;
			_indexInPlayerListArray = -1;
		}

		/// <summary>
		/// Copies state but not event handlers, and Clone always yields a base Player, so a clone
		/// of a computer player carries no move logic.
		/// </summary>
		private Player(Player other) 
		{
			_name = other._name;
			_id = other._id;
			_dead = other._dead;
			_numPieces = other._numPieces;
			_indexInPlayerListArray = other._indexInPlayerListArray;
		}

		public Player() 
		{
			_id = m_nextId++;
			_name = "Player " + _id;
		}

		public string Name 
		{
			get { return _name; }
		}

		public int IndexInPlayerListArray
		{
			get { return _indexInPlayerListArray; }
			set { _indexInPlayerListArray = value; }
		}

		public int Id
		{
			get { return _id; }
		}

		public bool IsDead 
		{
			get { return _dead; }
		}

		public virtual bool IsHumanPlayer
		{
			get { return true; }
		}

		public int NumPieces
		{
			get { return _numPieces; }
		}

		public virtual bool ItsYourGo(Board board)
		{
			return false;
		}

		public void ModifyPieceCount(int delta) 
		{
			if (IsDead)
			{
				throw new InvalidOperationException("Cannot change piece count for dead player: " + Name);
			}

			// Both checks run before any change, so a rejected call leaves the total as it was.
			if (NumPieces + delta < 0) 
			{
				throw new ArgumentException("Total piece count will drop below zero for player: " + Name);
			}
			
			_numPieces += delta;
			
			// Only a call landing on exactly zero marks death, so a new player who holds no pieces
			// yet stays alive.
			if (_numPieces == 0) 
			{
				_dead = true;
				OnPlayerDeath(EventArgs.Empty);
			}
		}

		protected void OnPlayerDeath(EventArgs args)
		{
			if (PlayerDeath != null) 
			{
				PlayerDeath(this, args);
			}
		}

		public event AboutToMakeAutomaticMoveEventHandler AboutToMakeAutomaticMove;

		protected void OnAboutToMakeAutomaticMove(AboutToMakeAutomaticMoveEventArgs args)
		{
			if (AboutToMakeAutomaticMove != null)
			{
				AboutToMakeAutomaticMove(this, args);
			}
		}

		public override string ToString() 
		{
			// A letter offset from 'A' by Id: Id 1 gives "B".
			return Convert.ToChar(Convert.ToInt32('A') + Id).ToString();
		}

		string IFormattable.ToString(string format, IFormatProvider formatProvider)
		{
			// Format "l" gives a list line such as "3 Name (dead)".
			if ("l" == format) 
			{
				return string.Format("{0} {1}{2}", NumPieces, Name, 
					(IsDead ? " (dead)" : ""));
			}
			else  
			{
				return ToString();
			}
		}

		public Player Clone()
		{
			return new Player(this);
		}
	}
}
