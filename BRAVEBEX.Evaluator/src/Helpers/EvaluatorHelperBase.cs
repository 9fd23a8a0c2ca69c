/*
 * Base for helper classes tied to one ExpressionEvaluator, which is stored at construction and
 * exposed read-only through Evaluator.
 */
namespace BRAVEBEX.Evaluator.Helpers
{
    public abstract class EvaluatorHelperBase
    {
        private ExpressionEvaluator gEvaluator;

        public EvaluatorHelperBase(ExpressionEvaluator pEvaluator)
        {
            gEvaluator = pEvaluator;
        }

        public ExpressionEvaluator Evaluator
        {
            get
            {
                return gEvaluator;
            }
        }
    }
}
