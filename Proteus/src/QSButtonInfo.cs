namespace Proteus
{
    /// <summary>
    /// What a data layout button runs when clicked: its expressions, formatted with the current row of its binding source.
    /// </summary>
    public class QSButtonInfo
    {
        public string[] ExpressionList { get; set; }
        public System.Windows.Forms.BindingSource BindingSource { get; set; }
    }
}
