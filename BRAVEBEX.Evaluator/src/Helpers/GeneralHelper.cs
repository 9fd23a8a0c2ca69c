/*
 * Gives an ExpressionEvaluator a set of helper functions: conditional choice, array building and
 * aggregation, lenient type conversion, builders that emit nested IIF or SQL CASE text, dictionary
 * lookup, environment and folder listing, and INI file access. The EvaluateForeach overloads and
 * FilterArray run an expression once per element. Before each Evaluator.Evaluate call they write
 * the element into the evaluator's shared Variables dictionary, as Value, ValueIndex, LastValue or
 * Value0, Value1 and so on. The aggregates hand the arithmetic to ExpressionNode and treat DBNull
 * as a missing value. GetDynamicIifExpressionFromDataTable flattens table rows into a from/to list
 * and passes it to GetDynamicMappingExpression. The nested IniParser loads a whole file into
 * memory, and SaveSettings writes all of it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;

namespace BRAVEBEX.Evaluator.Helpers
{
	public class GeneralHelper : EvaluatorHelperBase
	{
		public GeneralHelper(ExpressionEvaluator pEvaluator) : base(pEvaluator)
		{
		}

		/// <summary>
		/// Both values are computed by the caller before the call, so an argument that fails or has
		/// side effects does so whatever pTestValue is.
		/// </summary>
		public object Iif(bool pTestValue, object pTrueValue, object pFalseValue)
		{
			return (pTestValue ? pTrueValue : pFalseValue);
		}

		/// <summary>
		/// The element type comes from GetArrayElementType, so (1, 2) gives an int[] while (1, "a")
		/// or (1, null) gives an object[]; no arguments give an empty object[].
		/// </summary>
		public Array ToArray(params object[] pInputValues)
		{
			Array lReturnArray = Array.CreateInstance(GetArrayElementType(pInputValues), pInputValues.Length);

			for(int lRowIndex = 0; lRowIndex < pInputValues.Length; lRowIndex++)
				lReturnArray.SetValue(pInputValues.GetValue(lRowIndex),  lRowIndex);

			return lReturnArray;
		}

		/// <summary>
		/// Returns typeof(object) as soon as any element's type differs from the first; a null
		/// element has no type, so it also gives typeof(object).
		/// </summary>
		private Type GetArrayElementType(Array pArray)
		{
			Type lArrayElementType = typeof(object);

			if(pArray.Length > 0)
			{
				lArrayElementType = pArray.GetValue(0)?.GetType() ?? typeof(object);

				for(int lRowIndex = 0; lRowIndex < pArray.Length; lRowIndex++)
				{
					if(pArray.GetValue(lRowIndex)?.GetType() != lArrayElementType)
						lArrayElementType = typeof(object);
				}
			}

			return lArrayElementType;
		}

		/// <summary>
		/// Returns one result per element, in order, as an object[]. Value and ValueIndex are set
		/// for each element and put back afterwards, so an expression that itself calls
		/// EvaluateForeach gets the outer loop's values again once the inner call returns.
		/// </summary>
		public Array EvaluateForeach(Array pArray, string pExpression)
		{
			object[] lArray = new object[pArray.Length];

			for(int lRowIndex = 0; lRowIndex < pArray.Length; lRowIndex++)
			{
				// The caller's values are read on every pass, and each pass restores them at its
				// end, so every pass saves the same caller values. A key that was absent is
				// restored as null, so after the call it exists with a null value.
				object lOriginalValue = (Evaluator.Variables.ContainsKey("Value") ? Evaluator.Variables["Value"] : null);
				object lOriginalValueIndex = (Evaluator.Variables.ContainsKey("ValueIndex") ? Evaluator.Variables["ValueIndex"] : null);
				Evaluator.Variables["Value"] = pArray.GetValue(lRowIndex);
				Evaluator.Variables["ValueIndex"] = lRowIndex;

				lArray[lRowIndex] = Evaluator.Evaluate(pExpression);

				Evaluator.Variables["Value"] = lOriginalValue;
				Evaluator.Variables["ValueIndex"] = lOriginalValueIndex;
			}

			return lArray;
		}

		/// <summary>
		/// Same per-element Value and ValueIndex handling as the Array overload, reading elements
		/// through the list indexer.
		/// </summary>
		public Array EvaluateForeach(IList pList, string pExpression)
		{
			object[] lArray = new object[pList.Count];

			for(int lRowIndex = 0; lRowIndex < pList.Count; lRowIndex++)
			{
				object lOriginalValue = (Evaluator.Variables.ContainsKey("Value") ? Evaluator.Variables["Value"] : null);
				object lOriginalValueIndex = (Evaluator.Variables.ContainsKey("ValueIndex") ? Evaluator.Variables["ValueIndex"] : null);
				Evaluator.Variables["Value"] = pList[lRowIndex];
				Evaluator.Variables["ValueIndex"] = lRowIndex;

				lArray[lRowIndex] = Evaluator.Evaluate(pExpression);

				Evaluator.Variables["Value"] = lOriginalValue;
				Evaluator.Variables["ValueIndex"] = lOriginalValueIndex;
			}

			return lArray;
		}

		/// <summary>
		/// ICollection has no indexer, so elements come in enumeration order and lIndex counts them
		/// both to fill the result and to set ValueIndex.
		/// </summary>
		public Array EvaluateForeach(ICollection pCollection, string pExpression)
		{
			object[] lArray = new object[pCollection.Count];
			int lIndex = 0;

			foreach(object lValue in pCollection)
			{
				object lOriginalValue = (Evaluator.Variables.ContainsKey("Value") ? Evaluator.Variables["Value"] : null);
				object lOriginalValueIndex = (Evaluator.Variables.ContainsKey("ValueIndex") ? Evaluator.Variables["ValueIndex"] : null);
				Evaluator.Variables["Value"] = lValue;
				Evaluator.Variables["ValueIndex"] = lIndex;

				lArray[lIndex++] = Evaluator.Evaluate(pExpression);

				Evaluator.Variables["Value"] = lOriginalValue;
				Evaluator.Variables["ValueIndex"] = lOriginalValueIndex;
			}

			return lArray;
		}

		/// <summary>
		/// Builds a DataTable named DSTable with one row per element of pArray. pColumnNames,
		/// pDataTypeNames and pExpressionArray are matched by position: column i of each row holds
		/// the result of pExpressionArray[i], evaluated with Value and ValueIndex set to that
		/// element.
		/// </summary>
		public DataTable EvaluateForeachToDataTable(Array pArray, string[] pColumnNames, string[] pDataTypeNames, string[] pExpressionArray) 
		{
			DataTable lDataTable = new DataTable("DSTable");
			try
			{
				// Type names get the System. prefix, so Int32 becomes System.Int32 and String
				// becomes System.String.
				for(int lIndex = 0; lIndex < pColumnNames.Length; lIndex++)
				{
					lDataTable.Columns.Add(pColumnNames[lIndex], Type.GetType("System." + pDataTypeNames[lIndex]));
				}

				for(int lRowIndex = 0; lRowIndex < pArray.Length; lRowIndex++)
				{
					DataRow lDataRow = lDataTable.NewRow();
					object lOriginalValue = (Evaluator.Variables.ContainsKey("Value") ? Evaluator.Variables["Value"] : null);
					// LastValue is saved as well because the column loop overwrites it with each
					// column's result, letting column i read the value computed for column i-1 of
					// the same row. It is put back after each row, so the first column of every
					// row sees the caller's LastValue.
					object lOriginalLastValue = (Evaluator.Variables.ContainsKey("LastValue") ? Evaluator.Variables["LastValue"] : null);
					object lOriginalValueIndex = (Evaluator.Variables.ContainsKey("ValueIndex") ? Evaluator.Variables["ValueIndex"] : null);
					Evaluator.Variables["Value"] = pArray.GetValue(lRowIndex);
					Evaluator.Variables["ValueIndex"] = lRowIndex;

					for(int lIndex = 0; lIndex < pColumnNames.Length; lIndex++)
					{
						string lExpression = pExpressionArray[lIndex];

						// Evaluate the value
						object lValue = Evaluator.Evaluate(lExpression);

						// Keep track of last value used so we don't need to evaluate it again in the next expression
						Evaluator.Variables["LastValue"] = lValue;

						// Convert null value to DBNull
						if(lValue == null)
							lValue = DBNull.Value;

						// Add value to datarow
						lDataRow[pColumnNames[lIndex]] = lValue;
					}

					lDataTable.Rows.Add(lDataRow);

					Evaluator.Variables["Value"] = lOriginalValue;
					Evaluator.Variables["LastValue"] = lOriginalLastValue;
					Evaluator.Variables["ValueIndex"] = lOriginalValueIndex;
				}
			}
			catch(Exception) {}

			// Any exception, such as an index past the end of a shorter parallel array, ends the
			// work silently. The table comes back with only the columns and rows added before the
			// failure, and a failure inside the row loop leaves Value, ValueIndex and LastValue
			// holding that row's values.
			return lDataTable;
		}

		/// <summary>
		/// Walks several parallel arrays at once: on pass i, Value0 is element i of the first
		/// argument, Value1 is element i of the second, and so on. The first argument sets the
		/// result length, so every argument must be an array at least that long. For inputs {1, 2}
		/// and {10, 20}, the second pass sees Value0 = 2 and Value1 = 20. The ValueN variables are
		/// not restored, so the last pass's values stay in Variables.
		/// </summary>
		public Array EvaluateForeach(string pExpression, params object[] pArray)
		{
			Array lFirstArray = pArray[0] as Array;
			object[] lArray = new object[lFirstArray.Length];

			for(int lArrayIndex = 0; lArrayIndex < lFirstArray.Length; lArrayIndex++)
			{
				for(int lParameterIndex = 0; lParameterIndex < pArray.Length; lParameterIndex++)
				{
					Array lOtherArray = pArray[lParameterIndex] as Array;
					Evaluator.Variables["Value" + lParameterIndex.ToString()] = lOtherArray.GetValue(lArrayIndex);
				}

				lArray[lArrayIndex] = Evaluator.Evaluate(pExpression);
			}

			return lArray;
		}

		/// <summary>
		/// Keeps, in their original order, the elements for which pCriterionExpression returns the
		/// boolean true when evaluated with Value set to the element. Any other result, including
		/// null or a non-boolean, drops the element.
		/// </summary>
		public string[] FilterArray(string pCriterionExpression, string[] pArray)
		{
			List<string> lResultList = new List<string>();

			for(int lArrayIndex = 0; lArrayIndex < pArray.Length; lArrayIndex++)
			{
				object lOriginalValue = (Evaluator.Variables.ContainsKey("Value") ? Evaluator.Variables["Value"] : null);
				Evaluator.Variables["Value"] = pArray[lArrayIndex];

				object lResult = Evaluator.Evaluate(pCriterionExpression);

				if(lResult is bool && (bool) lResult)
					lResultList.Add(pArray[lArrayIndex]);

				Evaluator.Variables["Value"] = lOriginalValue;
			}

			return lResultList.ToArray();
		}

		public double[] Max(double[] pValueArray, double pValue)
		{
			return Max(pValue, pValueArray);
		}
		/// <summary>
		/// Clamps each element from below: Max(0, {-2, 5}) gives {0, 5}. The result is a new array
		/// and pValueArray is not changed; the (array, value) overload only swaps its arguments
		/// into this one.
		/// </summary>
		public double[] Max(double pValue, double[] pValueArray)
		{
			double[] lArray = new double[pValueArray.Length];

			for(int lArrayIndex = 0; lArrayIndex < pValueArray.Length; lArrayIndex++)
			{
				lArray[lArrayIndex] = Math.Max(pValue, pValueArray[lArrayIndex]);
			}

			return lArray;
		}

		/// <summary>
		/// Returns the largest element by IComparable.CompareTo, and an empty array gives null. For
		/// {3, 7, 5} the running value goes 3, 7, 7. Elements of different types, such as an int
		/// and a double, can make CompareTo throw.
		/// </summary>
		public object Max(Array pArray)
		{
			object lReturnValue = null;

			foreach(object lValue in pArray)
			{
				// The first non-null element seeds the result, so leading nulls are skipped; an
				// element that is not IComparable can become the result only this way.
				if(lReturnValue == null)
					lReturnValue = lValue;
				if(lValue is IComparable)
					lReturnValue = (((IComparable) lValue).CompareTo(lReturnValue) > 0 ? lValue : lReturnValue);
			}

			return lReturnValue;
		}

		public double[] Min(double[] pValueArray, double pValue)
		{
			return Min(pValue, pValueArray);
		}
		/// <summary>
		/// Clamps each element from above: Min(10, {4, 12}) gives {4, 10}.
		/// </summary>
		public double[] Min(double pValue, double[] pValueArray)
		{
			double[] lArray = new double[pValueArray.Length];

			for(int lArrayIndex = 0; lArrayIndex < pValueArray.Length; lArrayIndex++)
			{
				lArray[lArrayIndex] = Math.Min(pValue, pValueArray[lArrayIndex]);
			}

			return lArray;
		}

		/// <summary>
		/// Mirrors Max(Array) with the comparison reversed; an empty array gives null.
		/// </summary>
		public object Min(Array pArray)
		{
			object lReturnValue = null;

			foreach(object lValue in pArray)
			{
				if(lReturnValue == null)
					lReturnValue = lValue;
				if(lValue is IComparable)
					lReturnValue = (((IComparable) lValue).CompareTo(lReturnValue) < 0 ? lValue : lReturnValue);
			}

			return lReturnValue;
		}

		/// <summary>
		/// Only boxed numeric values are added and counted, so {2.0, 4, "x"} gives 6 / 2. An empty
		/// array gives NaN rather than null.
		/// </summary>
		public object Avg(Array pArray)
		{
			double lSum = 0;
			int lCount = 0;
			// A null pArray fails inside the try when it is enumerated, so the method returns null
			// in that case.
			try
			{
				foreach(object lValue in pArray)
					if(lValue is double || lValue is float || lValue is int || lValue is long || lValue is short || lValue is decimal)
					{
						lSum += Convert.ToDouble(lValue);
						lCount++;
					}

				return (lSum / lCount);
			}
			catch 
			{
				return null;
			}
		}

		/// <summary>
		/// Adds elements left to right through ExpressionNode.GetSumValue, so the result type is
		/// whatever that method gives for the operand types. DBNull entries are skipped. An array
		/// that is empty or holds only DBNull gives null, and a single remaining element is
		/// returned unchanged.
		/// </summary>
		public object Sum(Array pArray)
		{
			if(pArray == null)
				return null;

			object lReturnValue = null;
			for(int lRowIndex = 0; lRowIndex < pArray.Length; lRowIndex++)
			{
				object lValue = pArray.GetValue(lRowIndex);

				// Ignore nulls in calculations
				if(lValue != DBNull.Value)
				{
					if(lReturnValue == null)
						lReturnValue = lValue;
					else
						lReturnValue = ExpressionNode.GetSumValue(lReturnValue, lValue);
				}
			}

			return lReturnValue;
		}

		/// <summary>
		/// Unlike Sum, one DBNull anywhere makes the whole product DBNull. Otherwise elements are
		/// folded left to right through ExpressionNode.GetMultiplyValue; an empty array gives null,
		/// and a single element is returned as is.
		/// </summary>
		public object Multiply(Array pArray)
		{
			if(pArray == null)
				return null;

			// Return DBnull if one of the values are DBNull
			foreach(var lCurrentValue in pArray)
				if(lCurrentValue is DBNull)
					return DBNull.Value;

			object lReturnValue = null;
			for(int lIndex = 0; lIndex < pArray.Length; lIndex++)
			{
				if(lIndex == 0)
					lReturnValue = pArray.GetValue(lIndex);
				else
					lReturnValue = ExpressionNode.GetMultiplyValue(lReturnValue, pArray.GetValue(lIndex));
			}

			return lReturnValue;
		}

		/// <summary>
		/// DBNull on either side gives DBNull before ExpressionNode.GetDivideValue is reached, so
		/// that method never receives DBNull from here.
		/// </summary>
		public object Divide(object pNumerator, object pDenominator)
		{
			if(pNumerator is DBNull || pDenominator is DBNull)
				return DBNull.Value;
			return ExpressionNode.GetDivideValue(pNumerator, pDenominator);
			
		}

		/// <summary>
		/// Both null and DBNull count as missing: IsNull(DBNull.Value, 0) gives 0, and IsNull(5, 0)
		/// gives 5.
		/// </summary>
		public object IsNull(object pTestValue, object pReturnIfIsNullValue)
		{
			return ((pTestValue != null && (!(pTestValue is DBNull))) ? pTestValue : pReturnIfIsNullValue);
		}

		public bool IsNull(object pTestValue)
		{
			return (pTestValue == null || pTestValue is DBNull);
		}

		public int? ToInt(object pValue)
		{
			return ToInt(pValue, null);
		}

		/// <summary>
		/// Parses the value's text in the current culture with NumberStyles.Float, which accepts a
		/// decimal point only when the fraction is zero. In a culture using '.', "12.0" gives 12
		/// but "12.5" fails. A double that fails the parse falls back to Convert.ToInt32, which
		/// rounds half to even (12.5 gives 12, 13.5 gives 14) and throws OverflowException outside
		/// the int range. Any other failure returns pValueOnError.
		/// </summary>
		public int? ToInt(object pValue, int? pValueOnError)
		{
			if (pValue == null)
				return pValueOnError;

			if(int.TryParse(pValue.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out int lResult))
			{
				return lResult;
			}
			else
			{
				if(pValue is double)
					return Convert.ToInt32(pValue);

				return pValueOnError;
			}
		}

		/// <summary>
		/// A Guid is returned as is and a string is parsed, so a malformed string throws from the
		/// Guid constructor. Null gives Guid.Empty, and any other type throws with the value and
		/// its type name in the message.
		/// </summary>
		public Guid ToGuid(object pValue)
		{
			if(pValue is Guid)
				return (Guid) pValue;
			else if(pValue is string)
				return new Guid((string) pValue);
			if(pValue == null)
				return Guid.Empty;
			else
				throw new Exception(String.Format("Unable to convert {0} [{1}] to Guid", (pValue), pValue.GetType().FullName));
		}

		public double ToDouble(object pValue)
		{
			return ToDouble(pValue, 0);
		}

		/// <summary>
		/// Tries the current culture first, then retries with every comma turned into the invariant
		/// '.' separator. In a culture using '.', "1,5" fails the first parse, because
		/// NumberStyles.Float allows no group separators, and succeeds as 1.5 on the second. Null,
		/// or text that fails both parses, gives pValueOnError, which the one-argument overload
		/// sets to 0.
		/// </summary>
		public double ToDouble(object pValue, double pValueOnError)
		{
			double lReturnValue = 0;

			if (pValue == null)
				return pValueOnError;

			if(double.TryParse(pValue.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out lReturnValue))
			{
				return lReturnValue;
			}
			else
			{
				string lDoubleString = pValue.ToString().Replace(",", CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
				if(double.TryParse(lDoubleString, NumberStyles.Float, CultureInfo.InvariantCulture, out lReturnValue))
				{
					return lReturnValue;
				}
				else
				return pValueOnError;
			}
		}

		/// <summary>
		/// The double result is narrowed to float, so precision beyond about seven digits is lost
		/// and magnitudes above the float range become infinity.
		/// </summary>
		public float ToSingle(object pValue)
		{
			return (float) ToDouble(pValue, 0);
		}

		public float ToSingle(object pValue, double pValueOnError)
		{
			return (float) ToDouble(pValue, pValueOnError);
		}

		/// <summary>
		/// Each element is cast, not converted: null stays null, and any non-string element throws
		/// InvalidCastException.
		/// </summary>
		public string[] ToStringArray(Object[] pObjectArray)
		{
			String[] lStringArray = new String[pObjectArray.Length];

			for(int lIndex = 0; lIndex < pObjectArray.Length; lIndex++)
				lStringArray[lIndex] = (String) pObjectArray[lIndex];

			return lStringArray;
		}

		#region Object mapping functions

		/// <summary>
		/// Returns a nested IIF expression that maps the values of pFieldName according to pMapDefinitionArray
		/// </summary>
		/// <param name="pMapDefinitionArray">Pairs of from and to values, optionally followed by an else value</param>
		/// <param name="pFieldName">Name of the field to test</param>
		/// <param name="pAddQuotes">Whether to quote the values</param>
		public string GetDynamicMappingExpression(object[] pMapDefinitionArray, string pFieldName, bool pAddQuotes)
		{
			return GetDynamicMappingExpression(pMapDefinitionArray, pFieldName, pAddQuotes, pAddQuotes, pAddQuotes);
		}
		/// <summary>
		/// Worked example with all quotes on: {1, "A", 2, "B", "X"} for field F gives IIF([F] =
		/// '1', 'A', IIF([F] = '2', 'B', 'X')), and {1, "A"} gives IIF([F] = '1', 'A', [F]). The
		/// three flags quote the from values, the to values and the else value separately. An empty
		/// array has no last element and throws.
		/// </summary>
		public string GetDynamicMappingExpression(object[] pMapDefinitionArray, string pFieldName, bool pAddFromQuotes, bool pAddToQuotes, bool pElseAddQuotes)
		{
			string lFromStringSign = (pAddFromQuotes ? "'" : "");
			string lToStringSign = (pAddToQuotes ? "'" : "");
			string lElseStringSign = (pElseAddQuotes ? "'" : "");

			string lSqlMapExpression = "";
			int lBracketCount = 0;
			object lFromValue = null;
			object lToValue = null;
			// An odd array length means the last entry is the else value. With an even length, the
			// field itself is used, unquoted.
			object lElseValue = pMapDefinitionArray[pMapDefinitionArray.Length-1];

			// If no else value is given, the input field is the return value
			if(pMapDefinitionArray.Length % 2 == 0) 
			{
				lElseValue = "[" + pFieldName + "]";
				lElseStringSign = "";
			}

			// The bound Length - 1 with a step of 2 reads only complete pairs. With an odd length
			// the trailing else value is never taken as a from value, and with an even length the
			// last pair is still read.
			for(int lIndex = 0; lIndex < pMapDefinitionArray.Length - 1; lIndex+= 2)
			{
				lFromValue = pMapDefinitionArray[lIndex];
				lToValue = pMapDefinitionArray[lIndex+1];

				// Pairs with a null target are left out and add no closing bracket.
				if(!(lToValue == null))
				{
					lSqlMapExpression += "IIF([" + pFieldName + "] = " + lFromStringSign + lFromValue.ToString() + lFromStringSign + ", " + lToStringSign + lToValue.ToString() + lToStringSign + ", ";
					lBracketCount++;
				}
			}
			lSqlMapExpression += lElseStringSign + lElseValue.ToString() + lElseStringSign + "";
			// One closing bracket is added per IIF written above.
			lSqlMapExpression += "".PadRight(lBracketCount, ')');

			return lSqlMapExpression;
		}

		/// <summary>
		/// Like GetDynamicMappingExpression, but each pair is a ready-made condition and result,
		/// inserted without quoting: {"[A] &gt; 1", "'big'", "'small'"} gives IIF([A] &gt; 1,
		/// 'big', 'small'). With an even length the else part is empty, leaving nothing after the
		/// last comma. Pairs with a null result are left out.
		/// </summary>
		public string GetDynamicIifExpression(object[] pMapDefinitionArray)
		{
			string lIifExpression = "";
			int lBracketCount = 0;
			object lFromValue = null;
			object lToValue = null;
			object lElseValue = pMapDefinitionArray[pMapDefinitionArray.Length-1];

			// If no else value is given, return an empty else value
			if(pMapDefinitionArray.Length % 2 == 0) 
				lElseValue = "";

			for(int lIndex = 0; lIndex < pMapDefinitionArray.Length - 1; lIndex+= 2)
			{
				lFromValue = pMapDefinitionArray[lIndex];
				lToValue = pMapDefinitionArray[lIndex+1];

				if(!(lToValue == null))
				{
					lIifExpression += "IIF(" + lFromValue + ", " + lToValue.ToString() + ", ";
					lBracketCount++;
				}
			}
			lIifExpression += lElseValue.ToString();
			lIifExpression += "".PadRight(lBracketCount, ')');

			return lIifExpression;
		}

		/// <summary>
		/// Returns a nested IIF expression for pFieldName based on the mapping columns pMapFromField and pMapToField of pDataTable
		/// </summary>
		/// <param name="pDataTable">Table holding the mapping</param>
		/// <param name="pFieldName">Name of the field to test</param>
		/// <param name="pElseValue">Value returned when no mapping matches</param>
		/// <param name="pMapFromField">Column holding the from values</param>
		/// <param name="pMapToField">Column holding the to values</param>
		public string GetDynamicIifExpressionFromDataTable(System.Data.DataTable pDataTable, string pFieldName, object pElseValue, string pMapFromField, string pMapToField)
		{
			try
			{

				string lIifExpression = "";

				string lMapFromField = pMapFromField;
				string lMapToField = pMapToField;
				string lFromValue = "";
				string lToValue = "";
				// Only String and Guid columns get their values quoted. Other columns, such as
				// numbers, are written bare, with commas turned into dots so that a decimal comma
				// becomes a point. A column that does not exist makes this lookup fail, and the
				// catch then returns null.
				bool lFromIsString = (pDataTable.Columns[lMapFromField].DataType.Name == "String" ||
					pDataTable.Columns[lMapFromField].DataType.Name == "Guid");
				bool lToIsString = (pDataTable.Columns[lMapToField].DataType.Name == "String" ||
					pDataTable.Columns[lMapToField].DataType.Name == "Guid");

				List<string> lMappingList = new List<string>();

				foreach(System.Data.DataRow lDataRow in pDataTable.Rows)
				{
					if(pDataTable.Columns.Contains(lMapFromField) && pDataTable.Columns.Contains(lMapToField))
					{
						lFromValue = lDataRow[lMapFromField].ToString();
						if(!lFromIsString)
							lFromValue = lFromValue.Replace(",", ".");

						lToValue = lDataRow[lMapToField].ToString();
						if(!lToIsString)
							lToValue = lToValue.Replace(",", ".");

						lMappingList.Add(lFromValue);
						lMappingList.Add(lToValue);
					}
					else
						return "'Error in MapExpression: One or more mapfields in DataTable not found.'";
				}

				// Add else value if not null
				if(pElseValue != null)
					lMappingList.Add(pElseValue.ToString());

				// Rows become from, to, from, to, ..., with the else value last when given. Take
				// an int column and a string column with rows (1, "A") and (2, "B") and the else
				// value '?': the result is IIF([F] = 1, 'A', IIF([F] = 2, 'B', '?')). The else
				// text is never quoted, so any quotes must come with it. Without an else value the
				// list has even length and the field itself is the fallback.
				object[] lDataTableArray = lMappingList.ToArray();
				lIifExpression = GetDynamicMappingExpression(lDataTableArray, pFieldName, lFromIsString, lToIsString, false);

				return lIifExpression;

			}
			catch
			{
				// Any failure, including an empty table with no else value, returns null.
				return null;
			}

		}


		/// <summary>
		/// Column 0 of each row is the condition and column 1 is the result, both used as text, and
		/// one closing bracket per row follows the else value. Rows ("[A] &gt; 1", "2") with else 0
		/// give Iif([A] &gt; 1, 2,0). No row is skipped, and a null pReturnElseValue throws.
		/// </summary>
		public string GetDynamicIifExpressionFromDataTable(DataTable pDataTable, object pReturnElseValue)
		{
			string lIifExpression = "";

			List<string> lMappingArray = new List<string>();

			foreach(System.Data.DataRow lDataRow in pDataTable.Rows)
			{
				lIifExpression += String.Format("Iif({0}, {1},", lDataRow[0].ToString(), lDataRow[1].ToString());
			}
			lIifExpression += pReturnElseValue.ToString() + "".PadRight(pDataTable.Rows.Count, ')');
				
			return lIifExpression;

		}

		/// <summary>
		/// Rows are added with Dictionary.Add, so a repeated key throws ArgumentException. If
		/// either column is missing, every row is skipped and the dictionary stays empty. Keys and
		/// values are the raw cell objects, DBNull included.
		/// </summary>
		public Dictionary<Object, Object> LoadDictionaryFromDataTable(DataTable pDataTable, string pKeyField, string pValueField)
		{
			Dictionary<Object, Object> lDictionary = new Dictionary<object,object>();

			foreach(DataRow lDataRow in pDataTable.Rows)
			{
				if(pDataTable.Columns.Contains(pKeyField) && 
					pDataTable.Columns.Contains(pValueField))
					lDictionary.Add(lDataRow[pKeyField], lDataRow[pValueField]);
			}

			return lDictionary;
		}

		/// <summary>
		/// A missing key or a null dictionary throws inside the try and gives pValueIfNotFound. A
		/// null key is checked first because the dictionary indexer rejects null keys.
		/// </summary>
		public object LookupDictionaryValue(Dictionary<Object, Object> pDictionary, Object pKey, Object pValueIfNotFound)
		{
			object lValue = null;
			
			try
			{
				if(pKey == null)
					lValue = pValueIfNotFound;
				else
					lValue =  pDictionary[pKey];
			}
			catch
			{
				lValue = pValueIfNotFound;
			}

			return lValue;
		}
		
		#endregion

		#region Environment functions

		public string GetEnvironmentVariable(string pEnvironmentVariableName)
		{
			return Environment.GetEnvironmentVariable(pEnvironmentVariableName);
		}

		/// <summary>
		/// Each entry is the variable name, followed by =value when pShowValues is true; the value
		/// is read again for each key.
		/// </summary>
		public List<string> GetEnvironmentKeys(bool pShowValues)
		{
			List<string> lReturnList = new  List<string>();

			foreach(string lKey in Environment.GetEnvironmentVariables().Keys)
				lReturnList.Add(lKey + (pShowValues ? "=" + Environment.GetEnvironmentVariable(lKey) : ""));

			return lReturnList;
		}

		#endregion

		#region SQL functions

		/// <summary>
		/// Returns a SQL Case expression based on the map definition string "values|resultfield|testfield"
		/// </summary>
		/// <param name="pMapDefinitionString">Comma separated map values, result field name and test field name separated by |</param>
		/// <param name="pAddQuotes">Whether to quote the values</param>
		public string GetSQLCaseMappingExpression(string pMapDefinitionString, bool pAddQuotes)
		{
			// Expects the form values|result field|test field, with the values comma separated.
			// With quotes, "1,A,2,B|R|T" gives R = CASE T, then WHEN '1' THEN 'A' and WHEN '2'
			// THEN 'B' on new lines, then ELSE T END. Values are plain split strings, so a value
			// cannot contain a comma.
			string[] lMapParameterArray = pMapDefinitionString.Split("|".ToCharArray());
			
			object[] lMapDefinitionArray;
			
			object[] lInputMapArray = lMapParameterArray[0].Split(",".ToCharArray());

			lMapDefinitionArray = lInputMapArray;

			// Fewer than three '|'-separated parts give an empty string instead of a CASE
			// expression.
			if(lMapParameterArray.Length < 3)
				return "";
			else
				return GetSQLCaseMappingExpression(lMapDefinitionArray, lMapParameterArray[1], lMapParameterArray[2], pAddQuotes);
		}

		/// <summary>
		/// Returns a SQL Case expression based on the input values pMapDefinitionArray, pResultFieldName and pTestFieldName
		/// </summary>
		/// <param name="pMapDefinitionArray">Pairs of from and to values, optionally followed by an else value</param>
		/// <param name="pResultFieldName">Name of the result field</param>
		/// <param name="pTestFieldName">Name of the field to test</param>
		/// <param name="pAddQuotes">Whether to quote the values</param>
		public string GetSQLCaseMappingExpression(object[] pMapDefinitionArray, string pResultFieldName, string pTestFieldName, bool pAddQuotes)
		{
			return GetSQLCaseMappingExpression(pMapDefinitionArray, pResultFieldName, pTestFieldName, pAddQuotes, pAddQuotes);
		}
		/// <summary>
		/// pAddQuotes quotes both the WHEN and the THEN values; pElseAddQuotes quotes only an else
		/// value taken from an odd-length array. Lines are joined with CR LF.
		/// </summary>
		public string GetSQLCaseMappingExpression(object[] pMapDefinitionArray, string pResultFieldName, string pTestFieldName, bool pAddQuotes, bool pElseAddQuotes)
		{
			string lFromStringSign = (pAddQuotes ? "'" : "");
			string lElseStringSign = (pElseAddQuotes ? "'" : "");

			string lSqlMapExpression = pResultFieldName + " = CASE " + pTestFieldName;

			// An empty map produces no CASE at all, just result = test field, for example R = T.
			if(pMapDefinitionArray.Length == 0)
			{
				lSqlMapExpression = pResultFieldName + " = " + pTestFieldName;
				return lSqlMapExpression;
			}
			else
			{
				object lFromValue = null;
				object lToValue = null;
				object lElseValue = pMapDefinitionArray[pMapDefinitionArray.Length-1];


			// If no else value is given, return the test field as it is
			if(pMapDefinitionArray.Length % 2 == 0) 
			{
				lElseValue = pTestFieldName;
				lElseStringSign = "";
			}

			for(int lIndex = 0; lIndex < pMapDefinitionArray.Length - 1; lIndex+= 2)
			{
				lFromValue = pMapDefinitionArray[lIndex];
				lToValue = pMapDefinitionArray[lIndex+1];

				if(!(lToValue == null))
				{
					// Pairs with a null target are left out; a null from value paired with a
					// non-null target throws when ToString is called on it.
					lSqlMapExpression += "\r\nWHEN " + lFromStringSign + lFromValue.ToString() + lFromStringSign + " THEN " + lFromStringSign + lToValue.ToString() + lFromStringSign;
				}
			}
			lSqlMapExpression += "\r\nELSE " + lElseStringSign + lElseValue.ToString() + lElseStringSign + " END";

			return lSqlMapExpression;
		}
		}

		#endregion

		#region IO functions

		/// <summary>
		/// A missing base folder gives an empty array rather than an exception. With pFullPath
		/// false, only each folder's own name is kept.
		/// </summary>
		public string[] GetSubFolders(string pBaseFolder, bool pFullPath)
		{
			System.Collections.ArrayList lFolderList = new System.Collections.ArrayList();

			DirectoryInfo lBaseDir = new DirectoryInfo(pBaseFolder);

			if(lBaseDir.Exists)
			{
				foreach(string lDir in Directory.GetDirectories(pBaseFolder))
				{
					string lPath = lDir;

					if(! pFullPath)
						lPath = Path.GetFileName(lPath);

					lFolderList.Add(lPath);
				}
			}

			return this.ToStringArray(lFolderList.ToArray());
		}

		/// <summary>
		/// pSearchPattern follows Directory.GetFiles wildcard rules, such as *.txt, and a missing
		/// base folder gives an empty array.
		/// </summary>
		public string[] GetFilesInFolder(string pBaseFolder, string pSearchPattern, bool pFullPath, bool pNoExtension)
		{
			System.Collections.ArrayList lFileList = new System.Collections.ArrayList();
			DirectoryInfo lBaseDir = new DirectoryInfo(pBaseFolder);

			if(lBaseDir.Exists)
			{
				foreach(string lFile in Directory.GetFiles(pBaseFolder, pSearchPattern))
				{
					string lPath = lFile;

					if(! pFullPath)
						lPath = Path.GetFileName(lPath);

					// The extension is cut at the last dot, so a.b.txt becomes a.b, and a name
					// without a dot is kept whole. With pFullPath true, the dot test covers the
					// whole path.
					if(pNoExtension && lPath.Contains("."))
						lPath = lPath.Substring(0, lPath.LastIndexOf("."));

					lFileList.Add(lPath);
				}
			}

			return this.ToStringArray(lFileList.ToArray());
		}
		#endregion

		/// <summary>
		/// The INI file must exist, since IniParser throws FileNotFoundException otherwise. Section
		/// and key must match exactly, case included; a missing or empty setting gives
		/// pDefaultValue.
		/// </summary>
		public string GetINISetting(string pINIFile, string pAppSection, string pAppSetting, string pDefaultValue)
		{
			IniParser lIniParser = new IniParser(pINIFile);
			string lSettingValue = lIniParser.GetSetting(pAppSection, pAppSetting);

			if(String.IsNullOrEmpty(lSettingValue))
				lSettingValue = pDefaultValue;

			return lSettingValue;
		}

		/// <summary>
		/// Adds or replaces one setting and then rewrites the whole file from the parsed table. The
		/// file must already exist, and blank lines and the original ordering are not kept.
		/// </summary>
		public void SetINISetting(string pINIFile, string pAppSection, string pAppSetting, string pSettingValue)
		{
			IniParser lIniParser = new IniParser(pINIFile);
			lIniParser.AddSetting(pAppSection, pAppSetting, pSettingValue);

			lIniParser.SaveSettings();
		}
		#region IniParser class

		/// <summary>
		/// Holds every setting of one INI file in memory, keyed by section and key. All reading
		/// happens in the constructor, and changes stay in memory until SaveSettings writes the
		/// full contents out.
		/// </summary>
		public class IniParser
		{
			private string iniFilePath;
			/// <summary>
			/// Maps each SectionPair to its value string, or to null for a line with no '='.
			/// </summary>
			private Hashtable keyPairs = new Hashtable();

			/// <summary>
			/// As a struct it gets field-by-field equality and hashing, so two pairs with the same
			/// Section and Key strings find the same Hashtable entry.
			/// </summary>
			private struct SectionPair
			{
				public String Section;
				public String Key;
			}

			/// <summary>
			/// Opens the INI file at the given path and enumerates the values in the IniParser.
			/// </summary>
			/// <param name="iniPath">Full path to INI file.</param>
			public IniParser(String iniPath)
			{
				TextReader iniFile = null;
				string strLine = null;
				string currentRoot = null;
				string[] keyPair = null;

				iniFilePath = iniPath;

				if(File.Exists(iniPath))
				{
					try
					{
						iniFile = new StreamReader(iniPath);

						strLine = iniFile.ReadLine();

						while (strLine != null)
						{
							// Only the whole line is trimmed, so "a = b" stores the key "a " and
							// the value " b".
							strLine = strLine.Trim();

							if (strLine != "")
							{
								// A bracketed line starts a new section, whose name is taken as
								// written between the brackets.
								if (strLine.StartsWith("[") && strLine.EndsWith("]"))
								{
									currentRoot = strLine.Substring(1, strLine.Length - 2);
								}
								else
								{
									// The split happens on the first '=' only, so "url=x=y" gives
									// the key url and the value x=y. Every other non-empty line,
									// including one starting with ';' or '#', becomes a key.
									keyPair = strLine.Split(new char[] {'='}, 2);

									SectionPair sectionPair;
									string value = null;

									// Keys before the first section header are filed under the
									// section ROOT, which SaveSettings then writes out as a [ROOT]
									// header.
									if (currentRoot == null)
										currentRoot = "ROOT";

									sectionPair.Section = currentRoot;
									sectionPair.Key = keyPair[0];

									if (keyPair.Length > 1)
										value = keyPair[1];

									// Hashtable.Add throws ArgumentException for a key repeated
									// within a section, and that exception leaves the constructor.
									keyPairs.Add(sectionPair, value);
								}
							}

							strLine = iniFile.ReadLine();
						}
					}
					catch (Exception ex)
					{
						throw ex;
					}
					finally
					{
						if (iniFile != null)
							iniFile.Close();
					}
				}
				else
					throw new FileNotFoundException("Unable to locate " + iniPath);
			}



			/// <summary>
			/// Returns the value for the given section, key pair.
			/// </summary>
			/// <param name="sectionName">Section name.</param>
			/// <param name="settingName">Key name.</param>
			public string GetSetting(String sectionName, String settingName)
			{
				SectionPair sectionPair;
				sectionPair.Section = sectionName;
				sectionPair.Key = settingName;

				// A pair that is not present gives null, because the Hashtable indexer returns
				// null for missing keys.
				return (String) keyPairs[sectionPair];
			}



			/// <summary>
			/// Enumerates all lines for a given section.
			/// </summary>
			/// <param name="sectionName">Section to enum.</param>
			public String[] EnumSection(String	sectionName)
			{
				ArrayList tmpArray = new ArrayList();

				// Returns the key names of one section in Hashtable enumeration order, not in file
				// order.
				foreach (SectionPair pair in keyPairs.Keys)
				{
					if (pair.Section == sectionName)
						tmpArray.Add(pair.Key);
				}

				return (String[])tmpArray.ToArray(typeof(String));
			}



			/// <summary>
			/// Adds or replaces a setting to the table to be saved.
			/// </summary>
			/// <param name="sectionName">Section to add under.</param>
			/// <param name="settingName">Key name to add.</param>
			/// <param name="settingValue">Value of key.</param>
			public void AddSetting(String sectionName, String settingName, String settingValue)
			{
				SectionPair sectionPair;
				sectionPair.Section = sectionName;
				sectionPair.Key = settingName;

				// Removing the pair first makes this a replace, since Add alone throws on an
				// existing pair.
				if (keyPairs.ContainsKey(sectionPair))
					keyPairs.Remove(sectionPair);

				keyPairs.Add(sectionPair, settingValue);
			}

			/// <summary>
			/// Adds or replaces a setting to the table to be saved with a null value.
			/// </summary>
			/// <param name="sectionName">Section to add under.</param>
			/// <param name="settingName">Key name to add.</param>
			public void AddSetting(String sectionName, String settingName)
			{
				AddSetting(sectionName, settingName, null);
			}

			/// <summary>
			/// Remove a setting.
			/// </summary>
			/// <param name="sectionName">Section to remove from.</param>
			/// <param name="settingName">Key name to remove.</param>
			public void DeleteSetting(String sectionName, String settingName)
			{
				SectionPair sectionPair;
				sectionPair.Section = sectionName;
				sectionPair.Key = settingName;

				if (keyPairs.ContainsKey(sectionPair))
					keyPairs.Remove(sectionPair);
			}


			/// <summary>
			/// Save settings to new file.
			/// </summary>
			/// <param name="newFilePath">New file path.</param>
			public void SaveSettings(String newFilePath)
			{
				ArrayList sections = new ArrayList();
				String tmpValue = "";
				String strToSave = "";

				// Sections are collected first so that each header is written once, with all its
				// keys under it. Sections and keys both follow Hashtable enumeration order, so the
				// saved file need not keep the original order, and a null value is written as the
				// bare key.
				foreach (SectionPair sectionPair in keyPairs.Keys)
				{
					if (!sections.Contains(sectionPair.Section))
						sections.Add(sectionPair.Section);
				}

				foreach (String section in sections)
				{
					strToSave += ("[" + section + "]\r\n");

					foreach (SectionPair sectionPair in keyPairs.Keys)
					{
						if (sectionPair.Section == section)
						{
							tmpValue = (String) keyPairs[sectionPair];

							if (tmpValue != null)
								tmpValue = "=" + tmpValue;

							strToSave += (sectionPair.Key + tmpValue + "\r\n");
						}
					}

					strToSave += "\r\n";
				}

				try
				{
					// The file is overwritten with the full text in a single write, using
					// StreamWriter's default UTF-8 encoding.
					TextWriter tw = new StreamWriter(newFilePath);
					tw.Write(strToSave);
					tw.Close();
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}



			/// <summary>
			/// Save settings back to ini file.
			/// </summary>
			public void SaveSettings()
			{
				SaveSettings(iniFilePath);
			}
		}
		#endregion
	}
}
