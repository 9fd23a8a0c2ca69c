/*
 * Turns a numeric or char literal into a value; the constructor accepts only those forms or null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace BRAVEBEX.Evaluator
{
    public class ExpressionValue : ExpressionNodeBase
    {
        public ExpressionValue(string pExpression) : base(pExpression)
        {
            if (pExpression != null && 
                !Regex.IsMatch(pExpression, REGEXP_VALUE) &&
                !Regex.IsMatch(gExpression, REGEXP_CHARVALUE))
                throw new Exception(string.Format("Expression '{0}' is not a valid value", pExpression));
        }

        public override object Evaluate(SortedDictionary<string, object> pVariables)
        {
            // Decimal text becomes a double and integer text an int, both parsed with the
            // invariant culture. Integer text beyond the int range makes int.Parse throw
            // OverflowException instead of falling back to double, and a char literal yields the
            // character between its quotes.
            if (string.IsNullOrEmpty(gExpression)) gResult = null;
            else if (Regex.IsMatch(gExpression, @"^-?\d+\.\d+$")) gResult = double.Parse(gExpression, CultureInfo.InvariantCulture);
            else if (Regex.IsMatch(gExpression, @"^-?\d+$")) gResult = int.Parse(gExpression, CultureInfo.InvariantCulture);
            else if (Regex.IsMatch(gExpression, REGEXP_CHARVALUE)) gResult = gExpression[1];
            else throw new Exception(string.Format("Unrecognized value [{0}]", gExpression));
            return gResult;
        }
    }
}
