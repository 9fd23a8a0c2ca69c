using System;
using System.Collections.Generic;

namespace BRAVEBEX.Evaluator
{
	/// <summary>
	/// Evaluates an expression, which can be a mathematical expression, or a called function.
	/// Can also work with a collection of variables which will be validated in the evaluation phase.
	/// </summary>
	public class ExpressionEvaluator
	{
		private string gExpression;
		private ExpressionNodeBase gRootNode;
		private SortedDictionary<string, object> gVariables;

		public event GetGlobalValueDelegate GetValueEvent;

		public ExpressionEvaluator()
		{
			gVariables = new SortedDictionary<string, object>(StringComparer.InvariantCulture);
		}

		public ExpressionEvaluator(string pExpression) : this()
		{
			this.Expression = pExpression;
		}

		/// <summary>
		/// Uses the caller's dictionary itself rather than a copy, so entries written during
		/// evaluation (such as "General") are visible to the caller.
		/// </summary>
		public ExpressionEvaluator(string pExpression, SortedDictionary<string, object> pVariables)
			: this(pExpression)
		{
			gVariables = pVariables;
		}

		/// <summary>
		/// Local variables win: once found here, Handled is set and the outer handlers see it
		/// already resolved, although they are still invoked.
		/// </summary>
		private void GetValue(object sender, GetGlobalValueEventArgs e)
		{
			if (!e.Handled)
			{
				if (gVariables.ContainsKey(e.ID))
				{
					e.Value = gVariables[e.ID];
					e.Handled = true;
				}
			}

			if (GetValueEvent != null)
				GetValueEvent(this, e);
		}

		/// <summary>
		/// Sets the latest current expression, create a root node for it,
		/// and build the entire tree
		/// </summary>
		public string Expression
		{
			get
			{
				return gExpression;
			}
			set
			{
				gExpression = value;
				// Setting the expression parses it right away, so syntax errors surface here
				// rather than in Evaluate.
				gRootNode = ExpressionNodeBase.GetNode(value, GetValue);
			}
		}


		/// <summary>
		/// Gets the root node of the tree (if the expression has been set)
		/// </summary>
		public ExpressionNodeBase RootNode
		{
			get
			{
				return gRootNode;
			}
		}

		public SortedDictionary<string, object> Variables
		{
			get
			{
				return gVariables;
			}
		}

		/// <summary>
		/// Calls the root node's Evaluate routine
		/// </summary>
		public object Evaluate()
		{
			try
			{
				// Overwrites any caller variable named "General" on every evaluation.
				gVariables["General"] = new BRAVEBEX.Evaluator.Helpers.GeneralHelper(this);
				return gRootNode.Evaluate(gVariables);
			}
			catch (Exception x)
			{
				throw x;
			}
		}

		/// <summary>
		/// Parses and evaluates without replacing RootNode or Expression, and without installing
		/// "General".
		/// </summary>
		public object Evaluate(string pExpression)
		{
			ExpressionNodeBase loc_node = ExpressionNodeBase.GetNode(pExpression, GetValue);
			return loc_node.Evaluate(gVariables);
		}

		/// <summary>
		/// Returns a summary of the hierarchy and values of the evaluated
		/// expression tree
		/// </summary>
		public override string ToString()
		{
			return gRootNode.ToString();
		}

		/// <summary>
		/// Evaluates an expression and returns the value after evaluation.
		/// </summary>
		/// <param name="pExpression">the expression to be evaluated</param>
		/// <param name="pVariables">a collection of variables that the expression may refer to.</param>
		public static object Evaluate(string pExpression, SortedDictionary<string, object> pVariables)
		{
			return new ExpressionEvaluator(pExpression, pVariables).Evaluate();
		}
	}
}
