/*
 * Reads the offline workspace setting from OfflineWorkspace.xml in a repository folder through
 * XmlSerializer, and returns null when that file is absent.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Offline
{
    [Serializable]
    public class OfflineWorkspace
    {
        public string Workspace { get; set; }

        #region " Loading "

        public static OfflineWorkspace Load(string pRepositoryPath)
        {
            string vFilename = System.IO.Path.Combine(pRepositoryPath, "OfflineWorkspace.xml");
            // Only existence is checked here; a malformed file makes Deserialize throw.
            if (System.IO.File.Exists(vFilename))
            {
                FileStream vStream = File.OpenRead(vFilename);

                XmlSerializer vXmlSerializer = new XmlSerializer(typeof(OfflineWorkspace));
                // DTDs are ignored and no resolver is set, so parsing fetches no external
                // resources.
                XmlReader vReader = XmlReader.Create(vStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
                OfflineWorkspace vN = (OfflineWorkspace)vXmlSerializer.Deserialize(vReader);
                vStream.Close();
                return vN;
            }
            else return null;
        }

        #endregion
    }
}
