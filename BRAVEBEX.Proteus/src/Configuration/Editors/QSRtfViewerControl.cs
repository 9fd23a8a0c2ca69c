using System;
using System.Data;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Util;
using DevExpress.XtraRichEdit;
using DevExpress.XtraEditors;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
  using DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat;
  /// <summary>
  /// Displays a Rtf text document
  /// </summary>
  public partial class QSRtfViewerControl : DevExpress.XtraEditors.XtraUserControl
  {
    private string gRtfPath = "";
    private string gImageFolder = "";
    private string gHtmlRecordTemplate = "";
    private string gHtmlImageTemplate = "";

    /// <summary>
    /// instance constructor
    /// </summary>
		public QSRtfViewerControl()
		{
			InitializeComponent();
      richEditControl1.ReadOnly = true;
    }

    /// <summary>
    /// return the embedded rich edit control
    /// </summary>
    public DevExpress.XtraRichEdit.RichEditControl RichTextControl
    {
      get { return richEditControl1; }
    }

    /// <summary>
    /// return the Rtf text
    /// </summary>
    public string RtfText
    {
      get { return richEditControl1.RtfText; }
    }

    /// <summary>
    /// Setting the path to a Rtf file will automatically load the file 
    /// into the control
    /// </summary>
    public string RtfPath
    {
      get { return gRtfPath; }
      set
      {
        try
        {
          if (String.IsNullOrEmpty(value))
            richEditControl1.ResetText();
          else
          {
            //get current DataRow from data source
            BindingSource ds = null;
            DataRow dr = null;
            // Only a BindingSource in Tag supplies a record; with any other Tag, or a current item
            // that is not a DataRowView, dr stays null and no field substitution happens.
            if ((Tag != null) && (Tag is BindingSource))
            {
              ds = (BindingSource)Tag;
              if (ds.Current is DataRowView)
                dr = ((DataRowView)ds.Current).Row;
            }

            //perform image replacements for standard fieldnames
            string imagepath = "";
            string htmlrecord = HtmlRecordTemplate;
            string htmlimage = HtmlImageTemplate;
            // The document kind is decided from the whole value, so with a comma list only the
            // last entry's extension counts.
            bool isRtfDocument = value.ToLower().EndsWith(".rtf") ||
              value.ToLower().EndsWith(".docx");

            //this assumes multiple images or files per string
            string[] baseFilePath = value.Split(',');
            int index = 1;

            if (dr != null)
            {
              htmlrecord = GeneralUtil.ConvertFromSquareBracketToCurlyNotation(htmlrecord);
              htmlimage = GeneralUtil.ConvertFromSquareBracketToCurlyNotation(htmlimage);

              //process html data to replace [FIELDS] with Proper Data
              imagepath = GridUtil.GetFormattedString(dr, htmlrecord).Replace(System.Environment.NewLine, "<br>");
            }

            foreach (string sFile in baseFilePath)
            {
              //determine absolute file path
              string fileToLoad = sFile.Trim();

              // file path contains abslute path and should not be transformed
              if (fileToLoad.StartsWith("\\") && !fileToLoad.StartsWith(@"\\"))
                fileToLoad = GeneralUtil.GetRelativeRepositoryFolder(
                             ImageFolder) + fileToLoad;
              else if ((fileToLoad.Length > 0) &&
                       (!fileToLoad.StartsWith(@"\\")) &&
                       (fileToLoad.Substring(1, 1) != ":"))
                //appended filename that needs NO leading \ (ie. FilePath="" FileName="pic.jpg")
                fileToLoad = GeneralUtil.GetRelativeRepositoryFolder(
                              ImageFolder) + "\\" + fileToLoad;

              //load standard Rt Editor
              if (isRtfDocument)
              {
                // Only the first entry is loaded for a rich-text document; the break skips the
                // rest and the HTML assignment below.
                RichTextControl.LoadDocument(fileToLoad);
                break;
              }

              //does path exist ?
              if (!System.IO.File.Exists(fileToLoad))
                imagepath += "<span style=\"color:red\">NOTE!: Could not load image: '" + 
                  sFile + "'</span><br><br>";
              else
              {
                //gather image specific information
                System.IO.FileInfo fif = new System.IO.FileInfo(fileToLoad);
                // FILEPATH receives the resolved path while FILENAME keeps the entry as written;
                // INDEX starts at 1.
                string fileheader = htmlimage.Replace("[FILEPATH]", 
                  fileToLoad).Replace("[FILENAME]", 
                  sFile).Replace("[INDEX]", index.ToString());
                // The "d" format follows the current culture's short date pattern.
                fileheader = fileheader.Replace("[FILEDATE]", 
                  fif.CreationTime.ToString("d"));
                // Square-bracket field names are left in the image template, so they are filled
                // only when a record is present.
                if (dr != null)
                  fileheader = GridUtil.GetFormattedString(dr, fileheader).Replace(
                    System.Environment.NewLine, "<br>");
                imagepath += fileheader;
              }
              // The index also advances for missing files, so numbering tracks the entry's
              // position in the list.
              index++;
            }

            //load Html
            if (!isRtfDocument)
              RichTextControl.HtmlText = imagepath;
          }
        }
        catch
        {
          // Any failure, such as a missing file, a bad path or a template error, leaves an empty
          // document rather than raising.
          richEditControl1.ResetText();
        }
        // The path is stored even when loading failed or the value was empty, so the getter
        // returns what was last set.
        gRtfPath = value;
      }
    }

    /// <summary>
    /// return the image folder where to find the images
    /// </summary>
    public string ImageFolder
    {
      get { return gImageFolder; }
      set { gImageFolder = value; }
    }

    /// <summary>
    /// specify a Html template for a given record
    /// </summary>
    public string HtmlRecordTemplate
    {
      get { return gHtmlRecordTemplate; }
      set { gHtmlRecordTemplate = value;}

    }

    /// <summary>
    /// specify a Html template for a given image
    /// </summary>
    public string HtmlImageTemplate
    {
      get { return gHtmlImageTemplate; }
      set { gHtmlImageTemplate = value; }
    }

    /// <summary>
    /// return the compressed Rtf text
    /// </summary>
    public string RtfTextCompressed
    {
      get
      {
        return Base64Compressor.Compress(richEditControl1.RtfText);
      }
    }

    /// <summary>
    /// transfer Rtf text to clip board
    /// </summary>
    public void SendToClipBoard()
    {
      // The clipboard receives the RTF markup under the rich-text format, not plain text.
      System.Windows.Forms.Clipboard.SetText(RtfText, TextDataFormat.Rtf);
    }

    /// <summary>
    /// Save the current document to the file
    /// </summary>
    /// <param name="pFileName">File Name</param>
    /// <param name="pDocumentFormat">Document Format</param>
    public void SaveToFile(string pFileName, string pDocumentFormat)
    {
      DocumentFormat df = DocumentFormat.Rtf;
      
      // An empty format or "Rtf" keeps the default; other names are parsed without regard to case
      // and throw for unknown values.
      if ((!String.IsNullOrEmpty(pDocumentFormat)) && (pDocumentFormat != "Rtf"))
      {
        df = (DocumentFormat)Enum.Parse(typeof(DocumentFormat), pDocumentFormat, true);
      }

      RichTextControl.SaveDocument(pFileName, df);
    }
  }
}
