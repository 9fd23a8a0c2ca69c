// Stand-in for DevExpress SuperToolTip: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.Utils
{
    public class SuperToolTip
    {
        public List<BaseToolTipItem> Items { get; } = new List<BaseToolTipItem>();
        public DefaultBoolean AllowHtmlText { get; set; }
        public int MaxWidth { get; set; }
        public void Setup(SuperToolTipSetupArgs info)
        {
            Items.Clear();
            if (!string.IsNullOrEmpty(info.Title.Text)) Items.Add(info.Title);
            if (!string.IsNullOrEmpty(info.Contents.Text)) Items.Add(info.Contents);
        }
        // The plain text of the items, one a line.
        public override string ToString() => string.Join("\n", Items.FindAll(i => i is ToolTipItem).ConvertAll(i => ((ToolTipItem)i).Text));
    }
}
