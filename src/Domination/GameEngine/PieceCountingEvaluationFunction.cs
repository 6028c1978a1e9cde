namespace Domination.GameEngine
{
	/// <summary>
	/// One entry per player in array order, equal to its piece count. Dead players score 0.
	/// </summary>
	public class PieceCountingEvaluationFunction : IEvaluationFunction
	{
		public virtual ScoreTuple ScorePlayersPositions(Board board)
		{
			// Weights: each player gets one point per piece they own.
			float[] scores = new float[board.Players.Length];
			
			for (int i = 0 ; i < board.Players.Length ; ++i) 
			{
				scores[i] = board.Players[i].NumPieces;
			}

			return new ScoreTuple(scores);
		}
	}
}
