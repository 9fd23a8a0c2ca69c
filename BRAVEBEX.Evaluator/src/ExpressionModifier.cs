/*
 * Parses and evaluates one member access applied to a parent value: a property or field name, a
 * method call with arguments, or a bracketed index. The constructor trims the text, tries the name
 * pattern and then the indexer pattern, and splits the argument text on top-level commas into
 * child nodes built by ExpressionNodeBase.GetNode. Evaluate evaluates those arguments and uses
 * reflection on the parent, reaching static members when the parent is a Type and instance members
 * otherwise. The last result is kept so ToString can print it with the argument tree.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Reflection;

namespace BRAVEBEX.Evaluator
{
	public class ExpressionModifier
	{
		#region Evaluation Methods

		#region Reg Expressions

		protected const string ARGUMENT_SEPARATOR = ",";
		/// <summary>
		/// Names start with a letter, '#' or '_' and may then contain digits; the parentheses
		/// group is what marks a method call.
		/// </summary>
		protected const string REGEXP_MODIFIER = @"^(?<FunctionName>[a-zA-Z#_][a-zA-Z0-9#_]*)\s*(?<MethodCall>\(\s*(?<Arguments>(.|\n)*)\s*\))?$";
		/// <summary>
		/// Tried only when the name pattern fails; the captured index text is split like method
		/// arguments, so [1, 2] gives two indices.
		/// </summary>
		protected const string REGEXP_INDEXER = @"^\[\s*(?<Index>.+)\s*\]$";

		#endregion

		private string gExpression;
		private string gFunctionName;
		private bool gIsMethodCall;
		private List<ExpressionNodeBase> gArguments;
		/// <summary>
		/// Last value produced by Evaluate, kept for ToString.
		/// </summary>
		private object gResult;
		private bool gIsIndexer;

		//<Constructors>

		/// <summary>
		/// Create a new function modifier based on an expression.
		/// Expression must not be null
		/// </summary>
		/// <param name="pExpression">The expression inside the braces.</param>
		public ExpressionModifier(string pExpression, GetGlobalValueDelegate pGetValueCallback)
		{
			gExpression = pExpression;
			if (gExpression != null)
				gExpression = gExpression.Trim();

			gArguments = new List<ExpressionNodeBase>();

			Match loc_match = Regex.Match(gExpression, REGEXP_MODIFIER, RegexOptions.Multiline);

			if (loc_match.Success)
			{
				gFunctionName = loc_match.Groups["FunctionName"].Value;
				// The group is non-empty only when parentheses follow the name, so Count() is a
				// call with no arguments while Count is a property or field read.
				gIsMethodCall = !string.IsNullOrEmpty(loc_match.Groups["MethodCall"].Value);
				string loc_args = loc_match.Groups["Arguments"].Value;
				this.ParseArguments(loc_args, pGetValueCallback);
			}
			else
			{
				loc_match = Regex.Match(gExpression, REGEXP_INDEXER, RegexOptions.Multiline);
				if (loc_match.Success)
				{
					// Indexers get the name Item and are told apart in Evaluate by gIsIndexer, not
					// by the name.
					gFunctionName = "Item";
					gIsIndexer = true;
					this.ParseArguments(loc_match.Groups["Index"].Value, pGetValueCallback);
				}
				else
					throw new Exception(string.Format("Expression '{0}' is not a valid function or property call", gExpression));
			}
		}

		private void ParseArguments(string pArguments, GetGlobalValueDelegate pGetValueCallback)
		{
			int open_parens = 0;
			bool open_quotes = false;
			bool open_apos = false;
			int open_curly = 0;

			// Commas split arguments only outside parentheses, braces and quotes, so a, f(b, c),
			// "x,y" yields three arguments.
			int loc_prev_comma = 0;

			if (!string.IsNullOrEmpty(pArguments))
			{
				for (int i = 0; i < pArguments.Length; i++)
				{

					if (!open_quotes && !open_apos)
					{
						//do not take account of misplaced parenthesis inside literal strings
						if (pArguments[i] == '(')
							open_parens++;
						else if (pArguments[i] == ')')
							open_parens--;
						else if (pArguments[i] == '{')
							open_curly++;
						else if (pArguments[i] == '}')
							open_curly--;
						else if (open_curly == 0 && open_parens == 0 && ARGUMENT_SEPARATOR.IndexOf(pArguments[i]) >= 0)
						{
							//get last 'element'
							gArguments.Add(ExpressionNodeBase.GetNode(pArguments.Substring(loc_prev_comma, i - loc_prev_comma).Trim(" \f\n\r\t\v".ToCharArray()), pGetValueCallback));
							loc_prev_comma = i + 1;
						}

					}

					//when finding a qutoation mark, open or close inside, 
					//but take into account scape characters
					if (!open_apos && pArguments[i] == '\"' && (i == 0 || pArguments[i - 1] != '\\'))
						open_quotes = !open_quotes;
					else if (!open_quotes && pArguments[i] == '\'' && (i == 0 || pArguments[i - 1] != '\\'))
						open_apos = !open_apos;
				}

				//evaluate last token <the only one if this is the only argument>
				gArguments.Add(ExpressionNodeBase.GetNode(pArguments.Substring(loc_prev_comma).Trim(" \f\n\r\t\v".ToCharArray()), pGetValueCallback));
			}
		}

		#endregion

		/// <summary>
		/// Gets the current function expression specified in the contructor
		/// </summary>
		public string Expression
		{
			get
			{
				return gExpression;
			}
		}

		/// <summary>
		/// Evaluate the chunked expressions
		/// </summary>
		/// <param name="pParentValue">The value the modifier is evaluated against.</param>
		/// <param name="pVariables">
		/// A variables collection used to find variables references inside the modifier
		/// </param>
		public object Evaluate(object pParentValue, SortedDictionary<string, object> pVariables)
		{
			if (pParentValue == null)
			{
				// A null parent yields null without evaluating any argument.
				gResult = null;
			}
			else
			{
				object[] loc_arguments = new object[gArguments.Count];

				for (int i = 0; i < loc_arguments.Length; i++)
					loc_arguments[i] = gArguments[i].Evaluate(pVariables);

				if (pParentValue is Type)
				{
					Type loc_type = (Type)pParentValue;

					// On a Type, a call goes to a public static method chosen by the default
					// binder from the arguments; otherwise a static field or property is read, and
					// any indexer arguments are not passed.
					if (gIsMethodCall)
						gResult = loc_type.InvokeMember(gFunctionName, BindingFlags.Static
							| BindingFlags.Public | BindingFlags.InvokeMethod, null, null,
							loc_arguments);
					else
						gResult = loc_type.InvokeMember(gFunctionName, BindingFlags.Static
							| BindingFlags.Public | BindingFlags.GetField | BindingFlags.GetProperty, null, null,
							null);
				}
				else
				{
					ParameterModifier[] loc_match_params = new ParameterModifier[1];

					if (loc_arguments.Length > 0)
						loc_match_params[0] = new ParameterModifier(loc_arguments.Length);

					Type loc_type = pParentValue.GetType();
					Type[] loc_args_types = new Type[loc_arguments.Length];

					for (int i = 0; i < loc_args_types.Length; i++)
					{
						// Null arguments are looked up as object, so a method whose parameter only
						// takes a narrower type is not found by this lookup.
						loc_args_types[i] = loc_arguments[i] == null ? typeof(object) : loc_arguments[i].GetType();
						loc_match_params[0][i] = false;
					}
					if (gIsMethodCall)
					{
						MethodInfo loc_method = loc_type.GetMethod(gFunctionName, BindingFlags.Instance |
							BindingFlags.Public | BindingFlags.InvokeMethod, null, loc_args_types,
							loc_match_params);

						//a direct match was found
						if (loc_method != null)
						{
							gResult = loc_method.Invoke(pParentValue, loc_arguments);
						}
						else
						{
							//was there an implicit match to be found?
							loc_args_types = new Type[1]; Array loc_cast_args = ExpressionArrayNode.GetAutoCastedArray(loc_arguments); loc_args_types[0] = loc_cast_args.GetType();
							loc_method = loc_type.GetMethod(gFunctionName, BindingFlags.Instance |
								BindingFlags.Public | BindingFlags.InvokeMethod, null, loc_args_types,
								loc_match_params);

							//a direct implicit match was found
							if (loc_method != null)
							{
								gResult = loc_method.Invoke(pParentValue, new object[] { ExpressionArrayNode.GetAutoCastedArray(loc_arguments) });
							}

							// If the typed array found nothing, a single object[] parameter is
							// tried with the raw argument array.
							if (loc_method == null && loc_args_types[0] != typeof(object[]))
							{
								loc_args_types[0] = typeof(object[]);
								loc_method = loc_type.GetMethod(gFunctionName, BindingFlags.Instance |
									BindingFlags.Public | BindingFlags.InvokeMethod, null, loc_args_types,
									loc_match_params);

								if (loc_method != null)
									gResult = loc_method.Invoke(pParentValue, new object[] { loc_arguments });
							}

							if (loc_method == null)
								gResult = null;
						}

					}
					else if (gIsIndexer)
					{
						// Arrays use GetValue, strings use get_Chars, so "abc"[1] gives the char
						// b, and other types use a member named Item.
						if (pParentValue is Array)
							gResult = loc_type.InvokeMember("GetValue", BindingFlags.Instance |
								BindingFlags.Public | BindingFlags.InvokeMethod, null, pParentValue, loc_arguments);
						else if (pParentValue is string)
							gResult = loc_type.InvokeMember("get_Chars", BindingFlags.Instance |
								BindingFlags.Public | BindingFlags.InvokeMethod, null, pParentValue, loc_arguments);
						else
							gResult = loc_type.InvokeMember("Item", BindingFlags.Instance |
								BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, pParentValue, loc_arguments);
					}
					else
					{
						//if it is not a method, it may be a property
						PropertyInfo loc_prop = loc_type.GetProperty(gFunctionName);
						// Without parentheses there are no arguments, so the property is read
						// without index values; a property takes precedence over a field of the
						// same name.
						FieldInfo loc_field = loc_type.GetField(gFunctionName);

						if (loc_prop != null)
							gResult = loc_prop.GetValue(pParentValue, loc_arguments);
						else if (loc_field != null)
							gResult = loc_field.GetValue(pParentValue);
						else
							throw new Exception(string.Format("Property or Field named {0} was not found in type {1}", gFunctionName, loc_type));
					}
				}
			}

			return gResult;
		}

		private Type GetArrayType(object[] vArgumentValues)
		{
			// Decides from the first value only: string, char, int and double map to their array
			// types, and null, empty or anything else gives object[].
			if (vArgumentValues == null || vArgumentValues.Length == 0)
				return typeof(object[]);
			else if (vArgumentValues[0] is string)
				return typeof(string[]);
			else if (vArgumentValues[0] is char)
				return typeof(char[]);
			else if (vArgumentValues[0] is int)
				return typeof(int[]);
			else if (vArgumentValues[0] is double)
				return typeof(double[]);
			else
				return typeof(object[]);
		}

		public override string ToString()
		{
			return ToString(0);
		}

		public string ToString(int pIndent)
		{
			// Each argument node is printed on its own line, indented two spaces more than this
			// one.
			string loc_ret = (new string(' ', pIndent)) + this.GetType().Name + " [" + gExpression + @"] -- " + string.Format("{0}", gResult);
			foreach (ExpressionNodeBase loc_node in gArguments)
				loc_ret += "\r\n" + loc_node.ToString(pIndent + 2);

			return loc_ret;
		}

	}

}
