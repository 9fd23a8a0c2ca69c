/*
 * A TextBox that intercepts paste messages and raises TextPaste with the clipboard text before the
 * normal paste runs. A handler that sets Handled suppresses the default insertion.
 */
using System;
using System.Windows.Forms;

namespace BRAVEBEX.Windows.Controls
{
    public class TextBoxWithPaste :TextBox
    {
        public event TextPasteHandler TextPaste;

        protected override void WndProc(ref Message m)
        {
            bool handled = false;
            switch (m.Msg)
            {
                case 0x0302: //WM_PASTE
                    TextPasteEventArgs e = new TextPasteEventArgs();
                    // The clipboard is read once per paste. With no subscriber, Handled stays
                    // false and the default paste proceeds.
                    e.Text = Clipboard.GetText();
                    OnTextPaste(e);
                    handled = e.Handled;
                    break;

            }

            if (!handled)
            {
                base.WndProc(ref m);
            }
        }


        protected void OnTextPaste(TextPasteEventArgs e)
        {
            if (TextPaste != null)
            {
                TextPaste(this, e);
            }

        }


    }

    public class TextPasteEventArgs : EventArgs
    {
        public string Text { get; set; }
        public bool Handled { get; set; }
    }
}
