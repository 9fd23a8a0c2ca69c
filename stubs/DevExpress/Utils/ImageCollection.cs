// Stand-in for DevExpress ImageCollection: only the members this code calls.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageCollection : Component
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container.Add(this); }
        /// <summary>
        /// DevExpress returns its own Images type, not ImageList's collection.
        /// </summary>
        public System.Windows.Forms.ImageList.ImageCollection Images => list.Images;
        readonly System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
        public void AddImage(Image image, string name) => list.Images.Add(name, image);
        public void AddImage(Image image) => list.Images.Add(image);
    }
}
