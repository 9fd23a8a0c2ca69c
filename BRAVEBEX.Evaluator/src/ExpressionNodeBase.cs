/*
 * Base for every node of a parsed expression: it holds the source text, the modifiers cut from it
 * and the last evaluated result, and decides which node type a piece of text becomes. GetNode
 * tests the trimmed text against literal patterns in a fixed order and falls back to an
 * ExpressionNode, which splits on operators and calls GetNode for each operand. Every node GetNode
 * creates has its value event wired to its creator's GetValue. A name lookup raised deep in the
 * tree therefore passes up level by level to the callback given to the static GetNode.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BRAVEBEX.Evaluator
{

    public abstract class ExpressionNodeBase
    {
        protected string gExpression;        
        protected List<ExpressionModifier> gModifiers;

        public abstract object Evaluate(SortedDictionary<string, object> pVariables);

        public List<ExpressionModifier> Modifiers
        {
            get
            {
                return gModifiers;
            }
        }

        /// <summary>
        /// A decimal number with an optional leading minus and no exponent: "-12.5" and "7" match,
        /// while ".5" and "1." do not.
        /// </summary>
        protected const string REGEXP_VALUE = "^-?[0-9]+(\\.[0-9]+)?$";
        protected const string REGEXP_DATEVALUE = "^\\[\\d{4}-\\d{2}-\\d{2}(\\s\\d{2}:\\d{2}(:\\d{2})?)?\\]$";
        protected const string REGEXP_STRINGVALUE = "^\"([^\"]|\\\\\")*\"$";
        protected const string REGEXP_CHARVALUE = "^'([^']|\\\\')'$";
        /// <summary>
        /// An identifier starting with a letter, '#' or '_', such as "total_1" or "#x".
        /// </summary>
        protected const string REGEXP_NAMEDVALUE = "^[a-zA-Z#_][a-zA-Z0-9#_]*\\w*$";

        public event GetGlobalValueDelegate GetValueEvent;

        public ExpressionNodeBase(string pExpression)
        {
            gExpression = pExpression;
            gModifiers = new List<ExpressionModifier>();
        }        

        public static ExpressionNodeBase GetNode(string pExpression, GetGlobalValueDelegate pGetValueCallback)
        {
            // Null text skips parsing, so this node only carries the callback, and lookups from
            // the returned tree end there.
            ExpressionNode temp = new ExpressionNode(null);
            temp.GetValueEvent += pGetValueCallback;
            return temp.GetNode(pExpression, new int[0]);
        }

        protected object GetValue(string pID)
        {
            GetGlobalValueEventArgs e = new GetGlobalValueEventArgs();
            e.ID = pID;
            // With no handler attached, Value stays null, so an unresolved name evaluates to null.
            GetValue(this, e);
            return e.Value;
        }

        protected void GetValue(object sender, GetGlobalValueEventArgs e)
        {
            // The event is re-raised with this node as sender, replacing the incoming one, so the
            // final handler receives the node its callback was attached to.
            if (GetValueEvent != null) GetValueEvent(this, e);
        }

        protected object gResult = null;
        public ExpressionNodeBase GetNode(string pExpression, int[] pModifierPositions)
        {
            if (pExpression == null) return new ExpressionValue(null);
            string checkExpr = pExpression;
            // Only the text before the first modifier decides the node type, and surrounding
            // spaces and outer parentheses are stripped from that part alone.
            if (pModifierPositions.Length > 0) checkExpr = checkExpr.Substring(0, pModifierPositions[0]);
            checkExpr = TrimOuterParentheses(checkExpr.Trim());
            ExpressionNodeBase temp = null;
            // The tests run in this order, so quoted text is taken as a char or string before the
            // identifier test. Text that is no literal, name or inline array becomes an
            // ExpressionNode to be split on operators.
            if (checkExpr == "")
                temp = new ExpressionValue(null);
            else if (Regex.IsMatch(checkExpr, REGEXP_CHARVALUE))
                temp = new ExpressionValue(checkExpr);
            else if (Regex.IsMatch(checkExpr, REGEXP_STRINGVALUE))
                temp = new ExpressionStringValue(checkExpr);
            else if (Regex.IsMatch(checkExpr, REGEXP_NAMEDVALUE))
                temp = new ExpressionNamedValue(checkExpr);
            else if (Regex.IsMatch(checkExpr, REGEXP_DATEVALUE))
                temp = new ExpressionDateValue(checkExpr);
            else if (Regex.IsMatch(checkExpr, REGEXP_VALUE))
                temp = new ExpressionValue(checkExpr);
            else if (ExpressionNodeBase.IsInlineArrayDeclaration(checkExpr))
                temp = new ExpressionArrayNode(checkExpr);
            else
                temp = new ExpressionNode(checkExpr);
            temp.GetValueEvent += new GetGlobalValueDelegate(GetValue);
            for (int i = 0; i < pModifierPositions.Length; i++)
            {
                // Each modifier runs from its position to the next one, or to the end. For
                // "a.b[2]" with positions 1 and 3, the base is "a" and the modifiers are "b" and
                // "[2]", since a dot is dropped but a '[' is kept.
                int startPos = pModifierPositions[i] + 1;
                if (startPos > 0 && pExpression[startPos-1] == '[') startPos--;
                int checkLength = pExpression.Length - startPos;                
                if (i < pModifierPositions.Length - 1)
                    checkLength = pModifierPositions[i + 1] - startPos;
                temp.gModifiers.Add(new ExpressionModifier(pExpression.Substring(startPos, checkLength), new GetGlobalValueDelegate(GetValue)));
            }
            return temp;
        }

        /// <summary>
        /// Returns true when the text starts with '{' and that brace closes at the final '}'.
        /// </summary>
        public static bool IsInlineArrayDeclaration(string pExpression)
        {
            // If the depth returns to zero before the last character, the outer braces are
            // separate groups, so "{1}+{2}" is not an array while "{{1},{2}}" is. Braces inside
            // quoted text are counted as well.
            bool isarray = false;
            if (pExpression.StartsWith("{") && pExpression.EndsWith("}"))
            {
                isarray = true;
                int bcount = 0;
                int i = 0;                
                while(i < pExpression.Length)
                {
                    if (pExpression[i] == '{') bcount++;
                    else if (pExpression[i] == '}') bcount--;
                    if (bcount == 0 && i < pExpression.Length - 1) isarray = false;
                    i++;
                }
            }
            return isarray;
        }

        private static bool IsFunction(string pExpression)
        {
            const string FUNCTION_NAME_REGEX = "\\([^\\(\\)]*\\)";
            string tempExpr = pExpression;
            while (Regex.IsMatch(tempExpr, FUNCTION_NAME_REGEX))
            {
                if (tempExpr.IndexOf("(") == tempExpr.LastIndexOf("(") && 
                    tempExpr.IndexOf(")") == tempExpr.Length - 1)
                    return true;
                else tempExpr = Regex.Replace(tempExpr, FUNCTION_NAME_REGEX, ".");
            }
            return false;
        }

        /// <summary>
        /// Trims parentheses that span the whole expression string
        /// </summary>
        /// <param name="pExpression"></param>
        /// <returns></returns>
        private static string TrimOuterParentheses(string pExpression)
        {
            // The last character is left out of the scan. If the depth returns to zero before it,
            // the first '(' closes early and the text is kept, as in "(a)+(b)". Otherwise one pair
            // is removed and the test repeats, so "((a+b))" becomes "a+b". Parentheses inside
            // double-quoted text are not counted.
            if (pExpression.StartsWith("(") && 
                pExpression.EndsWith(")"))
            {
                int pcount = 0;
                bool inString = false;
                for (int i = 0; i < pExpression.Length - 1; i++)
                {
                    if (!inString)
                    {
                        if (pExpression[i] == '(') pcount++;
                        else if (pExpression[i] == ')') pcount--;
                    }
                    if (pExpression[i] == '"' && (i == 0 || pExpression[i - 1] != '\\')) inString = !inString;
                    if (pcount == 0) return pExpression;
                }
                return TrimOuterParentheses(pExpression.Substring(1, pExpression.Length - 2).Trim());
            }
            else return pExpression;
        }        
        
        public override string ToString()
        {
            return ToString(0);
        }
        
        // Same as ToString but indents for nesting.
        public virtual string ToString(int pIndent)        
        {
            // One line holding indentation, type name, source text, last result and either its
            // type name, the array length or "null", followed by each modifier two spaces deeper.
            string retval = string.Format("{0}{1} [{2}] -- {3} [{4}]", new string(' ', pIndent), GetType().Name, gExpression, gResult, gResult==null?"null":gResult is Array?"Length: "+((Array)gResult).Length:gResult.GetType().Name);
            foreach (ExpressionModifier mod in gModifiers)
            {                
                retval += "\r\n" + mod.ToString(pIndent + 2);
            }
            return retval;
        }
    }
}
