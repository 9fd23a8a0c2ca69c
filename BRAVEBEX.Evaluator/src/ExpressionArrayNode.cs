using System;
using System.Collections;
using System.Collections.Generic;

namespace BRAVEBEX.Evaluator
{
	/// <summary>
	/// Parses a bracketed list such as "[1, 2, 3]" into one child node per element, splitting only
	/// on top-level commas.
	/// </summary>
	public class ExpressionArrayNode : ExpressionNodeBase
	{
		private List<ExpressionNodeBase> gArrayElements;

		/// <summary>
		/// Creates a new ExpressionArrayNode instance at the root of an expression
		/// </summary>
		public ExpressionArrayNode(string pExpression)
			: base(pExpression)
		{
			gArrayElements = new List<ExpressionNodeBase>();
			bool open_quotes = false;
			bool open_apos = false;
			int open_parens = 0;

			// Starts at 1 to skip the opening bracket.
			int loc_prev_comma = 1;
			
			if (pExpression != null)
			{
				// The scan stops before the last two characters, so a comma there is never treated
				// as a separator; the closing bracket is cut off when the last element is taken.
				for (int i = 1; i < pExpression.Length - 2; i++)
				{
					if (!open_quotes && !open_apos)
					{
						//do not take account of misplaced parenthesis inside literal strings
						if (pExpression[i] == '(')
							open_parens++;
						else if (pExpression[i] == ')')
							open_parens--;
						else if (open_parens == 0)
						{
							//get inside the quotes only when the parens are symmetrical
							if (pExpression[i] == ',')
							{
								//get next expression element, and create its corresponding expressionnode
								string loc_expr = pExpression.Substring(loc_prev_comma, i - loc_prev_comma);
								// Each element is trimmed, so "[ 1 , 2 ]" yields nodes for "1" and
								// "2".
								this.gArrayElements.Add(GetNode(loc_expr.Trim(), GetValue));
								loc_prev_comma = i + 1;
							}

						}
					}

						
					//when finding the beginning of a new literal string, change the cutting flags
					//when an opening quote is found, and is not placed after an escape char
					if (pExpression[i] == '"' && (i == 0 || pExpression[i - 1] != '\\'))
						open_quotes = !open_quotes;
					else if (pExpression[i] == '\'' && (i == 0 || pExpression[i - 1] != '\\'))
						open_apos = !open_apos;
				}
				
				// For "[1, 2]" the last element runs from just after the comma to the character
				// before the closing bracket, giving "2".
				if (loc_prev_comma < pExpression.Length)
				{
					//get last element
					string loc_expr = pExpression.Substring(loc_prev_comma, pExpression.Length - loc_prev_comma - 1);
					this.gArrayElements.Add(GetNode(loc_expr.Trim(), GetValue));
				}
			}
		}

		/// <summary>
		/// This will evaluate this expression node and will return the resulting object in a un-generic way,
		/// so that a method can be found that takes a generic object type param
		/// rather than a typed T type param
		/// </summary>
		public override object Evaluate(SortedDictionary<string, object> pVariables)
		{
			object[] elements = new object[this.gArrayElements.Count];

			//evaluate each element
			for (int i = 0; i < this.gArrayElements.Count; i++)
			{
				elements[i] = this.gArrayElements[i].Evaluate(pVariables);
			}

			// Elements of one shared type become a typed array, so methods taking, for example,
			// string[] can bind.
			gResult = GetAutoCastedArray(elements);
			return gResult;
		}

		/// <summary>
		/// Returns a typed array when every element has the first element's exact type; otherwise
		/// the original object[] is returned. Null or empty input is returned unchanged.
		/// </summary>
		public static Array GetAutoCastedArray(object[] pValues)
		{
			if (pValues == null || pValues.Length == 0)
				return pValues;
			else
			{
				try
				{
					// A null first element forces object, which always falls through to object[].
					Type loc_array_type = pValues[0] == null ? typeof(object) : pValues[0].GetType();
					bool loc_valid = true;

					for (int i = 1; i < pValues.Length; i++)
					{
						if (pValues[i] != null && pValues[i].GetType() != loc_array_type)
						{
							loc_valid = false;
							break;
						}
						else if (pValues[i] == null && loc_array_type.IsValueType)
						{
							loc_valid = false;
							break;
						}
					}

					// Example: {1, 2} gives int[]; {1, "a"} or {1, null} stays object[].
					if (loc_valid && loc_array_type != typeof(object))
					{
						ArrayList loc_cast_args = new ArrayList(pValues);

						//convert the list to the member of an array
						return loc_cast_args.ToArray(loc_array_type);
					}
					else
						//just ignore type casting; the evaluating method accepts a general object[] according to the params keyword
						return pValues;
				}
				catch (Exception x)
				{
					throw x;
				}
			}
		}
		public override string ToString()
		{
			return base.ToString();
		}

	}
}
