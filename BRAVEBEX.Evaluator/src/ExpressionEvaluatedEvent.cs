/*
 * Defines the callback and argument type used to report each expression after its evaluation ends,
 * whether it succeeded or failed.
 */
using System;

namespace BRAVEBEX.Evaluator
{
	public delegate void ExpressionEvaluatedDelegate(BRAVEBEX.Evaluator.ExpressionCollectionEvaluator pEvaluator, ExpressionEvaluatedEventArgs pArgs);
	
	
	public class ExpressionEvaluatedEventArgs : EventArgs
	{
		public ExpressionEvaluatedEventArgs(Expression pExpression)
		{
			Expression = pExpression;
		}

		public Expression Expression
		{
			get;
			set;
		}

	}

}
