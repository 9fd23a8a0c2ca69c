/*
 * Resolves a bare name: true or false in any letter case, a fixed set of aliases that return a
 * Type so static members can be reached, then the variables dictionary, and last the base GetValue
 * lookup. The text is checked against the named-value pattern when the node is built.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BRAVEBEX.Evaluator
{
	public class ExpressionNamedValue : ExpressionNodeBase
	{
		/// <summary>
		/// Filled per instance; the invariant comparer is case-sensitive, so Math matches but math
		/// does not.
		/// </summary>
		SortedDictionary<string, Type> gStaticClasses = new SortedDictionary<string, Type>(StringComparer.InvariantCulture);

		public ExpressionNamedValue(string pExpression)
			: base(pExpression)
		{
			if (pExpression != null && !Regex.IsMatch(pExpression, REGEXP_NAMEDVALUE))
				throw new Exception(string.Format("Expression '{0}' is not a valid value", pExpression));

			gStaticClasses.Add("Guid", typeof(Guid));
			gStaticClasses.Add("String", typeof(string));
			gStaticClasses.Add("Int", typeof(int));
			gStaticClasses.Add("Double", typeof(double));
			gStaticClasses.Add("Math", typeof(Math));
			gStaticClasses.Add("Regex", typeof(Regex));
			gStaticClasses.Add("DateTime", typeof(DateTime));
		}


		public override object Evaluate(SortedDictionary<string, object> pVariables)
		{
			//... evaluate it as a token
			if (string.IsNullOrEmpty(gExpression))
				gResult = null;
			else if (gExpression.ToLower() == "true")
				gResult = true;
			else if (gExpression.ToLower() == "false")
				gResult = false;
			//static classes are returned as types so their static members can be reached
			else if (gStaticClasses.ContainsKey(gExpression))
				gResult = gStaticClasses[gExpression];
			else if (pVariables != null && pVariables.ContainsKey(gExpression))
				gResult = pVariables[gExpression];
			else
			{
				// Names found neither among the aliases nor in the dictionary fall through to the
				// base lookup.
				gResult = GetValue(gExpression);
			}

			return gResult;
		}
	}
}
