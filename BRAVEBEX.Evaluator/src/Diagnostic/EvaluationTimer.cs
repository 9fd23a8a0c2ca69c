/*
 * Holds one expression's evaluation count and summed evaluation time.
 */
using System;

namespace BRAVEBEX.Evaluator.Diagnostic
{
	public class EvaluationTimer
	{

		public EvaluationTimer()
		{
		}
		public int Calls { get; set; }

		public TimeSpan TotalEvaluationTime { get; set; }
	}
}
