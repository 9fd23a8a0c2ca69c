/*
 * Turns a date literal into a DateTime: the text is checked against the date pattern at
 * construction, and evaluation drops the first and last character and parses the rest with the
 * invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace BRAVEBEX.Evaluator
{
    public class ExpressionDateValue : ExpressionNodeBase
    {
        public ExpressionDateValue(string pExpression)
            : base(pExpression)
        {
            if (pExpression != null && !Regex.IsMatch(pExpression, REGEXP_DATEVALUE))
                throw new Exception(string.Format("Expression '{0}' is not a valid date value", pExpression));
        }

        public override object Evaluate(SortedDictionary<string, object> pVariables)
        {
            // Null or empty text gives null; inner text that does not parse makes
            // Convert.ToDateTime throw a FormatException.
            if (string.IsNullOrEmpty(gExpression))
                gResult = null;
            else
                gResult = Convert.ToDateTime(gExpression.Substring(1, gExpression.Length - 2), CultureInfo.InvariantCulture);

            return gResult;
        }
    }
}
