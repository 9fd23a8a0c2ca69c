/*
 * Lets the user pick or type an expression, evaluate it with the repository's current evaluator,
 * and inspect the result in three views: a one-line text box, a property grid, and an HTML listing
 * of the result type's members. The constructor builds the designer layout, binds the picker to
 * the repository's expressions, and adds the HTML editor to the inner split's right panel. The
 * Test button chooses one of three evaluation modes, then feeds the result to the text box, the
 * grid and ShowObject. ShowObject relies on GetPropertyDeclaration, GetMethodDeclaration and
 * GetTypeName to build one HTML line per member.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Evaluator;

namespace Proteus.Editors
{
	public partial class ExpressionTester : XtraForm
	{
        /// <summary>
        /// Shows either the member listing of the last non-null result or the exception text of a
        /// failed single expression.
        /// </summary>
        private RichTextEdit cMemberDeclarations;

        public ExpressionTester()
        {
			InitializeComponent();

            // The picker's DataSource must be set here, because it is bound only once, when the
            // form is built.
            FillExpressionPickItemList();

            cMemberDeclarations = new RichTextEdit();
            cMemberDeclarations.Dock = DockStyle.Fill;
            cMemberDeclarations.Properties.DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
            // Must follow InitializeComponent, which creates splitContainerControl1.
            splitContainerControl1.Panel2.Controls.Add(cMemberDeclarations);
        }

        /// <summary>
        /// The lookup displays EntityID and inserts ExpressionText, so the ExpressionPickItem
        /// property names must keep matching the column and member names set in the designer.
        /// </summary>
        private void FillExpressionPickItemList()
        {
            ExpressionPickItems items = new ExpressionPickItems();
            foreach (var expr in Repository.Current.Expressions)
            {
                // No evaluation happens here, so the Value column of every item stays blank.
                object result = "";
                var item = new ExpressionPickItem(expr.EntityID, expr.ValueExpression, result);
                items.Add(item);
            }
            cExpressionList.Properties.DataSource = items;
        }

        private void cCloseForm_Click(object sender, EventArgs e)
        {
            // The form is only hidden, so its controls and last result survive until it is shown
            // again.
            this.Visible = false;
        }

        private void cBtnTestExpression_Click(object sender, EventArgs e)
        {
            try
            {
                object result = null;
                // A non-blank selection is evaluated instead of the whole text; for example,
                // selecting "1+2" inside a longer script evaluates only that part.
                string expression = cExpression.SelectedText;
                if (expression.Trim() == "")
                    expression = cExpression.Text;

                // "?" lists every evaluator value whose key doesn't start with "$", with its type
                // name; a value that is itself a Type is labelled "Static: " plus the type's name.
                if (expression == "?")
                {
                    ExpressionCollectionEvaluator evaluator = Repository.Current.GetEvaluator();
                    result = (
                        from v in evaluator.Values
                        where !v.Key.StartsWith("$")
                        select new { 
                            Identifier = v.Key, 
                            Type = v.Value == null ? "(null)" : typeof(Type).IsAssignableFrom(v.Value.GetType()) ? "Static: " + ((Type)v.Value).Name : (v.Value == null ? null : v.Value.GetType().Name) 
                        }).ToArray();
                }
                else if (expression.Contains("<NEWEXPR>"))
                {
                    // Empty pieces are dropped and the pieces run in order, so the last one's
                    // value is shown; a Cancel or No result returns at once and leaves all
                    // displays unchanged.
                    var lines = expression.Split(new string[] { "<NEWEXPR>" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string exprLine in lines)
                    {
                        result = Repository.Current.Evaluate(exprLine);
                        if (result != null && (result.Equals(DialogResult.Cancel) || result.Equals(DialogResult.No)))
                            return;
                    }
                }
                else
                {
                    // The evaluator stores a failure on q.Exception instead of throwing it, so it
                    // has to be checked explicitly.
                    var evaluator = Repository.Current.GetEvaluator();
                    var q = evaluator.AddExpression(expression);

                    evaluator.EvaluateExpression(q);
                    // On failure result stays null, so the grid is cleared and the text box shows
                    // "[null]", while ShowObject(null) leaves the red exception text in place.
                    if (q.Exception != null)  //Evaluate signals exceptions in other properties
                        cMemberDeclarations.Text = "<font color='red'><pre>" + q.Exception.ToString() + "</pre></font>";
                    else
                        result = q.Value;
                }

                // RetrieveFields rebuilds the grid rows for the new object.
                cPropertyGrid.SelectedObject = result;
                cPropertyGrid.RetrieveFields();
                cResult.Text = result == null ? "[null]" : result.ToString();
                cResult.ToolTip = result != null ? "DataType of the result: [" + result.GetType().Name + "]" : "";
                ShowObject(result);
            }
            catch (Exception ex)
            {
                // Only the message is shown; the grid and the member listing keep their previous
                // contents.
                cResult.Text = "ERROR: " + ex.Message;
            }
        }

        /// <summary>
        /// A null value changes nothing, so the previous listing or exception text remains. A Type
        /// value lists its static members; any other value lists its properties (instance and
        /// static) and its public instance methods.
        /// </summary>
        private void ShowObject(object pValue)
        {
            if (pValue != null)
            {
                // A Type, such as a static entry from the "?" listing, is treated as the class
                // itself, not as an instance of System.Type.
                var t = (pValue is Type) ? (Type)pValue : pValue.GetType();
                var decls = new List<string>();
                decls.Add("TYPE: <font color='blue'><b>" + t.FullName + "</b></font>");
                decls.Add("-------------------------------");

                if (!(pValue is Type))
                {
                    decls.Add("PROPERTIES:");
                    decls.Add("-------------------------------");
                    foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy | BindingFlags.SetProperty).OrderBy(v => v.Name))
                    {
                        decls.Add(GetPropertyDeclaration(p));
                    }

                    decls.Add("");
                    decls.Add("");

                    decls.Add("METHODS:");
                    decls.Add("-------------------------------");
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy).OrderBy(v => v.Name))
                    {
                        // IsSpecialName skips compiler-made members such as get_Length or
                        // op_Equality, which are already covered by the property list.
                        if (!m.IsSpecialName)
                            decls.Add(GetMethodDeclaration(m));
                    }
                }
                else
                {
                    decls.Add("");
                    decls.Add("STATIC METHODS for " + t.Name + ":");
                    decls.Add("-------------------------------");
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).OrderBy(v => v.Name))
                    {
                        if (!m.IsSpecialName)
                            decls.Add(GetMethodDeclaration(m));
                    }

                    decls.Add("");
                    decls.Add("STATIC PROPERTIES for " + t.Name + ":");
                    decls.Add("-------------------------------");
                    foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy | BindingFlags.SetProperty).OrderBy(v => v.Name))
                    {
                        decls.Add(GetPropertyDeclaration(p));
                    }
                    
                }

                // Lines are joined with HTML breaks because the editor's document format is HTML.
                cMemberDeclarations.LoadText(string.Join("<br/>\r\n", decls.ToArray()));
            }
        }

        /// <summary>
        /// Produces for example "int Length (get)"; for the string indexer it gives "char
        /// this[Int32 index] (get)", because index parameter types use the raw Type.Name and skip
        /// GetTypeName. The get and set tags come from public accessors only.
        /// </summary>
        private string GetPropertyDeclaration(PropertyInfo vProperty)
        {
            List<string> extParms = new List<string>();
            if (vProperty.GetGetMethod() != null) extParms.Add("get");
            if (vProperty.GetSetMethod() != null) extParms.Add("set");

            #region Make indexer declaration
            List<string> iparms = new List<string>();
            foreach (ParameterInfo p in vProperty.GetIndexParameters())
                iparms.Add(string.Format("<font color='gray'>{0}</font> <font color='black'>{1}</font>",
                    p.ParameterType.Name,
                    p.Name));
            #endregion

            return string.Format("<font color='gray'>{0}</font> <font color='blue'>{1}</font>{2} <font color='gray'>({3})</font>",
                GetTypeName(vProperty.PropertyType),
                iparms.Any() ? "this" : vProperty.Name,
                iparms.Any() ? ("[" + string.Join(", ", iparms.ToArray()) + "] ") : "",
                string.Join(", ", extParms.ToArray()));
        }

        /// <summary>
        /// Parameter types also use the raw Type.Name; for example, Substring(int, int) renders as
        /// "string Substring(Int32 startIndex, Int32 length)", and generic types show their arity
        /// suffix, as in List`1.
        /// </summary>
        private string GetMethodDeclaration(MethodInfo pMethod)
        {
            string rv = GetTypeName(pMethod.ReturnType);
            List<string> parms = new List<string>();

            foreach (ParameterInfo p in pMethod.GetParameters())
                parms.Add(string.Format("<font color='gray'>{0}</font> <font color='black'>{1}</font>",
                    p.ParameterType.Name,
                    p.Name));

            return string.Format("<font color='gray'>{0}</font> <font color='blue'>{1}</font>({2})",
                rv,
                pMethod.Name,
                string.Join(", ", parms.ToArray()));
        }

        /// <summary>
        /// Only these seven types get C# keywords; any other type, such as Boolean or Int64, keeps
        /// its CLR name.
        /// </summary>
        private string GetTypeName(Type pType)
        {
            if (pType == typeof(string))
                return "string";
            else if (pType == typeof(System.Int32))
                return "int";
            else if (pType == typeof(double))
                return "double";
            else if (pType == typeof(float))
                return "float";
            else if (pType == typeof(void))
                return "void";
            else if (pType == typeof(object))
                return "object";
            else if (pType == typeof(char))
                return "char";
            else
                return pType.Name;
        }

        private void cBtnResetDialog_Click(object sender, EventArgs e)
        {
            Repository.Current.ResetDialogs();
        }

        private class ExpressionPickItems : List<ExpressionPickItem>
        {
            public void AddItem(string EntityID, string ExpressionText, object EvaluatedValue)
            {
                ExpressionPickItem item = new ExpressionPickItem(EntityID, ExpressionText, EvaluatedValue);
                this.Add(item);
            }
        }

        /// <summary>
        /// The lookup binds to these property names through its columns and its DisplayMember and
        /// ValueMember, so renaming one breaks the picker.
        /// </summary>
        private class ExpressionPickItem
        {
            private string gEntityID;
            private string gExpressionText;
            private object gEvaluatedValue;
            internal ExpressionPickItem(string EntityID, string ExpressionText, object EvaluatedValue)
            {
                this.EntityID = EntityID;
                this.ExpressionText = ExpressionText;
                this.EvaluatedValue = EvaluatedValue;
            }

            public string EntityID
            {
                get { return gEntityID; }
                set { gEntityID = value; }
            }
            public string ExpressionText
            {
                get { return gExpressionText; }
                set { gExpressionText = value; }
            }
            public object EvaluatedValue
            {
                get { return gEvaluatedValue; }
                set { gEvaluatedValue = value; }
            }
        }

        private void cExpressionList_EditValueChanged(object sender, EventArgs e)
        {
            // Null when no row is selected, which leaves the editor alone; otherwise it replaces
            // the whole editor text, selection included.
            object expressionText = cExpressionList.GetColumnValue("ExpressionText");
            if (expressionText != null)
                this.cExpression.Text = expressionText.ToString();
        }

        private void labelControl1_DoubleClick(object sender, EventArgs e)
        {
            // A plain double-click enlarges the font by one point, and with any modifier key held
            // it shrinks it by one point, stopping once the size is 6 or less; the new Font keeps
            // only the family and size.
            if (ModifierKeys == Keys.None)
                cExpression.Font = new Font(cExpression.Font.FontFamily, cExpression.Font.Size + 1);
            else
                if (cExpression.Font.Size > 6)
                    cExpression.Font = new Font(cExpression.Font.FontFamily, cExpression.Font.Size - 1);
        }

        private void cRemakeCodeExtensionsButton_Click(object sender, EventArgs e)
        {
            try
            {
                Repository.Current.RemakeCodeExtensions();
            }
            catch(Exception ex)
            {
                // Failures are reported through the main form, not in the result box.
                frmMain.Current.ShowException(ex);
            }
        }
    }
}
