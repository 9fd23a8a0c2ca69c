// Stand-in for DevExpress XRPictureBox: only the members this code calls.
using System;
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) => new ImageBrick(this);
        protected override void PutStateToBrick(VisualBrick brick, PrintingSystemBase ps)
        {
            base.PutStateToBrick(brick, ps);
            brick.Text = "";
            ((ImageBrick)brick).Image = Image;
        }
        internal override void SaveTo(XElement e)
        {
            base.SaveTo(e);
            if (Image == null) return;
            using (var ms = new MemoryStream()) { new Bitmap(Image).Save(ms, System.Drawing.Imaging.ImageFormat.Png); e.SetAttributeValue("Image", Convert.ToBase64String(ms.ToArray())); }
        }
        internal override void LoadFrom(XElement e)
        {
            base.LoadFrom(e);
            if (e.Attribute("Image") != null) Image = Image.FromStream(new MemoryStream(Convert.FromBase64String((string)e.Attribute("Image"))));
        }
    }
}
