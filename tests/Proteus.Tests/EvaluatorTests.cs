/*
 * Tests the BRAVEBEX expression evaluator, both for single expressions evaluated against a
 * dictionary of named variables and for a collection evaluator whose named expressions refer to
 * one another. The asserts pin down operator order and result types, member and array access,
 * string escapes and placeholders, and the General helper functions including INI reading. They
 * also cover how the collection reports dependencies, resets, errors and cycles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRAVEBEX.Evaluator;
using Xunit;

namespace Proteus.Tests
{
    public class EvaluatorTests
    {
        [Fact]
        public void ExpressionEvaluatorComputesWithVariables()
        {
            var vVariables = new SortedDictionary<string, object> { { "a", 4 }, { "b", 2.5 } };
            // The expression works out as 4 × 2.5 + 4 = 14, and the result is converted to double
            // before comparing.
            Assert.Equal(14.0, System.Convert.ToDouble(ExpressionEvaluator.Evaluate("a * b + 4", vVariables)));
            Assert.Equal("xy", ExpressionEvaluator.Evaluate("\"x\" + \"y\"", vVariables));
        }

        [Fact]
        public void CollectionEvaluatorResolvesOneExpressionFromAnother()
        {
            var vEvaluator = new ExpressionCollectionEvaluator();
            // total refers to price before price has been added, and the asserted value is 10 × 2
            // + 0 = 20.
            vEvaluator.AddExpression("price * 2", "total");
            vEvaluator.AddExpression("10", "price");
            Assert.Equal(20.0, System.Convert.ToDouble(vEvaluator.EvaluateExpression("total + 0")));
        }

        /// <summary>
        /// The shared variables are a number, a string, an int array, a date, a one-letter string
        /// and a null.
        /// </summary>
        static object Eval(string pExpression)
        {
            return ExpressionEvaluator.Evaluate(pExpression, new SortedDictionary<string, object> {
                { "a", 4 }, { "s", "hello" }, { "arr", new[] { 5, 6, 7 } }, { "d", new DateTime(2024, 1, 31) }, { "x", "X" }, { "n", null } });
        }

        [Fact]
        public void OperatorsApplyLeftToRightWithTheirTypeRules()
        {
            // There is no operator precedence: 1 + 2 * 3 is read as (1 + 2) * 3 = 9, and 10 - 4 -
            // 3 is read as (10 - 4) - 3 = 3.
            Assert.Equal(9, Eval("1 + 2 * 3"));
            Assert.Equal(3, Eval("10 - 4 - 3"));
            // Two integer operands give integer division and a double operand gives 3.5. The ^
            // operator is a power that returns a double.
            Assert.Equal(3, Eval("7 / 2"));
            Assert.Equal(3.5, Eval("7.0 / 2"));
            Assert.Equal(1, Eval("7 % 3"));
            Assert.Equal(8.0, Eval("2 ^ 3"));
            Assert.Equal(2, Eval("6 & 3"));
            Assert.Equal(5, Eval("4 | 1"));
            Assert.Equal(new object[] { false, false, true, false, true, true, false, true },
                new[] { "true && false", "!true", "1 != 2", "1 <> 1", "2 >= 2", "a = 4", "2 <= 1", "1 < 2" }.Select(Eval));
            // An int compared with a double is not rounded, so both 1.9 and 1.4 differ from 1.
            Assert.Equal(false, Eval("1 == 1.9"));
            Assert.Equal(false, Eval("1 == 1.4"));
            Assert.Equal(false, Eval("a > 9 && !false"));
            Assert.Equal(-3, Eval("-a + 1"));
            // A null operand is ignored by +, but with - and * it makes the result null.
            Assert.Equal(5, Eval("n + 5"));
            Assert.Null(Eval("n - 5"));
            Assert.Null(Eval("n * 5"));
            // Adding a number to a date adds days, and a date inside square brackets is read as a
            // date literal.
            Assert.Equal(new DateTime(2024, 2, 1), Eval("d + 1"));
            Assert.Equal(new DateTime(2024, 1, 1), Eval("[2024-01-01]"));
        }

        [Fact]
        public void MembersIndexersAndArraysApplyToTheirOperand()
        {
            // Indexers work on arrays and on strings, where a string gives a char. Members and
            // static calls are resolved through their .NET names.
            Assert.Equal(7, Eval("arr[1] + 1"));
            Assert.Equal('e', Eval("s[1]"));
            Assert.Equal(3, Eval("\"abc\".Length"));
            Assert.Equal("el", Eval("s.Substring(1, 2)"));
            Assert.Equal(2, Eval("Math.Max(1, 2)"));
            // Arithmetic on array literals works element by element, either a scalar with each
            // element or two arrays pairwise.
            Assert.Equal(new[] { 2, 6 }, Eval("2 * {1,3}"));
            Assert.Equal(new[] { 4, 6 }, Eval("{1,2} + {3,4}"));
            // An unknown member throws a plain Exception.
            Assert.Throws<Exception>(() => Eval("s.NoSuchMember"));
        }

        [Fact]
        public void StringsUnescapeAndFillPlaceholders()
        {
            // A backslash followed by digits gives the character with that code, and \t gives a
            // tab.
            Assert.Equal("A\t", Eval("\"\\65\\t\""));
            // {x} inserts the variable X, and {n?x} falls back to x because n is null. {d:yyyy}
            // formats the date, and \{ is a literal brace.
            Assert.Equal("aXbXc2024{", Eval("\"a{x}b{n?x}c{d:yyyy}\\{\""));
        }

        [Fact]
        public void GeneralHelperFunctions()
        {
            Assert.Equal("y", Eval("General.Iif(a > 1, \"y\", \"n\")"));
            Assert.Equal(6, Eval("General.Sum({1,2,3})"));
            Assert.Equal(5, Eval("General.Max({1,5,3})"));
            Assert.Equal(2, Eval("General.Min({4,2,9})"));
            Assert.Equal(4.0, Eval("General.Avg({2.0,4,6.0})"));
            // EvaluateForeach and FilterArray evaluate the string once per element, with that
            // element bound to Value.
            Assert.Equal(new object[] { 2, 4 }, Eval("General.EvaluateForeach({1,2}, \"Value * 2\")"));
            Assert.Equal(new[] { "a", "c" }, Eval("General.FilterArray(\"Value != \\\"b\\\"\", {\"a\",\"b\",\"c\"})"));
            // The values come in pairs mapping a value to a result, and a last odd entry is the
            // default. The output nests IIF calls, or, for the "pairs|target|column" form, gives a
            // CASE with one WHEN line per pair.
            Assert.Equal("IIF([X] = '1', 'A', IIF([X] = '2', 'B', 'C'))", Eval("General.GetDynamicMappingExpression({1,\"A\",2,\"B\",\"C\"}, \"X\", true)"));
            Assert.Equal("R = CASE T\r\nWHEN '1' THEN 'A'\r\nELSE 'C' END", Eval("General.GetSQLCaseMappingExpression(\"1,A,C|R|T\", true)"));
            // ToArray keeps a null in either position.
            Assert.Equal(new object[] { 1, null }, Assert.IsType<object[]>(Eval("General.ToArray(1, n)")));
            Assert.Equal(new object[] { null, "x" }, Assert.IsType<object[]>(Eval("General.ToArray(n, \"x\")")));
            Assert.Equal(3, Eval("General.IsNull(n, 3)"));
            Assert.Equal(12, Eval("General.ToInt(\"12\")"));
            Assert.Equal(3.5, Eval("General.ToDouble(\"3,5\")"));

            string vIni = Path.GetTempFileName();
            // Keys before any section header are read under ROOT. A value keeps everything after
            // the first '=', and an empty value returns the default.
            File.WriteAllText(vIni, "top=1\r\n[S]\r\nb=x=y\r\nempty=\r\n");
            var vGeneral = new BRAVEBEX.Evaluator.Helpers.GeneralHelper(new ExpressionEvaluator());
            Assert.Equal("1", vGeneral.GetINISetting(vIni, "ROOT", "top", "d"));
            Assert.Equal("x=y", vGeneral.GetINISetting(vIni, "S", "b", "d"));
            Assert.Equal("d", vGeneral.GetINISetting(vIni, "S", "empty", "d"));
            // Writing a new key into section S leaves the existing keys of that section readable.
            vGeneral.SetINISetting(vIni, "S", "c", "3");
            Assert.Equal("3", vGeneral.GetINISetting(vIni, "S", "c", "d"));
            Assert.Equal("x=y", vGeneral.GetINISetting(vIni, "S", "b", "d"));
            File.Delete(vIni);
        }

        [Fact]
        public void CollectionEvaluatorFollowsReferencesAndReportsFailures()
        {
            var vEvaluator = new ExpressionCollectionEvaluator();
            // label depends on price only through its {price} placeholder. In literal, the quoted
            // "price" is plain text and creates no dependency.
            vEvaluator.AddExpression("\"n={price}\"", "label");
            vEvaluator.AddExpression("3", "price");
            vEvaluator.AddExpression("\"price\" + 1", "literal");
            vEvaluator.AddExpression("1 / 0", "bad");
            Assert.Equal(new[] { "price" }, vEvaluator.GetDependentExpressions(vEvaluator.GetExpression("label")).Keys);
            Assert.Empty(vEvaluator.GetDependentExpressions(vEvaluator.GetExpression("literal")));
            Assert.Equal("n=3", vEvaluator.EvaluateExpression(vEvaluator.GetExpression("label")));
            // Resetting label also resets price, the expression it depends on, back to
            // NotEvaluated.
            vEvaluator.ResetExpression(vEvaluator.GetExpression("label"));
            Assert.Equal(Expression.ExpressionStatus.NotEvaluated, vEvaluator.GetExpression("price").Status);
            // A failing expression does not throw from EvaluateExpression. Instead its status
            // becomes Error and its exception is kept.
            vEvaluator.EvaluateExpression(vEvaluator.GetExpression("bad"));
            Assert.Equal(Expression.ExpressionStatus.Error, vEvaluator.GetExpression("bad").Status);
            Assert.IsType<DivideByZeroException>(vEvaluator.GetExpression("bad").Exception);

            // a and b refer to each other, so evaluating a throws and leaves a with status Error.
            vEvaluator.AddExpression("b + 1", "a");
            vEvaluator.AddExpression("a + 1", "b");
            Assert.Throws<Exception>(() => vEvaluator.EvaluateExpression(vEvaluator.GetExpression("a")));
            Assert.Equal(Expression.ExpressionStatus.Error, vEvaluator.GetExpression("a").Status);
        }
    }
}
