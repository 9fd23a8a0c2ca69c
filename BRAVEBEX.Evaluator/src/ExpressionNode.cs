/*
 * Splits an expression into operands joined by top-level operators and evaluates it by folding
 * those operands strictly left to right, with no operator precedence. The constructor scans the
 * text once and ignores operators inside parentheses, braces and quoted literals. It passes each
 * operand's text, with the positions of any index or member-access modifiers, to GetNode, which
 * may build a nested node of its own. Evaluate computes each operand, applies its modifiers, and
 * combines the values through Calculate, which dispatches to the typed arithmetic, logical and
 * comparison helpers. Each node keeps its last result, so ToString can print the evaluated tree.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Evaluator.Helpers;

namespace BRAVEBEX.Evaluator
{
    /// <summary>
    /// An expression node contains other nodes attached by operators. 
    /// This node also recursively traverses through the expression to
    /// create child nodes.
    /// 
    /// Example: Expression 1 + x * 3
    /// Creates a node with value (1 + x * 3)
    ///     and three child nodes with value (1), (x) and (3)
    /// </summary>
    public class ExpressionNode : ExpressionNodeBase
    {
        /// <summary>
        /// GetOperatorAtStart returns the first entry in this order that matches, so each
        /// two-character operator sits ahead of its one-character prefix. If "&lt;" were listed
        /// before "&lt;=", the text "a&lt;=b" would split into "&lt;" and "=" around an empty
        /// operand.
        /// </summary>
        protected string[] OPERATORS =
        {
            "==", "!=", "<>", ">=", "<=", "+", "-", "*", "/", "%", "^", "||", "|", "&&", "&", "<", ">", "=", "!"
        };

        // List of operands
        // Example : For expression "1 + a * 3"
        //  gOperands[0] = "1"
        //  gOperands[1] = "a"
        //  gOperands[2] = "3"
        private List<ExpressionNodeBase> gOperands;
        // List of operators
        // Example : For expression "1 + a * 3"
        //  gOperators[0] = "+"
        //  gOperators[1] = "*"
        private List<string> gOperators;

        
        /// <summary>
        /// Create an expression node for the specified expression.
        /// This constructor recursively scans through the expression
        /// to create child nodes.
        /// </summary>
        /// <param name="pExpression"></param>
        public ExpressionNode(string pExpression)
            : base(pExpression)
        {
            gOperands = new List<ExpressionNodeBase>();
            gOperators = new List<string>();

            // An operator splits the text only while parenthesisCount and bracesCount are both
            // zero and neither inString nor inChar is set.
            int bracesCount = 0;
            int parenthesisCount = 0;
            int bracketCount = 0;
            bool inString = false;
            bool inChar = false;
            // Start of the current operand in pExpression. It stays 0 until the first operator is
            // found, and the check after the loop depends on that.
            int operandCharPos = 0;
            string lastOperator = null;
            ExpressionNodeBase lastOperand = null;

            // Offsets where a top-level '[' or member-access '.' begins, relative to the start of
            // the current operand. GetNode cuts the operand at the first one and turns each into a
            // modifier. The list is renewed after every operator.
            List<int> modifierPositions = new List<int>();

            // A null expression skips parsing and leaves both lists empty, so Evaluate must not be
            // called on such a node. The static GetNode uses one only to hold the value callback.
            if (pExpression != null)
            {
                for (int i = 0; i < pExpression.Length; i++)
                {
                    if (!inString && !inChar)
                    {
                        if (pExpression[i] == '(') parenthesisCount++;
                        else if (pExpression[i] == ')') parenthesisCount--;
                        else if (pExpression[i] == '[')
                        {
                            bracketCount++;
                            // Only a '[' outside parentheses and braces starts an index modifier
                            // of this operand; a bracket inside them belongs to a nested
                            // expression that is parsed later.
                            if (parenthesisCount == 0 && bracesCount == 0)
                            {
                                if (operandCharPos == 0) modifierPositions.Add(i);
                                else modifierPositions.Add(i - operandCharPos);
                            }
                        }
                        else if (pExpression[i] == ']') bracketCount--;                        
                        else if (pExpression[i] == '{') bracesCount++;
                        else if (pExpression[i] == '}') bracesCount--;
                        else if (parenthesisCount == 0 && bracesCount == 0)
                        {
                            // A dot followed by a non-digit marks member access, as in "obj.Name",
                            // while a dot followed by a digit, as in "3.14", stays part of the
                            // number. A dot in the last position is not recorded.
                            if (pExpression[i] == '.' && i+1 < pExpression.Length && !char.IsDigit(pExpression[i+1])) //accounts for .net style member access ops
                            {
                                if (operandCharPos == 0) modifierPositions.Add(i);
                                else modifierPositions.Add(i - operandCharPos);
                            }
                            // The first listed operator that begins at i, if any, ends the current
                            // operand.
                            string op = GetOperatorAtStart(pExpression.Substring(i));
                            if (op != null)
                            {
                                // The operand is the text since the previous operator and may be
                                // empty, as before a leading "-" or "!" or between "&&" and "!" in
                                // "a && !b". GetNode turns empty text into an ExpressionValue
                                // holding null.
                                string operand = pExpression.Substring(operandCharPos, i - operandCharPos);
                                lastOperand = GetNode(operand, modifierPositions.ToArray());
                                gOperands.Add(lastOperand);
                                gOperators.Add(op);

                                lastOperator = op;
                                operandCharPos = i + op.Length;
                                // i is left on the operator's last character so the loop increment
                                // lands just after it. For "a>=b" the operator is found at 1,
                                // operandCharPos becomes 3, and scanning resumes at 3.
                                i = i + op.Length - 1;
                                modifierPositions = new List<int>();
                            }
                        }
                    }

                    // Literal state is updated after the operator test, so a quote only affects
                    // the characters after it. A quote preceded by a backslash does not toggle,
                    // and each kind of quote is ignored inside the other kind of literal.
                    if (!inChar && pExpression[i] == '"' && (i == 0 || pExpression[i - 1] != '\\')) inString = !inString;
                    else if (!inString && pExpression[i] == '\'' && (i == 0 || pExpression[i - 1] != '\\')) inChar = !inChar;
                }

                // Text with no top-level operator and no modifier is a single operand that GetNode
                // did not take as a literal, name or array. Handing it back to GetNode could build
                // another ExpressionNode for the same text and recurse without end, so it is
                // rejected. Non-null empty text also fails here, while null gives an empty node.
                if (operandCharPos == 0 && modifierPositions.Count == 0)
                    throw new Exception(string.Format("Invalid expression: {0}", pExpression));

                // The trailing operand completes the list, so for any non-null expression
                // gOperands holds one more entry than gOperators. Evaluate relies on this when it
                // reads gOperands[i + 1].
                gOperands.Add(GetNode(pExpression.Substring(operandCharPos), modifierPositions.ToArray()));
            }            
        }

        /// <summary>
        /// Returns the operator at the starting of the string
        /// 
        /// Examples: GetOperatorAtStart("== z") = "=="
        ///           GetOperatorAtStart("< z") = "<"
        /// </summary>
        /// <param name="pExpression"></param>
        /// <returns></returns>
        string GetOperatorAtStart(string pExpression)
        {
            // Returns null when no operator starts the text. Otherwise it returns the first match
            // in array order, so for "!= z" the "!=" entry, listed before "!", is returned.
            for (int i = 0; i < OPERATORS.Length; i++)
            {
                if (pExpression.StartsWith(OPERATORS[i]))
                {
                    return OPERATORS[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Calculate the result of the specified operand with the specified operator.
        /// </summary>
        /// <param name="pOperand1"></param>
        /// <param name="pOperand2"></param>
        /// <param name="pOperator"></param>
        /// <returns></returns>
        private object Calculate(object pOperand1, object pOperand2, string pOperator)
        {
            object retvalue = null;
            // Both operands arrive already evaluated, with modifiers applied. Every entry of
            // OPERATORS has a case below, so the default branch is reached only if an operator is
            // added to that table without a case here.
            switch (pOperator)
            {
                case "+" :
                    retvalue = GetSumValue(pOperand1, pOperand2);
                    break;
                case "-" :
                    retvalue = GetSubtractValue(pOperand1, pOperand2);
                    break;
                case "*" :
                    retvalue = GetMultiplyValue(pOperand1, pOperand2);
                    break;
                case "/" :
                    retvalue = GetDivideValue(pOperand1, pOperand2);
                    break;
                case "%":
                    retvalue = GetModulusValue(pOperand1, pOperand2);
                    break;
                case "^":
                    retvalue = Math.Pow(Convert.ToDouble(pOperand1), Convert.ToDouble(pOperand2));
                    break;
                // Both spellings share one helper, and the right operand was evaluated before this
                // call, so "||" and "&&" never short-circuit. An error in the right operand
                // surfaces even when the left value alone decides the result.
                case "|" :
                case "||" :
                    retvalue = GetOrValue(pOperand1, pOperand2);
                    break;
                case "&" :
                case "&&" :
                    retvalue = GetAndValue(pOperand1, pOperand2);
                    break;
                case ">":
                    // Comparison results come from the sign of GetCompareValue, where null sorts
                    // below any other value, so null < 5 is true and null == null is true. "=" and
                    // "<>" behave exactly like "==" and "!=".
                    retvalue = GetCompareValue(pOperand1, pOperand2) > 0;
                    break;
                case "<":
                    retvalue = GetCompareValue(pOperand1, pOperand2) < 0;
                    break;
                case ">=":
                    retvalue = GetCompareValue(pOperand1, pOperand2) >= 0;
                    break;
                case "<=":
                    retvalue = GetCompareValue(pOperand1, pOperand2) <= 0;
                    break;
                case "=":
                case "==":
                    retvalue = GetCompareValue(pOperand1, pOperand2) == 0;
                    break;
                case "<>":
                case "!=":
                    retvalue = GetCompareValue(pOperand1, pOperand2) != 0;
                    break;
                case "!":
                    // Unary case: the left operand, which is empty in "!a" and so null, is ignored
                    // and only the right one is negated.
                    retvalue = GetNegateValue(pOperand2);
                    break;
                default :
                    throw new Exception(string.Format("Invalid operator in expression: {0} [{1}]", pOperator, gExpression));

            }
            return retvalue;
        }

        /// <summary>
        /// Convert this node to string representation
        /// </summary>
        /// <param name="pIndent"></param>
        /// <returns></returns>
        public override string ToString(int pIndent)
        {
            // Each operand is printed two spaces deeper than this node, so nested nodes form an
            // indented tree showing the results of the latest Evaluate.
            string retval = base.ToString(pIndent);
            foreach(ExpressionNodeBase baseNode in gOperands)
                retval += "\r\n" + baseNode.ToString(pIndent + 2);
            return retval;
        }

        /// <summary>
        /// Evaluate this node and retrives the result
        /// </summary>
        /// <param name="pVariables"></param>
        /// <returns></returns>
        public override object Evaluate(SortedDictionary<string, object> pVariables)
        {
            // Folding is strictly left to right: for "1 + 2 * 3" the result starts at 1, becomes 3
            // after "+", then 9 after "*". Grouping is only possible with parentheses, which keep
            // their content inside one operand.
            gResult = gOperands[0].Evaluate(pVariables);
            // An operand's modifiers, such as an index or member access, transform its value in
            // list order before any operator sees it.
            if (gOperands[0].Modifiers != null && gOperands[0].Modifiers.Count > 0)
            {
                foreach (ExpressionModifier modifier in gOperands[0].Modifiers)
                    gResult = modifier.Evaluate(gResult, pVariables);
            }
            for (int i = 0; i < gOperators.Count; i++)
            {
                // The right operand is evaluated here whatever the operator, before Calculate
                // decides how it is used.
                object temp = gOperands[i + 1].Evaluate(pVariables);
                if (gOperands[i+1].Modifiers != null && gOperands[i+1].Modifiers.Count > 0)
                {
                    foreach (ExpressionModifier modifier in gOperands[i+1].Modifiers)
                        temp = modifier.Evaluate(temp, pVariables);
                }
                // A leading minus, as in "-a + 1", leaves an empty first operand: a number after it
                // is negated.
                if (i == 0 && gOperators[0] == "-" && gResult == null && gOperands[0] is ExpressionValue && (temp is int || temp is double))
                    gResult = 0;
                // A unary "!" after another operator applies to the operand that follows it first.
                if (gOperators[i] != "!" && i + 1 < gOperators.Count && gOperators[i + 1] == "!")
                {
                    // Example: "a && !b" has operands a, empty and b, with operators "&&" and "!".
                    // The empty operand evaluates to null, "!" negates b, and that result is
                    // combined with a by "&&". The extra i++ skips the consumed "!", so the loop
                    // does not negate b again and overwrite the result.
                    object negated = gOperands[i + 2].Evaluate(pVariables);
                    if (gOperands[i + 2].Modifiers != null && gOperands[i + 2].Modifiers.Count > 0)
                    {
                        foreach (ExpressionModifier modifier in gOperands[i + 2].Modifiers)
                            negated = modifier.Evaluate(negated, pVariables);
                    }
                    temp = Calculate(temp, negated, "!");
                    gResult = Calculate(gResult, temp, gOperators[i]);
                    i++;
                    continue;
                }
                gResult = Calculate(gResult, temp, gOperators[i]);
            }
            return gResult;
        }

        /// <summary>
        /// Return the operand1 value when operand2 is null and viceversa.
        /// Return null if both are null.
        /// Throws exception if the operand types can't be added.
        /// </summary>
        /// <param name="pOperand1"></param>
        /// <param name="pOperand2"></param>
        /// <returns></returns>
        public static object GetSumValue(object pOperand1, object pOperand2)
        {
            // Checks run in order and the first match wins. Null on either side returns the other
            // value unchanged, arrays go element by element, and a string on either side makes the
            // sum a concatenation with the other value's ToString. Because Evaluate folds left to
            // right, 1 + 2 + "x" gives "3x" while "x" + 1 + 2 gives "x12". An int with a double
            // gives a double, and a number added to a DateTime counts days, so 0.5 moves it
            // forward twelve hours.
            if (pOperand1 == null) return pOperand2;
            else if (pOperand2 == null) return pOperand1;
            else if (pOperand1 is Array && pOperand2 is Array) return GetSumValue((Array)pOperand1, (Array)pOperand2);
            else if (pOperand1 is Array) return GetSumValueArrayLeft((Array)pOperand1, pOperand2);
            else if (pOperand2 is Array) return GetSumValue(pOperand1, (Array)pOperand2);
            else if (pOperand1 is string) return (string)pOperand1 + pOperand2;
            else if (pOperand2 is string) return pOperand1 + (string)pOperand2;
            else if (pOperand1 is int && pOperand2 is int) return (int) pOperand1 + (int) pOperand2;
            else if (pOperand1 is int && pOperand2 is double) return (int)pOperand1 + (double)pOperand2;
            else if (pOperand1 is double && pOperand2 is int) return (double)pOperand1 + (int)pOperand2;
            else if (pOperand1 is double && pOperand2 is double) return (double)pOperand1 + (double)pOperand2;
            else if (pOperand1 is double && pOperand2 is double[]) return GetSumValue((double)pOperand1, (double[])pOperand2);
            else if (pOperand1 is Array && pOperand2 is Array) return GetSumValue((Array)pOperand1, (Array)pOperand2);                        
            else if (pOperand1 is DateTime && pOperand2 is int) return ((DateTime)pOperand1).AddDays((int)pOperand2);
            else if (pOperand1 is DateTime && pOperand2 is double) return ((DateTime)pOperand1).AddDays((double)pOperand2);
            else if (pOperand1 is string[] && pOperand2 is string) return GetSumValue((string[]) pOperand1, (string) pOperand2);
            else if (pOperand1 is string && pOperand2 is string[]) return GetSumValue((string[]) pOperand2, (string) pOperand1);
            else if (pOperand1 is string[] && pOperand2 is string[]) return GetSumValue((string[]) pOperand1, (string[]) pOperand2);
            else throw new Exception(string.Format("Can't add types {0} and {1}", pOperand1.GetType().ToString(), pOperand2.GetType().ToString()));
        }

        /// <summary>
        /// The scalar stays on the left of each element, and every pair goes back through
        /// GetSumValue, so strings, nulls and nested arrays follow the scalar rules. For example,
        /// "x" + {1, 2} gives "x1" and "x2".
        /// </summary>
        public static Array GetSumValue(object pOperand1, Array pOperand2)
        {
            object[] gResultTemp = new object[(pOperand2).Length];
            for (int i = 0; i < gResultTemp.Length; i++)
                gResultTemp.SetValue(GetSumValue(pOperand1, pOperand2.GetValue(i)), i);
            return ExpressionArrayNode.GetAutoCastedArray(gResultTemp);
        }

        /// <summary>
        /// Keeps each element on the left, so {1, 2} + "x" gives "1x" and "2x". Addition needs both
        /// this and the scalar-left overload because concatenation depends on order.
        /// </summary>
        private static Array GetSumValueArrayLeft(Array pOperand1, object pOperand2)
        {
            object[] gResultTemp = new object[pOperand1.Length];
            for (int i = 0; i < gResultTemp.Length; i++)
                gResultTemp.SetValue(GetSumValue(pOperand1.GetValue(i), pOperand2), i);
            return ExpressionArrayNode.GetAutoCastedArray(gResultTemp);
        }

        /// <summary>
        /// Appends the same string to each element of a new array; a null element contributes
        /// nothing, since C# string concatenation treats null as empty.
        /// </summary>
        public static string[] GetSumValue(string[] pOperand1, string pOperand2)
        {
            string[] gResultTemp = new string[pOperand1.Length];
            for (int i = 0; i < gResultTemp.Length; i++)
                gResultTemp[i] = pOperand1[i] + pOperand2;
            return gResultTemp;
        }
        /// <summary>
        /// Pairs elements by index; unequal lengths throw rather than padding or truncating.
        /// </summary>
        public static string[] GetSumValue(string[] pOperand1, string[] pOperand2)
        {
            if (pOperand1.Length == pOperand2.Length)
            {
                string[] gResultTemp = new string[pOperand1.Length];
                for (int i = 0; i < gResultTemp.Length; i++)
                    gResultTemp[i] = pOperand1[i] + pOperand2[i];
                return gResultTemp;
            }
            else throw new Exception("Arrays to add must have same dimensions");
        }

        public static double[] GetSumValue(double pOperand1, double[] pOperand2)
        {
            double[] gResultTemp = new double[(pOperand2).Length];
            for (int i = 0; i < gResultTemp.Length; i++)
                gResultTemp[i] = pOperand1 + pOperand2[i];
            return gResultTemp;
        }
        /// <summary>
        /// Adds arrays of equal Length element by element. Each pair recurses through GetSumValue,
        /// so mixed or nested element types follow the same rules as single values.
        /// </summary>
        public static Array GetSumValue(Array pOperand1, Array pOperand2)
        {
            object[] gResultTemp = new object[pOperand1.Length];
            if (pOperand1.Length == pOperand2.Length)
            {

                for (int i = 0; i < pOperand1.Length; i++)
                {
                    gResultTemp.SetValue(GetSumValue(pOperand1.GetValue(i), pOperand2.GetValue(i)), i);
                }                
                return ExpressionArrayNode.GetAutoCastedArray(gResultTemp);
            }
            else throw new Exception("Arrays to add must have same dimensions");
        }

        /// <summary>
        /// Return the operand1 value when operand2 is null and null if operand1 is null.
        /// Throws exception if either of the operand is not numeric
        /// </summary>
        /// <param name="pOperand1"></param>
        /// <param name="pOperand2"></param>
        /// <returns></returns>
        private object GetSubtractValue(object pOperand1, object pOperand2)
        {
            // Unlike addition, a null left value yields null rather than the negated right
            // operand; a leading minus is negated in Evaluate.
            if (pOperand1 == null) return null;
            else if (pOperand2 == null) return pOperand1;
            else if (pOperand1 is int && pOperand2 is int) return (int) pOperand1 - (int) pOperand2;
            else if (pOperand1 is int && pOperand2 is double) return (int)pOperand1 - (double)pOperand2;
            else if (pOperand1 is double && pOperand2 is int) return (double)pOperand1 - (int)pOperand2;
            else if (pOperand1 is double && pOperand2 is double) return (double)pOperand1 - (double)pOperand2;           
            else throw new Exception(string.Format("Can't subtract types {0} and {1}", pOperand1.GetType().ToString(), pOperand2.GetType().ToString()));
        }

        /// <summary>
        /// Return null if either operands are null.
        /// Throws exception if either of the operand is not numeric.
        /// </summary>
        /// <param name="pOperand1"></param>
        /// <param name="pOperand2"></param>
        /// <returns></returns>
        public static object GetMultiplyValue(object pOperand1, object pOperand2)
        {
            // Any null operand makes the product null, unlike addition. An array with a scalar on
            // either side goes to the scalar-first overload, which works because the product does
            // not depend on order, and two arrays multiply element by element. An int or float
            // with a double gives a double, while an int with a float matches no case and throws.
            if (pOperand1 == null || pOperand2 == null) return null;
            else if (pOperand1 is Array && pOperand2 is Array) return GetMultiplyValue((Array)pOperand1, (Array)pOperand2);
            else if (pOperand1 is Array) return GetMultiplyValue(pOperand2, (Array)pOperand1);
            else if (pOperand2 is Array) return GetMultiplyValue(pOperand1, (Array)pOperand2);
            else if (pOperand1 is int && pOperand2 is int) return (int) pOperand1 * (int) pOperand2;
            else if (pOperand1 is int && pOperand2 is double) return (int) pOperand1 * (double) pOperand2;
            else if (pOperand1 is double && pOperand2 is int) return (double) pOperand1 * (int) pOperand2;
            else if (pOperand1 is double && pOperand2 is float) return (double)pOperand1 * (float)pOperand2;
            else if (pOperand1 is float && pOperand2 is double) return (float)pOperand1 * (double)pOperand2;
            else if (pOperand1 is double && pOperand2 is double) return (double) pOperand1 * (double) pOperand2;            
            else if (pOperand1 is double && pOperand2 is double[]) return GetMultiplyValue((double) pOperand1, (double[]) pOperand2);
            else if (pOperand1 is double[] && pOperand2 is double) return GetMultiplyValue((double) pOperand2, (double[]) pOperand1);
            else if (pOperand1 is double[] && pOperand2 is double[]) return GetMultiplyValue((double[]) pOperand1, (double[]) pOperand2);
            else if (pOperand1 is int[] && pOperand2 is double[]) return GetMultiplyValue((int[]) pOperand1, (double[]) pOperand2);
            else if (pOperand1 is double[] && pOperand2 is int[]) return GetMultiplyValue((int[]) pOperand2, (double[]) pOperand1);            
            else throw new Exception(string.Format("Can't multiply types {0} and {1}", pOperand1.GetType().ToString(), pOperand2.GetType().ToString()));
        }

        /// <summary>
        /// Multiplies equal-length arrays pair by pair through GetMultiplyValue, so a null element
        /// yields a null entry and a nested array recurses.
        /// </summary>
        public static Array GetMultiplyValue(Array pOperand1, Array pOperand2)
        {
            object[] gResultTemp = new object[pOperand1.Length];
            if (pOperand1.Length == pOperand2.Length)
            {

                for (int i = 0; i < pOperand1.Length; i++)
                {
                    gResultTemp.SetValue(GetMultiplyValue(pOperand1.GetValue(i), pOperand2.GetValue(i)), i);
                }
                return ExpressionArrayNode.GetAutoCastedArray(gResultTemp);
            }
            else throw new Exception("Arrays to add must have same dimensions");
        }

        /// <summary>
        /// Every element is multiplied by the scalar through the object overload, so an element of
        /// an unsupported type throws there.
        /// </summary>
        public static Array GetMultiplyValue(object pOperand1, Array pOperand2)
        {
            object[] gResultTemp = new object[pOperand2.Length];
            for (int i = 0; i < gResultTemp.Length; i++)
                gResultTemp.SetValue(GetMultiplyValue(pOperand1, pOperand2.GetValue(i)), i);
            return ExpressionArrayNode.GetAutoCastedArray(gResultTemp);
        }

        public static double[] GetMultiplyValue(double pOperand1, double[] pOperand2)
        {
            double[] gResultTemp = new double[pOperand2.Length];
            for (int i = 0; i < gResultTemp.Length; i++)
                gResultTemp[i] = pOperand1 * pOperand2[i];
            return gResultTemp;
        }

        /// <summary>
        /// Element-wise product into a new array: {1, 2} and {3, 4} give {3, 8}.
        /// </summary>
        public static double[] GetMultiplyValue(double[] pOperand1, double[] pOperand2)
        {
            if (pOperand1.Length == pOperand2.Length)
            {
                double[] gResultTemp = new double[pOperand2.Length];
                for (int i = 0; i < gResultTemp.Length; i++)
                    gResultTemp[i] = pOperand1[i] * pOperand2[i];
                return gResultTemp;
            }
            else
            {
                throw new Exception("Arrays to be multiplied must have the same dimensions");
            }
        }

        /// <summary>
        /// Widens the ints to doubles so the double[] overload can pair them; that overload checks
        /// the lengths.
        /// </summary>
        public static double[] GetMultiplyValue(int[]pOperand1, double[] pOperand2)
        {
            double[] temp = new double[pOperand1.Length];
            for (int i = 0; i < temp.Length; i++) temp[i] = pOperand1[i];
            return GetMultiplyValue(temp, pOperand2); 
        }

        /// <summary>
        /// Return null if operand1 is null and operand1 if operand2 is null.
        /// Throws exception if either of the operand is not numeric.
        /// </summary>
        /// <param name="pOperand1"></param>
        /// <param name="pOperand2"></param>
        /// <returns></returns>
        public static object GetDivideValue(object pOperand1, object pOperand2)
        {
            // Two ints use integer division truncating toward zero, so 7 / 2 gives 3 and -7 / 2
            // gives -3, and an int zero divisor throws DivideByZeroException. When a double is
            // involved the result is a double, and dividing by zero gives infinity or NaN. A null
            // divisor returns the dividend unchanged.
            if (pOperand1 == null) return null;
            else if (pOperand2 == null) return pOperand1;
            else if (pOperand1 is int && pOperand2 is int) return (int) pOperand1 / (int) pOperand2;
            else if (pOperand1 is int && pOperand2 is double) return (int)pOperand1 / (double)pOperand2;
            else if (pOperand1 is double && pOperand2 is int) return (double)pOperand1 / (int)pOperand2;
            else if (pOperand1 is double && pOperand2 is double) return (double)pOperand1 / (double)pOperand2;
            else throw new Exception(string.Format("Can't divide types {0} and {1}", pOperand1.GetType().ToString(), pOperand2.GetType().ToString()));
        }

        private object GetAndValue(object pOperand1, object pOperand2)
        {
            // Null on either side gives null, and two bools combine logically. Any other pair is
            // converted with Convert.ToInt32 and combined bitwise, so 6 & 3 gives 2 and true & 3
            // gives 1. Doubles are rounded to the nearest int, with halves going to even, and text
            // that is not a number makes the conversion throw.
            if(pOperand1 == null || pOperand2 == null) return null;
            else if (pOperand1 is bool && pOperand2 is bool) return (bool) pOperand1 && (bool) pOperand2;
            else
            {
                int x = Convert.ToInt32(pOperand1);
                int y = Convert.ToInt32(pOperand2);
                return x & y;
            }
        }

        private object GetOrValue(object pOperand1, object pOperand2)
        {
            // Same rules as GetAndValue with OR in place of AND: 6 | 3 gives 7 and false | 4 gives
            // 4.
            if (pOperand1 == null || pOperand2 == null) return null;
            else if (pOperand1 is bool && pOperand2 is bool) return (bool)pOperand1 || (bool)pOperand2;
            else
            {
                int x = Convert.ToInt32(pOperand1);
                int y = Convert.ToInt32(pOperand2);
                return x | y;
            }
        }

        private object GetModulusValue(object pOperand1, object pOperand2)
        {
            // Only two ints are accepted. The remainder takes the sign of the dividend, so -7 % 3
            // gives -1, and a zero divisor throws DivideByZeroException.
            if (pOperand1 == null || pOperand2 == null) return null;
            else if (pOperand1 is int && pOperand2 is int) return (int)pOperand1 % (int)pOperand2;
            else throw new Exception(string.Format("Can't do a modulus on types {0} and {1}", pOperand1.GetType().ToString(), pOperand2.GetType().ToString()));
        }

        /// <summary>
        /// Negates the value of the boolean value.
        /// Throws exception if the value is not a boolean value
        /// </summary>
        /// <param name="pOperandValue"></param>
        /// <returns></returns>
        private bool GetNegateValue(object pOperandValue)
        {
            // Only a bool can be negated; null or a number throws rather than being treated as
            // false or complemented.
            if(!(pOperandValue is bool))
                throw new Exception(string.Format("The value {0} is not a boolean value. Can not negate", pOperandValue));
            return !((bool) pOperandValue);
        }

        /// <summary>
        /// Return whether the first object is larger, smaller or equal to the second object
        /// Throws an exception if the values are not comparable.
        /// </summary>
        /// <param name="pOperand1Value"></param>
        /// <param name="pOperand2Value"></param>
        /// <returns></returns>
        private int GetCompareValue(object pOperand1Value, object pOperand2Value)
        {
            // Null sorts below everything, and two nulls are equal. Values of one type use their
            // own CompareTo; otherwise the conversion in the branch below decides. So 5 == "5" is
            // true, "10" < 9 compares as strings and is true, and "abc" against an int throws from
            // Convert.ChangeType. Values that are not IComparable, such as arrays, throw.
            if (pOperand1Value == null && pOperand2Value == null) return 0;
            else if (pOperand1Value == null) return -1;
            else if (pOperand2Value == null) return 1;
            else if (pOperand1Value is IComparable && pOperand2Value is IComparable)
            {
                // When the types differ, the right value is converted to the left value's type, so
                // the left operand decides the comparison, except that an int is compared with a
                // double as a double.
                if (pOperand1Value.GetType().Equals(pOperand2Value.GetType()))
                    return ((IComparable)pOperand1Value).CompareTo(pOperand2Value);
                else if (pOperand1Value is int && pOperand2Value is double)
                    return ((double)(int)pOperand1Value).CompareTo((double)pOperand2Value);
                else
                    return ((IComparable)pOperand1Value).CompareTo(Convert.ChangeType(pOperand2Value, pOperand1Value.GetType()));
            }
            else throw new Exception(string.Format("Values {0} and {1} are not comparable", pOperand1Value, pOperand2Value));
        }
    }
}
