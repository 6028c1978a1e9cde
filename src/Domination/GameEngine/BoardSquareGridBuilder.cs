/*
 * Builds the two-dimensional square array for a Board, either fresh or as a copy of another grid,
 * and links each square to its neighbours. Both methods create every square in a first pass and
 * wire neighbours in a second, since a neighbour must exist before it can be linked.
 */
namespace Domination.GameEngine
{
	public class BoardSquareGridBuilder
	{
		public BoardSquareGridBuilder()
		{
		}

		public BoardSquare[,] NewGrid(Board owningBoard, int width, int height)
		{
			BoardSquare[,] grid = new BoardSquare[width, height];

			for (int i = 0; i < width; i++) 
			{
				for (int j = 0; j < height; j++) 
				{
					grid[i, j] = new BoardSquare(owningBoard, i, j);
				}
			}

			for (int i = 0; i < width; i++) 
			{
				for (int j = 0; j < height; j++) 
				{
					// The first index is x, giving left and right, and the second is y, giving
					// above and below; squares on an edge get null there, which lowers their
					// Capacity.
					BoardSquare left = i > 0 ? grid[i-1, j] : null;
					BoardSquare right = i < width-1 ? grid[i+1, j] : null;
					BoardSquare above = j > 0 ? grid[i, j-1] : null;
					BoardSquare below = j < height-1 ? grid[i, j+1] : null;

					grid[i, j].InformOfNeighbours(
						left,
						right,
						above,
						below);
				}
			}

			return grid;
		}

		public BoardSquare[,] CloneGrid(Board newOwningBoard, BoardSquare[,] currentGrid)
		{
			// Dimensions come from the source array itself rather than from the board's Width and
			// Height.
			int width = currentGrid.GetLength(0);
			int height = currentGrid.GetLength(1);
			BoardSquare[,] grid = new BoardSquare[width, height];

			for (int i = 0; i < width; i++) 
			{
				for (int j = 0; j < height; j++) 
				{
					grid[i, j] = currentGrid[i, j].Clone(newOwningBoard);
				}
			}

			for (int i = 0; i < width; i++) 
			{
				for (int j = 0; j < height; j++) 
				{
					var left = i > 0 ? grid[i-1, j] : null;
					var right = i < width-1 ? grid[i+1, j] : null;
					var above = j > 0 ? grid[i, j-1] : null;
					var below = j < height-1 ? grid[i, j+1] : null;

					grid[i, j].InformOfNeighbours(
						left, 
						right,
						above,
						below);
				}
			}

			return grid;
		}
	}
}
