// Stand-in for DevExpress XRPageInfo: only the members this code calls.
using System;
using System.Xml.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    // Its brick gets the page number when the pages are known (XtraReport.CreateDocument, and PageList when pages are added).
    public class XRPageInfo : XRControl
    {
        public PageInfo PageInfo { get; set; } = PageInfo.NumberOfTotal;
        public string TextFormatString { get; set; } = "";
        protected override void PutStateToBrick(VisualBrick brick, PrintingSystemBase ps)
        {
            base.PutStateToBrick(brick, ps);
            brick.Value = this;
        }
        internal string GetText(int page, int count)
        {
            object value = PageInfo == PageInfo.DateTime ? (object)DateTime.Now : PageInfo == PageInfo.UserName ? Environment.UserName : PageInfo == PageInfo.None ? Text : page;
            string format = string.IsNullOrEmpty(TextFormatString) ? (PageInfo == PageInfo.NumberOfTotal ? "{0} / {1}" : "{0}") : TextFormatString;
            return string.Format(format, value, count);
        }
        internal override void SaveTo(XElement e) { base.SaveTo(e); e.SetAttributeValue("PageInfo", PageInfo); e.SetAttributeValue("TextFormatString", TextFormatString); }
        internal override void LoadFrom(XElement e)
        {
            base.LoadFrom(e);
            if (e.Attribute("PageInfo") != null) PageInfo = (PageInfo)Enum.Parse(typeof(PageInfo), (string)e.Attribute("PageInfo"));
            TextFormatString = (string)e.Attribute("TextFormatString") ?? TextFormatString;
        }
    }
}
