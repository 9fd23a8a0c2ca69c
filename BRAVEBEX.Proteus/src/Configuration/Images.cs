/*
 * Builds index-addressed image lists for report images and icons from repository storage and from
 * images embedded in the assembly, then publishes the loaded collection through a static property.
 * LoadImages fixes the order: repository GUI images, repository report images, embedded resource
 * icons, then repository icons, so a repository icon overwrites a resource icon in the same slot.
 * Each Add method first pads its list with 1x1 placeholder bitmaps up to the highest index. It
 * then writes each image into the slot parsed from its numeric name, with report names 1-based and
 * icon names 0-based.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using BRAVEBEX;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Util;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration 
{
    public class QSImageCollection
    {
        private ImageElementCollection gReportImageElementCollection = new ImageElementCollection();

        private ImageList gSortedReportImageList = new ImageList();
        private ImageList gSortedIconImageList = new ImageList();

        /// <summary>
        /// Assigned only at the end of LoadImages, so the two static accessors below return null
        /// until some instance has finished loading.
        /// </summary>
        public static QSImageCollection CurrentImages { get; set; }
        public static ImageList CurrentIconImageList
        {
            get
            {
                if (CurrentImages != null) return CurrentImages.gSortedIconImageList;
                return null;
            }
        }
        public static ImageElementCollection CurrentReportImageElementCollection
        {
            get
            {
                if (CurrentImages != null) return CurrentImages.ReportImageElementCollection;
                return null;
            }
        }

        public QSImageCollection()
        {
        }

        public ImageElementCollection ReportImageElementCollection
        {
            get { return gReportImageElementCollection; }
        }

        public ImageList SortedReportImageList
        {
            get { return gSortedReportImageList; }
        }

        public ImageList SortedIconImageList
        {
            get { return gSortedIconImageList; }
        }

        /// <summary>
        /// Report image names are 1-based: for names 1 to 5 the loader passes a maximum of 5, so
        /// the list is padded to six entries, images fill slots 0 to 4 and slot 5 stays a
        /// placeholder. A maximum of 0 or less adds nothing.
        /// </summary>
        private void AddReportImages(List<RepositoryImage> pUnsortedImages, int pMaxIndex)
        {
            // Fill blanks
            if (pMaxIndex > 0)
            {
                while (gSortedReportImageList.Images.Count <= pMaxIndex)
                {
                    Bitmap bitmap = new Bitmap(1, 1);
                    bitmap.Tag = "Undefined_" + (gSortedReportImageList.Images.Count + 1);
                    gSortedReportImageList.Images.Add(bitmap);
                }


                // Insert
                foreach (var image in pUnsortedImages)
                {
                    int index = GeneralUtil.ConvertToInteger(image.Name) - 1;
                    // A name that parses outside the padded range is skipped both here and in the
                    // element collection.
                    if (index >= 0 && index < gSortedReportImageList.Images.Count)
                    {
                        gSortedReportImageList.Images[index] = image.GetImage();
                        gReportImageElementCollection.Add(image.Name, image.GetImage());
                    }
                }
            }
        }

        /// <summary>
        /// Pads the same way as AddReportImages, but icon names map straight to their slot with no
        /// offset, so an icon named 3 lands at index 3.
        /// </summary>
        private void AddIconImages(List<RepositoryImage> pUnsortedIconImages, int pMaxIndex)
        {
            // Fill blanks
            if (pMaxIndex > 0)
            {
                while (gSortedIconImageList.Images.Count <= pMaxIndex)
                {
                    Bitmap bitmap = new Bitmap(1, 1);
                    bitmap.Tag = "Undefined_" + (gSortedIconImageList.Images.Count + 1);
                    gSortedIconImageList.Images.Add(bitmap);
                }

                // Insert
                foreach (var image in pUnsortedIconImages)
                {
                    int index = GeneralUtil.ConvertToInteger(image.Name);
                    if (index >= 0 && index < gSortedIconImageList.Images.Count) gSortedIconImageList.Images[index] = image.GetImage();
                }
            }
        }

        /// <summary>
        /// Collects every embedded resource under the configuration Resources prefix, tracks the
        /// highest slot from the text after the prefix and places the images in the icon list.
        /// Returns -1 when no resource matches, in which case AddIconImages does nothing.
        /// </summary>
        private int LoadResourceImages()
        {
            int maxIndex = -1;

            string startsWith = "BRAVEBEX.Proteus.Configuration.Resources.";
            List<RepositoryImage> imageList = new List<RepositoryImage>();
            Assembly ass = System.Reflection.Assembly.GetExecutingAssembly();

            string[] resourceNames = ass.GetManifestResourceNames();
            foreach (string resource in resourceNames)
            {
                if (resource.StartsWith(startsWith))
                {
                    ResourceImage image = new ResourceImage(ass, resource);
                    imageList.Add(image);

                    string name = resource.Substring(startsWith.Length);
                    int index = GeneralUtil.ConvertToInteger(name);
                    // Hack so that programmers can just drop in their Large icons.
                    if (index >= 1000) index = index % 1000;
                    // After the fold above, a resource numbered 1012 raises the maximum only to
                    // 12.
                    if (index > maxIndex) maxIndex = index;
                }
            }

            // Add icon images only.
            AddIconImages(imageList, maxIndex);

            return maxIndex;
        }

        /// <summary>
        /// Appends each repository image to pImageList and returns the highest slot, folding names
        /// of 1000 or more by modulo 1000, so 1012 counts as 12. The result is raised to at least
        /// the image count: names 1, 2 and 7 give 7, and an empty sequence gives 0 rather than -1,
        /// which still adds nothing downstream.
        /// </summary>
        private int LoadRepositoryImages(List<RepositoryImage> pImageList, IEnumerable<RepositoryImage> pRepositoryImages)
        {
            int maxIndex = -1;
            foreach (var image in pRepositoryImages)
            {
                int index = GeneralUtil.ConvertToInteger(image.Name);

                if (index >= 1000) index = index % 1000;

                if (index > maxIndex) maxIndex = index;
                pImageList.Add(image);
            }
            if (maxIndex < pImageList.Count) maxIndex = pImageList.Count;

            return maxIndex;
        }

        public int LoadRepositoryGuiImages(StorageProviderBase pStorage)
        {
            List<RepositoryImage> imageList = new List<RepositoryImage>();
            int maxIndex1 = LoadRepositoryImages(imageList, pStorage.GetGuiImages());

            return maxIndex1;
        }

        private int LoadRepositoryReportImages(StorageProviderBase pStorage)
        {
            List<RepositoryImage> imageList = new List<RepositoryImage>();
            int maxIndex1 = LoadRepositoryImages(imageList, pStorage.GetReportImages());
            AddReportImages(imageList, maxIndex1);

            return maxIndex1;
        }

        /// <summary>
        /// Runs after LoadResourceImages, so its images replace any resource icon in the same slot
        /// and extend the padding only if their maximum is higher.
        /// </summary>
        private int LoadRepositoryIconImages(StorageProviderBase pStorage)
        {
            List<RepositoryImage> imageList = new List<RepositoryImage>();
            int maxIndex1 = LoadRepositoryImages(imageList, pStorage.GetIconImages());
            AddIconImages(imageList, maxIndex1);

            return maxIndex1;
        }

        public void LoadImages(StorageProviderBase pStorage)
        {
            LoadRepositoryGuiImages(pStorage);
            LoadRepositoryReportImages(pStorage);
            LoadResourceImages();
            LoadRepositoryIconImages(pStorage);

            // Assigned last, so until loading finishes the static accessors still return the
            // previously published instance, or null.
            CurrentImages = this;
        }


    }

    /// <summary>
    /// Image backed by a manifest resource of the given assembly. It keeps the full resource name
    /// for reading and exposes only the text after the last dot as Name, which AddIconImages parses
    /// for the slot.
    /// </summary>
    public class ResourceImage : RepositoryImage
    {
        private Assembly gAssembly;
        private string gName;

        public ResourceImage(Assembly pAssembly, string pName)
        {
            gAssembly = pAssembly;
            gName = pName;
            Name = gName.Split('.').Last();
        }

        private System.IO.Stream GetImageStream()
        {
            return gAssembly.GetManifestResourceStream(gName);
        }

        /// <summary>
        /// Returns the whole resource as bytes, or null when the assembly has no resource of that
        /// name.
        /// </summary>
        public override byte[] ImageData
        {
            get
            {
                System.IO.Stream stream = GetImageStream();
                if (stream != null)
                {
                    byte[] buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, buffer.Length);
                    return buffer;
                }
                return null;
            }
        }

        /// <summary>
        /// Opens a fresh resource stream on every call and wraps it in a Bitmap without color
        /// management; returns null when the resource is missing.
        /// </summary>
        public override Image GetImage()
        {
            System.IO.Stream stream = GetImageStream();
            if (stream != null)
                return new Bitmap(stream, false);
            return null;
        }

        public override Image GetThumbnail(Size pSize)
        {
            throw new NotImplementedException();
        }
    }
}
