/*
 * Declares the delegate type for handlers that take a sender and a TextPasteEventArgs.
 */
namespace BRAVEBEX.Windows.Controls
{
    public delegate void TextPasteHandler(object sender, TextPasteEventArgs e);
}
