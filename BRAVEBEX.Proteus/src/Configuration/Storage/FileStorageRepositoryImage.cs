/*
 * Exposes an image file as a RepositoryImage. The name is the file name, and the bytes are read
 * from disk on every ImageData access. GetImage loads a Bitmap once and then returns that same
 * object.
 */
using System.IO;
using System.Drawing;

namespace BRAVEBEX.Proteus.Configuration.Storage
{
    public class FileStorageRepositoryImage : RepositoryImage
    {
        string gFilePath;
        Bitmap gBitMap;
        public FileStorageRepositoryImage(string pFilePath)
        {
            gFilePath = pFilePath;
        }

        public override byte[] ImageData
        {
            get { return File.ReadAllBytes(gFilePath); }
        }

        public override string Name
        {
            get
            {
                return Path.GetFileName(gFilePath);
            }
            set
            {
                // The name is taken from the path, so renaming is refused.
                throw new System.NotSupportedException("You are not allowed to change the filename of an image");              
            }
        }

        public override Image GetImage()
        {
            if (gBitMap == null) gBitMap = new Bitmap(gFilePath);
            return gBitMap;
        }

        public override Image GetThumbnail(Size pSize)
        {
            throw new System.NotImplementedException();
        }
    }
}
