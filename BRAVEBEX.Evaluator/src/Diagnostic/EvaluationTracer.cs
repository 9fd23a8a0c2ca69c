/*
 * Accumulates call counts and total evaluation time per evaluated expression, keyed by the
 * expression's EntityID. ExpressionEvaluated has an event-handler signature. While Enabled, which
 * is true by default, each call updates that expression's EvaluationTimer entry, creating the
 * entry the first time the EntityID is seen.
 */
using System.Collections.Generic;

namespace BRAVEBEX.Evaluator.Diagnostic
{
	public class EvaluationTracer
	{
		// Expression performance counters
		private Dictionary<string, EvaluationTimer> gExpressionTimers;

		public EvaluationTracer()
		{
			ExpressionTimers = new Dictionary<string, EvaluationTimer>();
			Enabled = true;
		}

		public bool Enabled { set; get; }

		public Dictionary<string, EvaluationTimer> ExpressionTimers
		{
			get { return gExpressionTimers; }
			private set { gExpressionTimers = value; }
		}

		public void ExpressionEvaluated(object sender, ExpressionEvaluatedEventArgs e)
		{
			if(Enabled)
			{
				if(! gExpressionTimers.ContainsKey(e.Expression.EntityID))
					gExpressionTimers[e.Expression.EntityID] = new EvaluationTimer();
	
				gExpressionTimers[e.Expression.EntityID].Calls++;

				// Average time per call is TotalEvaluationTime divided by Calls.
				gExpressionTimers[e.Expression.EntityID].TotalEvaluationTime += e.Expression.EvaluationTime;
			}
		}
	}
}
