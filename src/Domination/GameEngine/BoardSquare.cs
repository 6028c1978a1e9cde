/*
 * Models one grid cell: its piece stack, owner and links to up to four neighbours. Placing a piece
 * hands the whole stack to the placer and takes it from the former owner's total. Once the stack
 * exceeds Capacity the square empties and places one piece for its owner on each neighbour, which
 * can cascade. Changed and Explosion report each update to subscribers.
 */
using System;

namespace Domination.GameEngine
{
	public class BoardSquare : IFormattable
	{
		private BoardSquare _left;
		private BoardSquare _right;
		private BoardSquare _above;
		private BoardSquare _below;

		public event EventHandler Changed;

		protected void OnChanged(EventArgs args)
		{
			if (Changed != null) 
			{
				Changed(this, args);
			}
		}

		public event EventHandler Explosion;

		protected void OnExplosion(EventArgs args)
		{
			if (Explosion != null) 
			{
				Explosion(this, args);
			}
		}

		private int _numPieces = 0;
		private int _x;
		private int _y;
		private Player _owningPlayer = null;
		private Board _owningBoard;

		public BoardSquare(Board owningBoard, int x, int y)
		{
			if (owningBoard == null) 
			{
				throw new System.ArgumentNullException("owningBoard");
			}
			_owningBoard = owningBoard;
			_x = x;
			_y = y;
		}

		/// <summary>
		/// Copies coordinates, stack and owner only; neighbours are wired afterwards by CloneGrid,
		/// and no event handlers are copied, so a clone notifies nobody.
		/// </summary>
		private BoardSquare(Board newOwningBoard, BoardSquare other)
		{
			_owningBoard = newOwningBoard;
			_x = other._x;
			_y = other._y;
			if (other._owningPlayer != null) 
			{
				_owningPlayer = newOwningBoard.FindPlayer(other._owningPlayer.IndexInPlayerListArray);
			}
			_numPieces = other._numPieces;
		}

		internal void InformOfNeighbours(
			BoardSquare left, 
			BoardSquare right, 
			BoardSquare above, 
			BoardSquare below)
		{
			_left = left;
			_right = right;
			_above = above;
			_below = below;
		}

		public bool CanPlacePiece(Player p) 
		{
			return (OwningPlayer == null) || OwningPlayer == p;
		}

		/// <summary>
		/// Worked count: a square holding 2 of B's pieces gets one from A, so the stack is 3, A
		/// gains 3 and B loses 2; if A already owned it, A gains 3 then loses 2, net 1. Crediting
		/// before debiting keeps a player whose only pieces are here from hitting zero and being
		/// marked dead.
		/// </summary>
		public void PlacePiece(Player p) 
		{
			Player oldPlayer = _owningPlayer;
			_owningPlayer = p;
			_numPieces++;
			_owningPlayer.ModifyPieceCount(_numPieces);

			if (oldPlayer != null)
			{
				oldPlayer.ModifyPieceCount(-(_numPieces-1));
			}

			// The square explodes when its stack reaches its neighbour count, e.g. a corner at 2
			// pieces, an interior square at 4.
			if (_numPieces > Capacity) 
			{
				Explode();
				// Now this square has been affected and needs notifying.
			}

			OnChanged(EventArgs.Empty);
		}

		private void Explode() 
		{
			if (_owningBoard.IsGameOver)
			{
				// Once the game is over there is no point spreading it out.
				// This is to ensure that the UI thread isn't left waiting forever
				// for an animation that will never end.
				_numPieces = Capacity;
				return;
			}
			
			OnExplosion(EventArgs.Empty);

			Player owningPlayer = OwningPlayer;

			// Clearing the owner before spreading means a chain explosion that sends a piece back
			// here finds an empty square.
			int oldNumPieces = _numPieces;
			_owningPlayer = null;
			_numPieces = 0;
			
			if (Left != null)
			{
				Left.PlacePiece(owningPlayer);
			}
			
			if (Right != null)
			{
				Right.PlacePiece(owningPlayer);
			}
			
			if (Above != null)
			{
				Above.PlacePiece(owningPlayer);
			}
			
			if (Below != null)
			{
				Below.PlacePiece(owningPlayer);
			}
			// Debited only after the pieces have landed, so the owner's total doesn't touch zero
			// and mark them dead mid-spread.
			owningPlayer.ModifyPieceCount(-oldNumPieces);
		}

		/// <summary>
		/// One less than the number of neighbours: 1 in a corner, 2 on an edge, 3 inside.
		/// </summary>
		public int Capacity 
		{
			get 
			{
				return (Left == null ? 0 : 1) +
					(Right == null ? 0 : 1) +
					(Above == null ? 0 : 1) +
					(Below == null ? 0 : 1) -
					1;
			}
		}

		public int NumPieces 
		{
			get { return _numPieces; }
		}

		public Player OwningPlayer 
		{
			get { return _owningPlayer; }
		}
		
		public int X 
		{
			get { return _x; }
		}

		public int Y 
		{
			get { return _y; }
		}

		public BoardSquare Left
		{
			get { return _left; }
		}

		public BoardSquare Right
		{
			get { return _right; }
		}
		
		public BoardSquare Above
		{
			get { return _above; }
		}
		
		public BoardSquare Below
		{
			get { return _below; }
		}

		public override string ToString() 
		{
			return string.Format("{0}{1}", (_owningPlayer == null ? " " : _owningPlayer.ToString()), _numPieces);
		}

		public BoardSquare Clone(Board newOwningBoard)
		{
			return new BoardSquare(newOwningBoard, this);
		}

		/// <summary>
		/// Format "p" gives the coordinates, e.g. (2,3); any other format, including the null one
		/// used by a plain {0}, gives the owner letter and piece count.
		/// </summary>
		string IFormattable.ToString(string format, IFormatProvider formatProvider)
		{
			if ("p" == format) 
			{
				return string.Format("({0},{1})", this.X, this.Y);
			}
			else 
			{
				return ToString();
			}
		}
	}
}
