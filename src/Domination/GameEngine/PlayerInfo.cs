/*
 * Mutable name, id and type settings for one player, which PlayerFactory.CreatePlayer turns into a
 * Player.
 */
namespace Domination.GameEngine
{
	public class PlayerInfo
	{
		private string playerName;
		private PlayerType playerType;
		private int playerID;

		public PlayerInfo(
			string playerName, 
			int playerID,
			PlayerType playerType)
		{
			this.playerName = playerName;
			this.playerID = playerID;
			this.playerType = playerType;
		}

		public string PlayerName
		{
			get { return playerName; }
			set { playerName = value; }
		}

		public PlayerType PlayerType
		{
			get { return playerType; }
			set { playerType = value; }
		}

		public int PlayerID
		{
			get { return playerID; }
			set { playerID = value; }
		}
	}
}
