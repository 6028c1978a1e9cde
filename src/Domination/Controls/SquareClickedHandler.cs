/*
 * Signature for handlers told when a board square is clicked.
 */
namespace Domination.Controls
{
	public delegate void SquareClickedHandler(object sender, SquareClickedEventArgs args);
}
