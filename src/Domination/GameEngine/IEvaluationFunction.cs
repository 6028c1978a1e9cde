/*
 * Scores a board with one value per player, indexed by IndexInPlayerListArray, for MaxnEvaluator
 * to compare.
 */
namespace Domination.GameEngine
{
	public interface IEvaluationFunction
	{
		ScoreTuple ScorePlayersPositions(Board board);
	}
}
