/*
 * Runs the stored Expression through the current repository's evaluator, first asking the user to
 * confirm unless the confirm text is the "<NONE>" marker. A result equal to DialogResult.Cancel
 * shows the fail message and ends the run as stopped. An evaluation error is rethrown, and success
 * shows the success message unless it is blank or the marker. In every case the expression is
 * removed from the evaluator again in the finally block.
 */
using BRAVEBEX.Proteus.Evaluator;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Action
{
    public class ExpressionAction : ActionData
    {
        /// <summary>
        /// For the confirm text the marker is compared case-insensitively. The success message is
        /// compared exactly.
        /// </summary>
        private const string NOCONFIRMTEXT = "<NONE>";

        [XmlAttribute]
        [Editor(typeof(MultilineStringEditor),
          typeof(UITypeEditor))]
        public string Expression { get; set; }

        public override bool Execute()
        {
            var execmessage = Repository.Current.ReplaceFields(ConfirmMessage);

            if (string.IsNullOrEmpty(execmessage))
                execmessage = "Confirm executing the action";

            // "Run now?<CR>Continue" becomes two lines in the dialog.
            execmessage = execmessage.Replace("<CR>", Environment.NewLine);

            DialogResult res = DialogResult.OK;
            if (execmessage.ToUpper() != NOCONFIRMTEXT)
                res = MessageBox.Show(execmessage, "Confirm Action", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

            if (res == DialogResult.OK)
            {
                var evalc = Repository.Current.GetEvaluator();
                // The expression is registered with the evaluator and must be removed after use,
                // which the finally block below does even when evaluation throws.
                var exp = evalc.AddExpression(this.Expression);

                try
                {
                    var evalres = evalc.EvaluateExpression(exp);
                    // An expression can abort the action by evaluating to DialogResult.Cancel.
                    // This returns true, the same as when the user declines.
                    if (evalres != null && evalres.Equals(DialogResult.Cancel))
                    {
                        MessageBox.Show(Repository.Current.ReplaceFields(FailMessage), "Action terminated", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return true;
                    }

                    // Evaluation errors are recorded on the expression and not thrown, so the
                    // stored exception is rethrown here to reach the caller.
                    if (exp.Status == BRAVEBEX.Evaluator.Expression.ExpressionStatus.Error)
                        throw exp.Exception;

                    if (SuccessMessage != NOCONFIRMTEXT && !string.IsNullOrEmpty(SuccessMessage))
                    {
                        MessageBox.Show(Repository.Current.ReplaceFields(SuccessMessage), "Action executed successfully", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                finally
                {
                    evalc.RemoveExpression(exp);
                }
                // false means the expression ran through; true is returned only when the run was
                // stopped.
                return false;
            }
            else
                return true;
        }

        public override object Clone()
        {
            // base.Clone creates an ExpressionAction through reflection, so the as-cast yields a
            // usable object before Expression is copied.
            ExpressionAction retVal = base.Clone() as ExpressionAction;
            retVal.Expression = this.Expression;
            return retVal;
        }
    }
}
