/*
 * Kinds of player PlayerFactory can build; None yields no player.
 */
namespace Domination.GameEngine
{
	public enum PlayerType : byte
	{
		None = 0,
		Human = 1,
		EasyComputer = 2, 
		MediumComputer = 3, 
		HardComputer = 4
	}
}
