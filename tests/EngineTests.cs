/*
 * Exercises the game engine without any forms. Boards are built from plain players, pieces are
 * placed through squares, and turns advance with MoveToNextPlayer, which also lets computer
 * players move. MoveToNextPlayerWithoutTellingThem sets up positions without any automatic reply.
 * The checks cover bursting and capture, turn order around dead players, computer move choice,
 * cloning and the weighted score.
 */
using System;
using Domination.GameEngine;
using Xunit;

namespace DominationTests
{
	public class EngineTests
	{
		/// <summary>
		/// Builds count plain players named P0, P1 and so on, with ids equal to their positions.
		/// </summary>
		private static Player[] Humans(int count)
		{
			Player[] players = new Player[count];
			for (int i = 0; i < count; i++)
			{
				players[i] = new Player("P" + i, i);
			}
			return players;
		}

		/// <summary>Places a piece for the current player and passes the turn, as a tap does.</summary>
		private static void Play(Board board, int x, int y)
		{
			// Each call places for whoever holds the turn, so successive calls alternate between
			// the players.
			board[x, y].PlacePiece(board.CurrentPlayer);
			board.MoveToNextPlayer();
		}

		[Fact]
		public void CornerBurstCapturesNeighbourAndKillsItsOwner()
		{
			Board board = new Board(3, 3, Humans(2));
			Player a = board.Players[0], b = board.Players[1];
			bool gameOver = false;
			board.GameOver += (s, e) => gameOver = true;
			// On a 3x3 board a corner holds 1, an edge 2 and the centre 3; the third move below
			// shows a square bursting once its count goes past this.
			Assert.Equal(new[] { 1, 2, 3 }, new[] { board[0, 0].Capacity, board[1, 0].Capacity, board[1, 1].Capacity });

			// The first move hands the turn to Players[0], so the plays below go a, b, a.
			board.MoveToNextPlayer();
			Play(board, 0, 0);
			Play(board, 1, 0);
			// An occupied square accepts only its owner's pieces.
			Assert.True(board[1, 0].CanPlacePiece(b));
			Assert.False(board[1, 0].CanPlacePiece(a));
			// The corner now holds 2, above its capacity of 1, so it empties one piece into each
			// neighbour. (1,0) goes from b's 1 to a's 2 and (0,1) gets 1, which gives a 3 pieces
			// and b none.
			Play(board, 0, 0);

			Assert.Null(board[0, 0].OwningPlayer);
			Assert.Equal(0, board[0, 0].NumPieces);
			Assert.Same(a, board[1, 0].OwningPlayer);
			Assert.Equal(2, board[1, 0].NumPieces);
			Assert.Same(a, board[0, 1].OwningPlayer);
			Assert.Equal(3, a.NumPieces);
			// Losing its only square kills b; with a single player left, the board is over and
			// GameOver has fired.
			Assert.True(b.IsDead);
			Assert.True(board.IsGameOver);
			Assert.True(gameOver);
			// A dead player's piece count can no longer change.
			Assert.Throws<InvalidOperationException>(() => b.ModifyPieceCount(1));
		}

		[Fact]
		public void TurnSkipsDeadPlayerWhileOthersLive()
		{
			// P0 takes (0,0), P1 takes (1,0) and P2 takes (2,2). P0's second corner piece then
			// bursts onto P1's only square, so the turn that would go to P1 goes to P2.
			Board board = new Board(3, 3, Humans(3));
			board.MoveToNextPlayer();
			Play(board, 0, 0);
			Play(board, 1, 0);
			Play(board, 2, 2);
			Play(board, 0, 0);

			Assert.True(board.Players[1].IsDead);
			Assert.False(board.IsGameOver);
			Assert.Same(board.Players[2], board.CurrentPlayer);
		}

		[Fact]
		public void ComputersMoveByThemselvesUntilAHumanMustAct()
		{
			PlayerFactory factory = new PlayerFactory();
			Player human = factory.CreatePlayer("Human", 0, PlayerType.Human);
			Board board = new Board(4, 4, new[] { human,
				factory.CreatePlayer("Easy", 1, PlayerType.EasyComputer),
				factory.CreatePlayer("Medium", 2, PlayerType.MediumComputer) });
			int automaticMoves = 0;
			foreach (Player p in board.Players)
			{
				p.AboutToMakeAutomaticMove += (s, e) => automaticMoves++;
			}

			// The first move makes the human current. Passing the turn lets each computer move in
			// sequence, raising AboutToMakeAutomaticMove once apiece and placing one piece each,
			// until the human holds the turn again.
			board.MoveToNextPlayer();
			Assert.Same(human, board.CurrentPlayer);
			Play(board, 0, 0);

			Assert.Same(human, board.CurrentPlayer);
			Assert.Equal(2, automaticMoves);
			Assert.Equal(1, board.Players[1].NumPieces);
			Assert.Equal(1, board.Players[2].NumPieces);
		}

		[Fact]
		public void EachComputerLevelPicksALegalSquareAndNoneIsNoPlayer()
		{
			PlayerFactory factory = new PlayerFactory();
			// PlayerType.None produces no player at all.
			Assert.Null(factory.CreatePlayer(new PlayerInfo("Nobody", 0, PlayerType.None)));
			foreach (PlayerType type in new[] { PlayerType.EasyComputer, PlayerType.MediumComputer, PlayerType.HardComputer })
			{
				ComputerPlayer computer = (ComputerPlayer)factory.CreatePlayer(new PlayerInfo("CPU", 1, type));
				Board board = new Board(3, 3, new[] { new Player("Human", 0), computer });
				// The human holds (0,0), (1,1) and (2,2) and the computer holds (1,0), so the
				// legal squares are the computer's own and the empty ones.
				board[0, 0].PlacePiece(board.Players[0]);
				board[1, 1].PlacePiece(board.Players[0]);
				board[2, 2].PlacePiece(board.Players[0]);
				board[1, 0].PlacePiece(computer);
				// Two silent moves make the computer current without it moving by itself.
				board.MoveToNextPlayerWithoutTellingThem();
				board.MoveToNextPlayerWithoutTellingThem();

				// Asking five times checks a level whose choice may vary between calls more than
				// once.
				for (int i = 0; i < 5; i++)
				{
					Assert.True(computer.SuggestAMove(board).CanPlacePiece(computer), type.ToString());
				}
			}
		}

		[Fact]
		public void ComputerWithCertainSightTakesTheWinningBurst()
		{
			ComputerPlayer computer = new ComputerPlayer("CPU", 1, new PieceCountingEvaluationFunction(), 1, 100);
			Board board = new Board(3, 3, new[] { computer, new Player("Human", 0) });
			// The computer places at (0,0) and the human at (1,0), then the turn is the computer's
			// again. A second corner piece would burst onto the human's only square and win.
			board.MoveToNextPlayerWithoutTellingThem();
			board[0, 0].PlacePiece(computer);
			board.MoveToNextPlayerWithoutTellingThem();
			board[1, 0].PlacePiece(board.CurrentPlayer);
			board.MoveToNextPlayerWithoutTellingThem();

			Assert.Same(board[0, 0], computer.SuggestAMove(board));
		}

		[Fact]
		public void CloneIsIndependentOfTheOriginal()
		{
			Board board = new Board(3, 3, Humans(2));
			board.MoveToNextPlayer();
			Play(board, 1, 1);

			// Changes to the clone's squares must not reach the original board or its players'
			// counts, and the clone's squares point at the clone's own players.
			Board clone = board.Clone();
			clone[1, 1].PlacePiece(clone.Players[0]);
			clone[2, 2].PlacePiece(clone.Players[1]);

			Assert.Equal(1, board[1, 1].NumPieces);
			Assert.Null(board[2, 2].OwningPlayer);
			Assert.Equal(1, board.Players[0].NumPieces);
			Assert.Equal(0, board.Players[1].NumPieces);
			Assert.Same(clone.Players[0], clone[1, 1].OwningPlayer);
			Assert.Same(board.CurrentPlayer.Name, clone.CurrentPlayer.Name);
		}

		[Fact]
		public void WeightingAddsHalfOfEdgePiecesAndCornersTwice()
		{
			// P0 has one corner piece, while P1 has two edge pieces and one centre piece. P0
			// scores 1 doubled = 2. P1 scores 2 + 1 (half of 2) for the edge, plus 1 for the
			// centre, = 4.
			Board board = new Board(3, 3, Humans(2));
			board[0, 0].PlacePiece(board.Players[0]);
			board[1, 0].PlacePiece(board.Players[1]);
			board[1, 0].PlacePiece(board.Players[1]);
			board[1, 1].PlacePiece(board.Players[1]);

			ScoreTuple score = new PieceCountingWithWeightingEvaluationFunction().ScorePlayersPositions(board);

			Assert.Equal(2f, score[0]);
			Assert.Equal(4f, score[1]);
		}
	}
}
