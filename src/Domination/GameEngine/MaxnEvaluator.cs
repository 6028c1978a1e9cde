/*
 * Chooses a square for the board's current player, where each player maximises its own entry in a
 * ScoreTuple. Each placeable square is tried on a board clone; at depth 1 the clone is scored
 * directly, otherwise the turn passes and the next player's best reply, found the same way,
 * supplies the tuple. A random roll decides whether a better score is noticed, and ties are
 * settled at random.
 */
using System;
using System.Collections;

namespace Domination.GameEngine
{
	public class MaxnEvaluator
	{
		private readonly IEvaluationFunction _evaluationFunction;
		private readonly Random _random;
		private readonly int _chanceOfSeeingBetterMoves;

		public MaxnEvaluator(IEvaluationFunction evaluationFunction, Random random, int chanceOfSeeingBetterMoves) 
		{
			_evaluationFunction = evaluationFunction;
			_random = random;
			_chanceOfSeeingBetterMoves = chanceOfSeeingBetterMoves;
		}

		private ScoreTuple GetScoresIfCurrentPlayerPlacedAPieceAt(int depthToSearch, Board board, BoardSquare square) 
		{
			// Working on a clone keeps the real board, its players and their event subscribers
			// untouched; the square is found in the clone by its coordinates.
			var cloneBoard = board.Clone();
			Player currentPlayer = cloneBoard.CurrentPlayer;
			cloneBoard[square.X, square.Y].PlacePiece(currentPlayer);

			if (depthToSearch > 1) 
			{
				cloneBoard.MoveToNextPlayerWithoutTellingThem();
				ScoreTuple score;
				BoardSquare position;
				GetBestScoreAndPositionForCurrentPlayer(depthToSearch-1, cloneBoard, out score, out position);
				return score;
			}
			else 
			{
				return _evaluationFunction.ScorePlayersPositions(cloneBoard);
			}
		}
		
		public void GetBestScoreAndPositionForCurrentPlayer(int depthToSearch, Board board, out ScoreTuple score, out BoardSquare position) 
		{
			var bestPositions = new ArrayList();

			// For working out who to choose when ties are encountered.
			score = ScoreTuple.Minimum;

			for (int x = 0 ; x < board.Width ; ++x) 
			{
				for (int y = 0 ; y < board.Height ; ++y) 
				{
					BoardSquare boardSquare = board.GetBoardSquare(x, y);
					
					if (boardSquare.CanPlacePiece(board.CurrentPlayer)) 
					{
						ScoreTuple newScore = GetScoresIfCurrentPlayerPlacedAPieceAt(depthToSearch, board, boardSquare);

						if (newScore.IsTheSameForMeAs(score, board.CurrentPlayer.IndexInPlayerListArray)) 
						{
							bestPositions.Add(boardSquare);
						}
						else if (newScore.IsBetterForMeThan(score, board.CurrentPlayer.IndexInPlayerListArray)) 
						{
							// Next(100) yields 0 to 99, so with a value of 70 the roll succeeds on
							// 71 of the 100 outcomes.
							bool seeBetterMove = _random.Next(100) <= _chanceOfSeeingBetterMoves;

							// While score is still Minimum, each missed roll adds another square,
							// so several can collect until a roll succeeds and the list restarts
							// with that one square.
							if (!seeBetterMove && score == ScoreTuple.Minimum) {

								// This is the first score we've ever got.
								// So we want to remember it, regardless.
								bestPositions.Add(boardSquare);
							}

							if (seeBetterMove) 
							{
								score = newScore;
								bestPositions = new System.Collections.ArrayList();
								bestPositions.Add(boardSquare);
							}
						}
					}
				}
			}

			// Several squares arise from ties or from missed rolls before the first accepted
			// score; one of them is picked at random.
			if (bestPositions.Count == 1) 
			{
				position = (BoardSquare) bestPositions[0];
			}
			else 
			{
				int randomPositionIndex = _random.Next(bestPositions.Count);
				position = (BoardSquare) bestPositions[randomPositionIndex];
			}
		}
	}
}
