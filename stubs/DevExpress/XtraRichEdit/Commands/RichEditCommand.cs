// Stand-in for DevExpress RichEditCommand: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraRichEdit.Commands
{
    public abstract class RichEditCommand
    {
    }
}
