/*
 * Scores each player by piece count plus half the pieces on every edge square they own, rewarding
 * edge positions.
 */
namespace Domination.GameEngine
{
	public class PieceCountingWithWeightingEvaluationFunction : PieceCountingEvaluationFunction
	{
		public override ScoreTuple ScorePlayersPositions(Board board)
		{
			ScoreTuple score = base.ScorePlayersPositions(board);

			// Corners are visited by both loops, so a corner holding 1 piece adds 0.5 twice and
			// scores 2 in all, while a non-corner edge square with 2 pieces scores 3.
			for (int x = 0 ; x < board.Width ; ++x) 
			{
				FactorInWeigting(score, board[x, 0]); // Top Edge 
				FactorInWeigting(score, board[x, board.Height - 1] ); // Bottom edge
			}

			for (int y = 0 ; y < board.Height ; ++y) 
			{
				FactorInWeigting(score, board[0, y]); // Left edge 
				FactorInWeigting(score, board[board.Width - 1, y]); // Right edge
			}

			return score;
		}

		private void FactorInWeigting(ScoreTuple score, BoardSquare square)
		{
			if (square.OwningPlayer != null)
			{
				score[square.OwningPlayer.IndexInPlayerListArray] += square.NumPieces/2.0f;
			}
		}
	}
}
