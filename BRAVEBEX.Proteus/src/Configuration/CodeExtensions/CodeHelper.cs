/*
 * Gives code extensions static access to the current repository and its expression evaluator, and
 * fetches the main form and main data set by evaluating named expressions. With no current
 * repository, GetEvaluator returns null and the two fetch methods throw.
 */
using DevExpress.XtraTab;
using BRAVEBEX.Windows;
using System.Windows.Forms;

using BRAVEBEX.Evaluator;

namespace BRAVEBEX.Proteus.Configuration.CodeExtensions
{
    public static class CodeHelper
    {
        public static Repository GetCurrentRepository()
        {
            return Repository.Current;
        }

        public static ExpressionCollectionEvaluator GetEvaluator()
        {
            return Repository.Current?.GetEvaluator();
        }

        public static object GetMainForm()
        {
            return GetEvaluator().EvaluateExpression("MainForm");
        }

        public static object GetMainDataSet()
        {
            return GetEvaluator().EvaluateExpression("MainDataSet");
        }
    }
}
