/*
 * Evaluates a set of named expressions that may refer to each other by EntityID, whatever order
 * they were added in. Before an expression is evaluated, every stored expression whose ID appears
 * in its text is evaluated first, recursively. Each successful result is written into the shared
 * values dictionary under its ID, so later expressions read it as a variable. Status drives the
 * walk: Evaluating marks work in progress so that reaching it again reveals a cycle, and
 * ResetExpression sets an expression and everything it refers to back to NotEvaluated so they are
 * recomputed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using BRAVEBEX.Evaluator;

namespace BRAVEBEX.Evaluator
{
	/// <summary>
	/// Evaluates a collection of expressions, meaning any references from one expression to the other
	/// are valid, despite the "order" in which the expressions are sent to the evaluator
	/// </summary>
	public class ExpressionCollectionEvaluator
    {
		/// <summary>
		/// Raised by GetValue after the built-in lookup, so handlers can supply or override values
		/// for names this collection does not hold.
		/// </summary>
		public event GetGlobalValueDelegate GetEntityValueEvent;
		public event ExpressionEvaluatedDelegate ExpressionEvaluated;

		/// <summary>
		/// Keyed by EntityID; adding under an existing ID replaces the earlier expression.
		/// </summary>
		private SortedList<string, Expression> gExpressions;
		/// <summary>
		/// Passed to every ExpressionEvaluator as its variables dictionary, so the "General" helper
		/// entry ends up stored here too, next to the results and the values from SetValues.
		/// </summary>
		private SortedDictionary<string, object> gValues;

		public ExpressionCollectionEvaluator()
		{
			gExpressions = new SortedList<string, Expression>();
			gValues = new SortedDictionary<string, object>(StringComparer.InvariantCulture);
		}

		public ExpressionCollectionEvaluator(Expression[] pExpressions) : this()
		{
			for(int i = 0; i < pExpressions.Length; i++)
			{
				// Expressions without an EntityID are skipped, and a later duplicate ID replaces
				// an earlier one.
				if (!string.IsNullOrEmpty(pExpressions[i].EntityID))
					gExpressions[pExpressions[i].EntityID] = pExpressions[i];
			}
		}

		public ExpressionCollectionEvaluator(Expression[] pExpressions, SortedDictionary<string, object> pValues) : this(pExpressions)
		{
			if (pValues != null)
				this.SetValues(pValues);
		}

		public SortedDictionary<string, object> Values
		{
			get
			{
				return gValues;
			}
		}

		public Expression AddExpression(string pExpression)
		{
			// Auto IDs are "$" plus the first unused number from the current count upwards,
			// for example "$3".
			int loc_n = this.gExpressions.Count;
			// If $1 exists but $0 was removed, the count is 1, $1 is taken, and $2 is used; the
			// gap at $0 is not filled.
			while (this.gExpressions.ContainsKey(string.Format("${0}", loc_n)))
				loc_n++;
			return AddExpression(pExpression, string.Format("${0}", loc_n));
		}

		public Expression AddExpression(string pExpression, string pEntityID)
		{
			// A null or empty ID adds nothing and returns null.
			if (string.IsNullOrEmpty(pEntityID))
				return null;

			Expression loc_expr = new Expression(pExpression);
			loc_expr.EntityID = pEntityID;
			gExpressions[loc_expr.EntityID] = loc_expr;
			return loc_expr;
		}

		public Expression GetExpression(string pExpressionID)
		{
			if (pExpressionID != null && this.gExpressions.ContainsKey(pExpressionID))
				return gExpressions[pExpressionID];
			else
				return null;
		}

		/// <summary>
		/// Evaluates a single expression. The result does not hang around in the
		/// collection.
		/// </summary>
		/// <param name="pExpression"></param>
		/// <returns></returns>
		public object EvaluateExpression(string pExpression)
		{
			Expression loc_expr = this.AddExpression(pExpression);
			object loc_value = this.EvaluateExpression(loc_expr);
			// Removal only drops the expression from the list; a successful value stays in Values
			// under its auto ID until that ID is reused.
			this.RemoveExpression(loc_expr);

			return loc_value;
		}

		public Diagnostic.EvaluationTracer GetEvaluationTracer()
		{
			Diagnostic.EvaluationTracer loc_tracer = new BRAVEBEX.Evaluator.Diagnostic.EvaluationTracer();
			this.ExpressionEvaluated += new ExpressionEvaluatedDelegate(loc_tracer.ExpressionEvaluated);
			return loc_tracer;
		}

		public void DisableEvaluationTracer(Diagnostic.EvaluationTracer pTracer)
		{
			// A new delegate still unsubscribes the tracer, because delegates compare equal by
			// target and method.
			this.ExpressionEvaluated -= new ExpressionEvaluatedDelegate(pTracer.ExpressionEvaluated);
		}

		public object EvaluateExpression(Expression pExpression)
		{
			//.. evaluate the expression with all its dependents
			if (pExpression.Status == Expression.ExpressionStatus.NotEvaluated)
			{
				long loc_start = DateTime.Now.Ticks;
				// Set before visiting dependencies, so a chain that leads back here hits the
				// Evaluating branch instead of recursing forever.
				pExpression.Status = Expression.ExpressionStatus.Evaluating;

				//.. evaluate all the dependencies first
				SortedDictionary<string, Expression> loc_deps = this.GetDependentExpressions(pExpression);
				// Dependencies run outside the try, so a circular-reference exception from them
				// escapes this call and leaves this expression in Evaluating; a dependency that
				// merely ends in Error does not stop this one.
				foreach(Expression loc_dep in loc_deps.Values)
					this.EvaluateExpression(loc_dep);
				
				try
				{
					//evaluate the expression
					ExpressionEvaluator loc_eval = new ExpressionEvaluator(pExpression.ValueExpression, gValues);
					loc_eval.Variables["General"] = new BRAVEBEX.Evaluator.Helpers.GeneralHelper(loc_eval);
					// The evaluator looks names up in gValues first; only then does this.GetValue
					// run, adding GlobalValues, this and GetEntityValueEvent handlers.
					loc_eval.GetValueEvent += new GetGlobalValueDelegate(this.GetValue);
					pExpression.Value = loc_eval.Evaluate();
					pExpression.Status = Expression.ExpressionStatus.Evaluated;
					pExpression.RootNode = loc_eval.RootNode;

					// Only a successful result is published under the ID for other expressions to
					// read.
					if (!string.IsNullOrEmpty(pExpression.EntityID))
						gValues[pExpression.EntityID] = pExpression.Value;
				}
				catch (System.Reflection.TargetInvocationException x)
				{
					pExpression.Status = Expression.ExpressionStatus.Error;
					// Reflection calls wrap the called member's exception; the inner one is stored
					// so the message names the real failure.
					pExpression.Exception = x.InnerException;
				}
				catch (Exception x)
				{
					pExpression.Status = Expression.ExpressionStatus.Error;
					pExpression.Exception = x;
				}

				// The span includes dependency evaluation, and the event fires for failures as
				// well as successes.
				pExpression.EvaluationTime = new TimeSpan(DateTime.Now.Ticks - loc_start);
				this.OnExpressionEvaluated(pExpression);

			}
			else if (pExpression.Status == Expression.ExpressionStatus.Evaluating)
			{
				//pending detected: there is a circular reference
				pExpression.Status = Expression.ExpressionStatus.Error;
				// Marked Error and thrown; the exception unwinds every nested call on the cycle up
				// to the first caller.
				pExpression.Exception = new Exception("Circular reference");
				throw new Exception(string.Format("Circular reference in expression [{0}]", pExpression.EntityID));
			}

			// Evaluated and Error expressions are not re-run; an Error expression returns whatever
			// Value already holds.
			return pExpression.Value;
		}

		private void OnExpressionEvaluated(Expression pExpression)
		{
			if (ExpressionEvaluated != null)
				ExpressionEvaluated(this, new ExpressionEvaluatedEventArgs(pExpression));
		}

		private void GetValue(object sender, GetGlobalValueEventArgs e)
		{
			if (!e.Handled)
			{
				// The gValues lookup does not set Handled, and GetEntityValueEvent is raised
				// either way, so a handler can still replace the value.
				if (e.ID == "GlobalValues")
					e.Value = this.gValues;
				else if (e.ID == "this")
					e.Value = this;
				else if (this.gValues.ContainsKey(e.ID))
					e.Value = this.gValues[e.ID];
			}

			if (this.GetEntityValueEvent != null)
				this.GetEntityValueEvent(sender, e);
		}

		public void ResetExpression(Expression pExpression)
		{
			//.. collect the expression and all its dependencies
			SortedDictionary<string, Expression> loc_list = new SortedDictionary<string, Expression>();
			// The dictionary is keyed by ID, so each expression is visited once and a cycle of
			// references ends the recursion.
			CollectDependentExpressions(pExpression, loc_list);
			foreach (Expression loc_expr in loc_list.Values)
			{
				loc_expr.Status = Expression.ExpressionStatus.NotEvaluated;
			}
		}

		private void CollectDependentExpressions(Expression pExpression, SortedDictionary<string, Expression> pExpressionsToBeReset)
		{
			if (!pExpressionsToBeReset.ContainsKey(pExpression.EntityID))
			{
				pExpressionsToBeReset.Add(pExpression.EntityID, pExpression);
				//.. add all the dependencies too
				SortedDictionary<string, Expression> loc_list = this.GetDependentExpressions(pExpression);
				foreach (Expression loc_expr in loc_list.Values)
				{
					CollectDependentExpressions(loc_expr, pExpressionsToBeReset);
				}
			}
		}

		/// <summary>
		/// Gets a collection of expressions that the submitted expression refers to directly
		/// (one level only)
		/// </summary>
		/// <param name="pExpression"></param>
		public SortedDictionary<string, Expression> GetDependentExpressions(Expression pExpression)
		{
			SortedDictionary<string, Expression> loc_list = new SortedDictionary<string, Expression>();

			foreach (Expression loc_expr in this.gExpressions.Values)
			{
				//.. find out if any of the my expressions entity Ids are mentioned in the
				//current expression
				if (!string.IsNullOrEmpty(loc_expr.EntityID) && !string.IsNullOrEmpty(pExpression.ValueExpression) && pExpression.ValueExpression.IndexOf(loc_expr.EntityID, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					//.. if a match was found, create a regular expression and check if the
					//value is found
					string loc_regexp = @"^[^""]*(""[^""]*""[^""]*)*[^""]*(^|[^a-zA-Z0-9_#""])" + loc_expr.EntityID + @"([^a-zA-Z0-9_#""]|$)";
					// The first pattern matches the ID only with no letter, digit, '_', '#' or
					// double quote directly beside it and with paired double quotes before it, so
					// total matches in a + total but not in subtotal or "a total"; the second
					// matches {total} anywhere, quotes included.
					string loc_regexp_complex_substitution = @"\{" + loc_expr.EntityID + @"\}";


					if (System.Text.RegularExpressions.Regex.IsMatch(pExpression.ValueExpression, loc_regexp, System.Text.RegularExpressions.RegexOptions.IgnoreCase) ||
						System.Text.RegularExpressions.Regex.IsMatch(pExpression.ValueExpression, loc_regexp_complex_substitution, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
						loc_list.Add(loc_expr.EntityID, loc_expr);
				}
			}

			return loc_list;
		}

		public Expression[] Expressions
		{
			get
			{
				// Returned as a copy in ID order; changing the array does not change the
				// collection.
				List<Expression> loc_list = new List<Expression>(this.gExpressions.Values);
				return loc_list.ToArray();
			}
		}

        public void SetValues(SortedDictionary<string, object> pValues)
        {
            // Existing entries with the same key are overwritten.
            foreach (string id in pValues.Keys)
                gValues[id] = pValues[id];
        }

		public void RemoveExpression(Expression vExpression)
		{
			// Only the expression is dropped; its value remains in Values.
			if (gExpressions.ContainsKey(vExpression.EntityID))
				gExpressions.Remove(vExpression.EntityID);
		}
    }
}
