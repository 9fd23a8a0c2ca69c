/*
 * Evaluates a double-quoted string literal into text, expanding escape sequences and brace
 * placeholders in a single regex pass. A placeholder names a value fetched through the node's
 * value callback, as in {price?fallback:0.00}. It can give an optional second name to try when the
 * first yields null, and an optional format string. The constructor rejects text that is not a
 * quoted literal.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BRAVEBEX.Evaluator
{
    public class ExpressionStringValue : ExpressionNodeBase
    {
        /// <summary>
        /// A name of word characters, '#', '-', '.' or '/' comes first, then an optional '?' and
        /// fallback name, then an optional ':' and a format running to the first '}', so a format
        /// cannot contain '}'. A brace that forms no valid placeholder, such as "{a b}", is left as
        /// written.
        /// </summary>
        public const string FIELD_PATTERN = @"{(?<FieldName>[\w#\-\./]+)(\?(?<NullValue>[\w#\-\./]+))?(:(?<FormatString>[^}]+))?}";
        public ExpressionStringValue(string pExpression)
            : base(pExpression)
        {
            if (pExpression != null && !Regex.IsMatch(pExpression, REGEXP_STRINGVALUE))
                throw new Exception(string.Format("Expression '{0}' is not a valid string value", pExpression));
        }

        private SortedDictionary<string, object> gVariables;

        public override object Evaluate(SortedDictionary<string, object> pVariables)
        {
            if (string.IsNullOrEmpty(gExpression)) gResult = null;
            else
            {
                gVariables = pVariables;
                // Strips the enclosing quotes that the constructor checked.
                string temp = gExpression.Substring(1, gExpression.Length - 2);
                // Letter escapes, numeric escapes, escaped braces and placeholders are handled in
                // one left-to-right pass, so text supplied by a value is never unescaped.
                // An escaped brace is consumed as an escape, so \{ never starts a placeholder.
                gResult = Regex.Replace(temp, @"\\(?<char>[a-z\\""])|\\(?<num>\d{1,4})|\\(?<brace>[{}])|" + FIELD_PATTERN, new MatchEvaluator(ReplaceToken));
            }
            return gResult;            
        }

        private string ReplaceToken(Match pMatch)
        {
            // Escape groups are tested first. A backslash followed by something the pattern does
            // not list, such as an uppercase letter, matches nothing and stays in the text as
            // written.
            if (pMatch.Groups["char"].Success) return UnescapeChar(pMatch);
            if (pMatch.Groups["num"].Success) return UnescapeNum(pMatch);
            if (pMatch.Groups["brace"].Success) return pMatch.Groups["brace"].Value;
            return ReplaceStringVariables(pMatch);
        }

        private string UnescapeNum(Match pMatch)
        {
            // Up to four decimal digits give a UTF-16 code value, so "\65" yields the character
            // with code 65.
            int value = int.Parse(pMatch.Groups["num"].Value);
            return Convert.ToChar(value).ToString();
        }

        private string UnescapeChar(Match pMatch)
        {
            char c = pMatch.Groups["char"].Value[0];
            switch(c)
            {
                case 'r' : return "\r";
                case 't': return "\t";
                case 'n': return "\n";
                case 'a': return "\a";
                case 'f' : return "\f";
                case 'b': return "\b";
                case 'v' : return "\v";
            }
            // Any other matched character stands for itself, so \\ gives one backslash, \" a
            // quote, and an unlisted lowercase letter such as \q just the letter.
            return c.ToString();
        }

        private string ReplaceStringVariables(Match pMatch)
        {
            string fieldName = pMatch.Groups["FieldName"].Value;
            string nullValue = pMatch.Groups["NullValue"].Value;
            string formatString = pMatch.Groups["FormatString"].Value;
          
            object v = GetValue(fieldName);
            if (v == null)
            {
                // The fallback is a second name looked up the same way, not literal text.
                v = GetValue(nullValue);
            }
            return GetFormattedValue(v, formatString);
        }

        public static string GetFormattedValue(object pValue, string pFormat)
        {
            // Format strings apply only to dates and the numeric types listed; other values ignore
            // them. Formatting uses the current culture, so {x:0.00} for 3.14159 gives "3.14" or
            // "3,14" depending on it.
            if (pValue == null) return "";
            else if (string.IsNullOrEmpty(pFormat)) return pValue.ToString();
            else if (pValue is DateTime) return ((DateTime)pValue).ToString(pFormat);
            else if (pValue is int) return ((int)pValue).ToString(pFormat);
            else if (pValue is double) return ((double)pValue).ToString(pFormat);
            else if (pValue is float) return ((float)pValue).ToString(pFormat);
            else if (pValue is decimal) return ((decimal)pValue).ToString(pFormat);
            else return pValue.ToString();
        }
    }
}
