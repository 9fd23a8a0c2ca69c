/*
 * Turns a character literal into its char value; the text is checked against the char pattern when
 * the node is built, and a null text skips that check.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BRAVEBEX.Evaluator
{
	public class ExpressionCharValue : ExpressionNodeBase
	{

		public ExpressionCharValue(string pExpression)
			: base(pExpression)
		{
			if (pExpression != null && !Regex.IsMatch(pExpression, REGEXP_CHARVALUE))
				throw new Exception(string.Format("Expression '{0}' is not a valid char value", pExpression));
		}

		public override object Evaluate(SortedDictionary<string, object> pVariables)
		{
			// Index 1 is taken, so the text 'x' yields the char x; a null or empty text yields
			// null.
			if (string.IsNullOrEmpty(gExpression))
				gResult = null;
			else
				gResult = gExpression[1];

			return gResult;
		}
	}
}
