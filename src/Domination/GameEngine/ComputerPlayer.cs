/*
 * An automatic player that picks its square with a MaxnEvaluator search, using its own evaluation
 * function, search depth and chance value, then places a piece there.
 */
using System;

namespace Domination.GameEngine
{
	public class ComputerPlayer : Player
	{
		private readonly IEvaluationFunction _evaluationFunction;
		private readonly int _depthToSearch;
		private readonly int _percentageChanceOfSeeingBetterMoves;
		private readonly Random _random = new System.Random();

		public ComputerPlayer(string name, int id, IEvaluationFunction evaluationFunction, int depthToSearch, int percentageChanceOfSeeingBetterMoves) : base(name, id) 
		{
			_evaluationFunction = evaluationFunction;
			_depthToSearch = depthToSearch;
			_percentageChanceOfSeeingBetterMoves = percentageChanceOfSeeingBetterMoves;
		}

		public override bool IsHumanPlayer 
		{
			get { return false; }
		}
		
		/// <summary>
		/// AboutToMakeAutomaticMove is raised before placing, so listeners see the chosen square
		/// while the board is unchanged; returning true tells Board.MoveToNextPlayer to carry on to
		/// the next player.
		/// </summary>
		public override bool ItsYourGo(Board board) 
		{
			BoardSquare boardSquare = SuggestAMove(board);
			OnAboutToMakeAutomaticMove(new AboutToMakeAutomaticMoveEventArgs(boardSquare, this));
			boardSquare.PlacePiece(this);
			return true;
		}

		public BoardSquare SuggestAMove(Board board) 
		{
			ScoreTuple score;
			BoardSquare position;
			// A fresh evaluator each call, sharing this player's Random.
			MaxnEvaluator evaluator = new MaxnEvaluator(_evaluationFunction, _random, _percentageChanceOfSeeingBetterMoves);
			evaluator.GetBestScoreAndPositionForCurrentPlayer(_depthToSearch, board, out score, out position);
			return position;
		}
	}
}
