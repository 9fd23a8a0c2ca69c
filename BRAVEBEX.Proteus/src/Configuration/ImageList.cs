using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;

namespace BRAVEBEX.Proteus.Configuration
{
    /// <summary>
    /// Wrapper class for a list of ImageElement objects
    /// </summary>
    public class ImageElementCollection : System.Collections.Generic.List<ImageElement>
    {
        /// <summary>
        /// Locates an image element in the collection by key.
        /// </summary>
        /// <param name="pKey"></param>
        /// <returns>The image element corresponding to the key or null</returns>
        public ImageElement Find(string pKey)
        {
            ImageElement lFound = null;
            foreach (ImageElement lIE in this)
            {
                // Keys compare case-insensitively, and the first match wins, so "Logo" and "logo"
                // refer to the same element.
                if (lIE.Key.ToLower().CompareTo(pKey.ToLower()) == 0)
                {
                    lFound = lIE;
                    break;
                }
            }
            return lFound;
        }

        /// <summary>
        /// Adds an image element to the collection with the given key and image
        /// </summary>
        /// <param name="pKey">the key</param>
        /// <param name="pImage">The image to store</param>
        public void Add(string pKey, Image pImage)
        {
            // An existing key keeps its element and only has its bytes replaced, so no duplicate
            // keys are added through this method.
            ImageElement lIE = Find(pKey);
            if (lIE == null)
            {
                lIE = new ImageElement();
                lIE.Key = pKey;
                this.Add(lIE);
            }
            MemoryStream lMS = new MemoryStream();
            // Saving in the image's own RawFormat keeps its original encoding instead of
            // converting it.
            pImage.Save(lMS, pImage.RawFormat);
            lIE.ImageData = lMS.ToArray();
        }
    }

    /// <summary>
    /// An image/key pair
    /// </summary>
    public class ImageElement
    {
        public string Key { get; set; }
        public byte[] ImageData { get; set; }
    }
}
