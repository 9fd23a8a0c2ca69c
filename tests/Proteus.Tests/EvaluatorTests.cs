using System.Collections.Generic;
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
            Assert.Equal(14.0, System.Convert.ToDouble(ExpressionEvaluator.Evaluate("a * b + 4", vVariables)));
            Assert.Equal("xy", ExpressionEvaluator.Evaluate("\"x\" + \"y\"", vVariables));
        }

        [Fact]
        public void CollectionEvaluatorResolvesOneExpressionFromAnother()
        {
            var vEvaluator = new ExpressionCollectionEvaluator();
            vEvaluator.AddExpression("price * 2", "total");
            vEvaluator.AddExpression("10", "price");
            Assert.Equal(20.0, System.Convert.ToDouble(vEvaluator.EvaluateExpression("total + 0")));
        }
    }
}
