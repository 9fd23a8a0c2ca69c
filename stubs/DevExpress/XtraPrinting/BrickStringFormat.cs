// Stand-in for DevExpress BrickStringFormat: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public class BrickStringFormat
    {
        public BrickStringFormat() : this(StringFormat.GenericDefault) { }
        public BrickStringFormat(StringFormat value) { Value = (StringFormat)value.Clone(); }
        public StringFormat Value { get; }
        public StringAlignment Alignment => Value.Alignment;
        public StringAlignment LineAlignment => Value.LineAlignment;
    }
}
