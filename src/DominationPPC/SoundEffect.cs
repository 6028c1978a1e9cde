/*
 * Names the sound effects the game can play, each with a fixed number.
 */
namespace DominationPPC
{
	public enum SoundEffect
	{
		BubblePop = 0,
		Applause = 1,
		GameOver = 2,
		WrongMove = 3
	}
}
