/*
 * Holds the chosen board size and per-slot player settings, and builds Player objects from the
 * first totalActivePlayers slots once, in the constructor. Changing BoardSize later does not
 * rebuild the players.
 */
using Domination.GameEngine;
using System.Drawing;

namespace DominationPPC
{
    public class GameOptions
    {
        private Size boardSize;
        private PlayerInfo[] playerInformation;
        private Player[] players;

        /// <summary>
        /// playerInformation must have at least totalActivePlayers entries; otherwise building the
        /// players goes past its end.
        /// </summary>
        public GameOptions(Size boardSize, PlayerInfo[] playerInformation, int totalActivePlayers)
        {
            this.boardSize = boardSize;
            this.playerInformation = playerInformation;
            ConvertToPlayerArray(totalActivePlayers);
        }

        public Size BoardSize
        {
            get { return boardSize; }
            set { boardSize = value; }
        }

        public PlayerInfo[] PlayerInformation
        {
            get { return playerInformation; }
        }

        public Player[] Players
        {
            get { return players; }
        }

        /// <summary>
        /// Each array index matches its settings slot, and slots whose type is None stay null. For
        /// example, 3 active slots with slot 1 set to None give [player, null, player].
        /// </summary>
        private void ConvertToPlayerArray(int totalActivePlayers)
        {
            players = new Player[totalActivePlayers];

            for (int p = 0; p < totalActivePlayers; p++)
            {
                // Only add the player if its active
                if (playerInformation[p].PlayerType != PlayerType.None)
                {
                    players[p] = new PlayerFactory().CreatePlayer(playerInformation[p].PlayerName, playerInformation[p].PlayerID, playerInformation[p].PlayerType);
                }
            }
        }
    }
}
