/*
 * Float scores, one per player by IndexInPlayerListArray, compared one entry at a time for the
 * player whose move is being chosen. Minimum is a shared instance whose every entry reads as
 * negative infinity, so any real score beats it; MaxnEvaluator checks for it by reference.
 */
using System;
using System.Text;

namespace Domination.GameEngine
{
	public class ScoreTuple 
	{
		public static readonly ScoreTuple Minimum = new MinimumScoreTuple();

		private class MinimumScoreTuple : ScoreTuple
		{
			public override float this[int index]
			{
				get { return Single.NegativeInfinity; }
			}

			public override string ToString()
			{
				return "( minimum )";
			}
		}

		private float[] _scores;

		public ScoreTuple(float[] scores)
		{
			// Keeps the caller's array itself, so writes through the indexer change that array.
			_scores = scores;
		}

		// Create a subclass that knows what Minimum is like, so I can subclass.
		private ScoreTuple() 
		{
		}

		public virtual float this[int index] 
		{
			get { return _scores[index]; }
			set { _scores[index] = value; }
		}

		public bool IsTheSameForMeAs(ScoreTuple otherScore, int index)
		{
			// Exact float equality on the given entry only; other players' entries are ignored.
			return this[index] == otherScore[index];
		}

		public bool IsBetterForMeThan(ScoreTuple otherScore, int index)
		{
			return this[index] > otherScore[index];
		}

		public override string ToString()
		{
			var scoreString = new System.Text.StringBuilder();
			scoreString.Append("( ");
			foreach (float score in _scores)
			{
				scoreString.AppendFormat("{0:n2} ", score);
			}
			scoreString.Append(")");

			return scoreString.ToString();
		}
	}
}
