/*
 * Carries the clicked board square to click handlers in a read-only field.
 */
using Domination.GameEngine;
using System;

namespace Domination
{
    public class SquareClickedEventArgs : EventArgs
    {
        public readonly BoardSquare BoardSquare;

        public SquareClickedEventArgs(BoardSquare sq)
        {
            BoardSquare = sq;
        }
    }
}
