// Stand-in for DevExpress LocalizableToolboxItem: only the members this code calls.
using System;
using System.Drawing.Design;

namespace DevExpress.XtraReports.UserDesigner.Native
{
    public class LocalizableToolboxItem : ToolboxItem
    {
        public LocalizableToolboxItem(Type toolType) : base(toolType) { }
    }
}
