using System;

namespace BRAVEBEX.Evaluator
{
	/// <summary>
	/// Used to evaluate expresions. Used within a collection of expressions. Only holds on to
	/// the expression itself, rather than the evaluator that evaluates it. Thus, evaluation
	/// is delegated to the ExpressionCollectionEvaluator.
	/// </summary>
	public class Expression
    {
		private ExpressionNodeBase gRootNode;

		/// <summary>
		/// Lifecycle driven by ExpressionCollectionEvaluator: NotEvaluated, then Evaluating while
		/// dependencies run, then Evaluated or Error. Meeting Evaluating again means a circular
		/// reference.
		/// </summary>
		public enum ExpressionStatus
		{
			NotEvaluated,
			Evaluating,
			Evaluated,
			Error
		}

		public Expression(string pExpression)
		{
			this.Status = ExpressionStatus.NotEvaluated;
			// The tree is not built here; RootNode is only filled in after a successful
			// evaluation.
			this.ValueExpression = pExpression;
		}

		public Expression(string pExpression, string pEntityID) : this(pExpression)
		{
			this.EntityID = pEntityID;
		}

		public ExpressionNodeBase RootNode
		{
			get
			{
				return gRootNode;
			}
			set
			{
				gRootNode = value;
			}
		}

		public ExpressionStatus Status
		{
			get;
			set;
		}

		public string ValueExpression
		{
			get;
			set;
		}

		public string EntityID
		{
			get;
			set;
		}

		public object Value
		{ 
			get;
			set;
		}

		public Exception Exception
		{
			get;
			set;
		}

		public TimeSpan EvaluationTime
		{
			get;
			set;
		}

		/// <summary>
		/// With an exception set, only the message is shown; otherwise arrays show their length
		/// instead of a type name.
		/// </summary>
		public override string ToString()
		{
			if (this.Exception != null)
				return string.Format("{0} (ERROR: {1}", this.EntityID, this.Exception.Message);
			else
				return string.Format("{0} (Status: {1}, Value: {2} [{3}])", this.EntityID, this.Status,
					this.Value == null ? "[null]" : this.Value,
					this.Value == null ? null : this.Value is Array ? "Length: " + ((Array)this.Value).Length.ToString() : this.Value.GetType().Name);
		}
	}
}
