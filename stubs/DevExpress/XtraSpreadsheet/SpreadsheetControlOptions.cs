// Stand-in for DevExpress SpreadsheetControlOptions: only the members this code calls.
using System.Globalization;
using System.Text;

namespace DevExpress.XtraSpreadsheet
{
    public class SpreadsheetControlOptions
    {
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public SpreadsheetImportOptions Import { get; } = new SpreadsheetImportOptions();
        public SpreadsheetBehaviorOptions Behavior { get; } = new SpreadsheetBehaviorOptions();
        public SpreadsheetViewOptions View { get; } = new SpreadsheetViewOptions();
    }
    public class SpreadsheetViewOptions
    {
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowRowHeaders { get; set; } = true;
    }
    public class SpreadsheetImportOptions
    {
        public TextImportOptions Csv { get; } = new TextImportOptions();
        public TextImportOptions Txt { get; } = new TextImportOptions();
    }
    public class TextImportOptions { public Encoding Encoding { get; set; } = Encoding.UTF8; }
    public class SpreadsheetBehaviorOptions { public CommentBehaviorOptions Comment { get; } = new CommentBehaviorOptions(); }
    public class CommentBehaviorOptions { public DocumentCapability ShowHide { get; set; } }
}
