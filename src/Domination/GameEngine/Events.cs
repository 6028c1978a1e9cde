/*
 * Event argument types and delegates: Board raises PlayersTurn with the player whose turn begins,
 * and Player raises AboutToMakeAutomaticMove with the square a computer player is about to take.
 */
using System;

namespace Domination.GameEngine
{
	public class PlayerEventArgs : EventArgs
	{
		public readonly Player Player;

		public PlayerEventArgs(Player player)
		{
			Player = player;
		}
	}

	public class AboutToMakeAutomaticMoveEventArgs : PlayerEventArgs
	{
		public readonly BoardSquare BoardSquare;

		public AboutToMakeAutomaticMoveEventArgs(BoardSquare boardSquare, Player player) : base(player)
		{
			BoardSquare = boardSquare;
		}
	}

	public delegate void PlayerEventHandler(object sender, PlayerEventArgs args);
	public delegate void AboutToMakeAutomaticMoveEventHandler(object sender, AboutToMakeAutomaticMoveEventArgs args);
}
