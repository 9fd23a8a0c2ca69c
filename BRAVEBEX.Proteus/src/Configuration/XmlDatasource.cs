/*
 * Fetches XML over HTTP and turns it into a DataTable. XmlDataConnection issues the request with
 * optional credentials and Content-Type and SOAPAction headers, buffering the response in memory.
 * XmlDataSource calls it with its own post data and SOAP action, optionally runs its
 * field-replaced XSLT over the result, and returns the first table of the DataSet read from the
 * output. Fill merges that table into a caller's table, and the string properties raise change
 * notifications only when the value actually changes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Serialization;


namespace BRAVEBEX.Proteus.Configuration
{
    public class XmlDataConnection : DataConnection
    {
        private string gMethod;
        private string gContentType;

        /// <summary>
        /// Passes as long as the endpoint returns well-formed XML, with network and parse failures
        /// surfacing as exceptions. No post data is sent, so the request is always a download.
        /// </summary>
        public override void Test()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(GetXmlData(null, null));
        }

        [Description("The method (GET or POST) used to retrieve data from this connection")]
        [XmlAttribute()]
        [PropertyOrder(0)]
        [Category("General")]
        public string Method
        {
            get
            {
                return gMethod;
            }
            set
            {
                if (value != gMethod)
                {
                    gMethod = value;
                    OnPropertyChanged("Method");
                }
            }
        }

        [Description("The content type of data being posted to the XML data connection")]
        [XmlAttribute()]
        [PropertyOrder(0)]
        [Category("General")]
        public string ContentType
        {
            get
            {
                return gContentType;
            }
            set
            {
                if (value != gContentType)
                {
                    gContentType = value;
                    OnPropertyChanged("ContentType");
                }
            }
        }

        public Stream GetXmlData(string pPostData, string pSoapAction)
        {
            WebClient client = new WebClient();

            // An empty but non-null Username still sets credentials.
            if (Username != null)
                client.Credentials = new NetworkCredential(Username, Password);

            if (!string.IsNullOrEmpty(ContentType))
                client.Headers["Content-Type"] = ContentType;

            if (!string.IsNullOrEmpty(pSoapAction))
                client.Headers["SOAPAction"] = pSoapAction;

            // Method is compared case-sensitively, so only exactly "GET" forces a download. When
            // post data is present, any other value is passed as the verb for an upload of the
            // UTF-8 encoded post data.
            if (Method == "GET" || string.IsNullOrEmpty(pPostData))
                return new MemoryStream(client.DownloadData(GetConnectionString()));
            else
                return new MemoryStream(client.UploadData(GetConnectionString(), Method, System.Text.Encoding.UTF8.GetBytes(pPostData)));
        }
    }

    public class XmlDataSource : DataSourceBase
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlDataSource"/> class.
        /// </summary>
        public XmlDataSource()
        {
        }

        public override object Clone()
        {
            // Copies the configuration into a new source, prefixing EntityID with "Copy of ".
            XmlDataSource dataSource = new XmlDataSource();
            dataSource.AccessibilityContext = AccessibilityContext;
            dataSource.DataConnectionID = DataConnectionID;
            dataSource.EntityID = "Copy of " + EntityID;
            dataSource.Fields = Fields;
            dataSource.NoOfRowsToPersist = NoOfRowsToPersist;
            dataSource.PersistedData = PersistedData;
            dataSource.UsePersistedDataExpression = UsePersistedDataExpression;
            dataSource.Xslt = Xslt;
            dataSource.PostData = PostData;
            dataSource.SoapAction = SoapAction;
            return dataSource;
        }

        /// <summary>
        /// Null when the connection is missing or of another type; LoadData checks the type before
        /// reaching GetXmlData.
        /// </summary>
        private XmlDataConnection XmlDataConnection
        {
            get { return DataConnection as XmlDataConnection; }
        }

        /// <summary>
        /// Throws when no connection is set or the connection is not an XmlDataConnection, and
        /// returns null when the XML yields no table.
        /// </summary>
        protected override System.Data.DataTable LoadData(int pTopN, int pTimeOut)
        {
            if (DataConnection == null) throw new Exception("No Data Connection set for this Data Source");

            if (DataConnection is XmlDataConnection)
            {
                System.IO.Stream stream = GetXmlData();
                if (!string.IsNullOrEmpty(Xslt))
                {
                    string xslt = Repository.Current.ReplaceFields(Xslt);
                    // The field-replaced stylesheet text is recorded as the executed statement.
                    ExecutedStatement = xslt;

                    StringReader reader = new StringReader(xslt);
                    XmlTextReader textReader = new XmlTextReader(reader);
                    // The stylesheet reader itself gets no resolver; includes and imports are
                    // resolved by the XmlUrlResolver passed to Load.
                    textReader.XmlResolver = null;

                    XmlReaderSettings dataReaderSettings = new XmlReaderSettings();
                    // With DTDs prohibited, a source document that declares one fails to parse
                    // instead of being processed.
                    dataReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
                    dataReaderSettings.XmlResolver = null;
                    XPathDocument doc = new XPathDocument(XmlReader.Create(stream, dataReaderSettings));


                    // Create the new instance of the XslCompiledTransform class.
                    XslCompiledTransform proc = new XslCompiledTransform();

                    // Load the stylesheet. This method also resolves the stylesheet and 
                    // any included or imported stylesheets.
                    proc.Load(textReader, XsltSettings.Default, new XmlUrlResolver());

                    // Create a stream and XmlTextWriter for the output results.
                    System.IO.MemoryStream str = new MemoryStream();
                    // The transform writes UTF-8 XML into memory, and that buffer replaces the
                    // fetched stream as input for ReadXml.
                    XmlTextWriter w = new XmlTextWriter(str, System.Text.Encoding.UTF8);

                    // Execute the transform and output the results to an XmlWriter.
                    proc.Transform(doc, null, w);

                    // This is needed to make sure the stream returns anything!
                    str.Position = 0;

                    // Set the stream
                    stream = str;
                }


                DataSet set = new DataSet();
                // ReadXml infers a schema when the XML carries none; for example,
                // <rows><row><a>1</a></row></rows> gives a table named row with column a. Only the
                // first table is returned.
                set.ReadXml(stream);
                if (set.Tables.Count > 0)
                    return set.Tables[0];
                else
                    return null;
            }
            else
                throw new Exception("XML Data Sources will only work with XML Data Connections");
        }

        /// <summary>
        /// Loads without a row limit and merges with preserveChanges set, so pending changes in
        /// matching rows of pTable are kept. Nothing is merged when LoadData returns null.
        /// </summary>
        public override void Fill(DataTable pTable)
        {
            DataTable table = LoadData(0, 0);
            if (table != null)
                pTable.Merge(table, true);
        }

        /// <summary>
        /// Uses this source's post data and SOAP action, so sources sharing one connection can send
        /// different requests.
        /// </summary>
        private Stream GetXmlData()
        {
            return XmlDataConnection.GetXmlData(PostData, SoapAction);
        }

        [Description("The XSL Transformation used to transform XML to a DataTable")]
        [XmlAttribute()]
        [PropertyOrder(0)]
        [Category("General")]
        public string Xslt
        {
            get
            {
                return gXslt;
            }
            set
            {
                if (value != gXslt)
                {
                    gXslt = value;
                    OnPropertyChanged("Xslt");
                }
            }
        }

        [Description("The data to post to the XML data connection")]
        [XmlAttribute()]
        [PropertyOrder(0)]
        [Category("General")]
        public string PostData
        {
            get
            {
                return gPostData;
            }
            set
            {
                if (value != gPostData)
                {
                    gPostData = value;
                    OnPropertyChanged("PostData");
                }
            }
        }

        [Description("The SOAPAction header to use for the XML data connection")]
        [XmlAttribute()]
        [PropertyOrder(0)]
        [Category("General")]
        public string SoapAction
        {
            get
            {
                return gSoapAction;
            }
            set
            {
                if (value != gSoapAction)
                {
                    gSoapAction = value;
                    OnPropertyChanged("SoapAction");
                }
            }
        }

        /// <summary>
        /// Backing fields for the three properties above, whose setters call OnPropertyChanged only
        /// when the new value differs.
        /// </summary>
        private string gXslt;
        private string gPostData;
        private string gSoapAction;
    }
}
