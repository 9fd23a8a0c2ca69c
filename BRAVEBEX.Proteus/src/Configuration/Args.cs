/*
 * Event argument types and delegates for user dialog events. DialogEventArgs carries the dialog,
 * and DialogResultEventArgs adds the form's DialogResult. Repository raises DialogLoad with the
 * first and DialogClosed with the second.
 */
namespace BRAVEBEX.Proteus.Configuration
{
    #region EventArgs
    public delegate void DialogEventHandler(object sender, DialogEventArgs e);

    public delegate void DialogResultEventHandler(object sender, DialogResultEventArgs e);

    public class DialogEventArgs : System.EventArgs
    {
        public UserDialog Dialog { get; set; }
        
        public DialogEventArgs() { }
        public DialogEventArgs(UserDialog pDialog)
        {
            Dialog = pDialog;
        }
    }
    
    public class DialogResultEventArgs : DialogEventArgs
    {
        public System.Windows.Forms.DialogResult DialogResult { get; set; }

        public DialogResultEventArgs() { }
    }
    #endregion EventArgs
}
