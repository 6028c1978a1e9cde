/*
 * Turns a PlayerInfo, or its parts, into a Player, choosing a computer player's strength from the
 * type.
 */
namespace Domination.GameEngine
{
	public class PlayerFactory 
	{
		public Player CreatePlayer(PlayerInfo playerInformation) 
		{
			return CreatePlayer(playerInformation.PlayerName, playerInformation.PlayerID, playerInformation.PlayerType);
		}

		public Player CreatePlayer(string name, int id, PlayerType type)
		{
			switch (type)
			{
				case PlayerType.Human :
					return new Player(name, id);
				case PlayerType.EasyComputer :
					// Easy, medium and hard differ in evaluation function, search depth and the
					// chance value given to MaxnEvaluator; only hard also weighs the next player's
					// reply.
					return new ComputerPlayer(name, id, new PieceCountingEvaluationFunction(), 1, 20);
				case PlayerType.MediumComputer :
					return new ComputerPlayer(name, id, new PieceCountingWithWeightingEvaluationFunction(), 1, 70);
				case PlayerType.HardComputer :
					return new ComputerPlayer(name, id, new PieceCountingWithWeightingEvaluationFunction(), 2, 90);
				// None and any undefined value give null.
				default :
					return null;

			}
		}
	}
}
