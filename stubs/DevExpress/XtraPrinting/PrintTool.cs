// Stand-in for DevExpress PrintTool: only the members this code calls.
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraPrinting.Preview;

namespace DevExpress.XtraPrinting
{
    // Preview and printing are plain: the preview shows the pages (PrintControl), printing creates the document only.
    public class PrintTool : IDisposable
    {
        PrintPreviewFormEx previewForm;
        public PrintTool(PrintingSystemBase printingSystem) { PrintingSystem = printingSystem; }
        public PrintingSystemBase PrintingSystem { get; }
        public PrintPreviewFormEx PreviewForm => previewForm ?? (previewForm = new PrintPreviewFormEx { PrintingSystem = PrintingSystem });
        protected virtual void CreateDocumentIfEmpty() { }
        public void ShowPreview() => ShowPreview(null, null);
        public void ShowPreview(UserLookAndFeel lookAndFeel) => ShowPreview(null, lookAndFeel);
        public void ShowPreview(IWin32Window owner, UserLookAndFeel lookAndFeel) { CreateDocumentIfEmpty(); PreviewForm.Show(owner); }
        public DialogResult ShowPreviewDialog() => ShowPreviewDialog(null, null);
        public DialogResult ShowPreviewDialog(IWin32Window owner, UserLookAndFeel lookAndFeel) { CreateDocumentIfEmpty(); return PreviewForm.ShowDialog(owner); }
        public void ClosePreview() => previewForm?.Close();
        /// <summary>
        /// Nothing is sent to a printer here, unlike DevExpress, which prints to the default or
        /// named printer. PrintDialog likewise shows no dialog and always returns false.
        /// </summary>
        public void Print() => CreateDocumentIfEmpty();
        public void Print(string printerName) => CreateDocumentIfEmpty();
        public bool? PrintDialog() { CreateDocumentIfEmpty(); return false; }
        public virtual void Dispose() => previewForm?.Dispose();
    }
}
