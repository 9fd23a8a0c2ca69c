/*
 * Describes a saved report: GUID references to a data filter and to a layout, an HTML-encoded
 * control tree XML, a list of report names, and optional header/footer and printer page settings.
 * GetDataFilter and GetLayout resolve the two GUIDs against lists that the caller passes in.
 * Equals and GetHashCode rely on PrimKey alone, while IsEqual compares the content fields. Clone
 * copies the settings into a new object with a fresh PrimKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Garlevan.Reporting.Designer;
using BRAVEBEX.Proteus.Configuration.Filter;

namespace BRAVEBEX.Proteus.Configuration.Layout
{
    public class ReportLayout : UserData
    {
        private bool gUseActiveFilter = false;
        /// <summary>
        /// Holds the encoded form. ControlXML encodes on set and decodes on get, so setting
        /// "&lt;a&gt;" stores "&amp;lt;a&amp;gt;" and reading gives "&lt;a&gt;" back.
        /// </summary>
        private string gControlXML = "";
        private List<string> gReports = new List<string>();
        /// <summary>
        /// Defaults to true, so a new report layout asks for a header and footer unless this is
        /// turned off.
        /// </summary>
        private bool gGenerateReportHeaderFooter = true;

        //Data Filter GUID
        public bool UseActiveFilter
        {
            get { return gUseActiveFilter; }
            set { gUseActiveFilter = value; }
        }

        public Guid FilterRef { get; set; }

        //PDS Layout GUID
        public Guid LayoutRef { get; set; }

        //Control Tree Store
        public string ControlXML
        {
            get
            {
                return HttpUtility.HtmlDecode(gControlXML);
            }
            set
            {
                gControlXML = HttpUtility.HtmlEncode(value);
            }
        }

        //List of PRDs
        public List<string> Reports
        {
            get { return gReports; }
        }

        public ReportHeaderFooter ReportHeaderFooter
        {
            get;
            set;
        }

        public bool GenerateReportHeaderFooter
        {
            get { return gGenerateReportHeaderFooter; }
            set { gGenerateReportHeaderFooter = value; }
        }

        public PrinterPageSettings PrinterPageSettings
        {
            get;
            set;
        }

        public DataFilter GetDataFilter(List<DataFilter> pDataFilterList)
        {
            DataFilter lResult = null;

            // Returns null for a null or empty list or when nothing matches. Every item is checked
            // without stopping, so if two filters share the GUID, the last one wins.
            if (pDataFilterList != null && pDataFilterList.Count > 0)
            {
                foreach (DataFilter lItem in pDataFilterList)
                {
                    if (lItem.PrimKey == this.FilterRef)
                    {
                        lResult = lItem;
                    }
                }
            }

            return lResult;
        }

        public UserData GetLayout(UserDataList pUserDataList)
        {
            UserData lResult = null;
            // Same rule as GetDataFilter: null when there is no list or no match, and the last
            // item with the matching PrimKey when there are several.
            if (pUserDataList != null && pUserDataList.Count > 0)
            {
                foreach (UserData item in pUserDataList)
                {
                    if (item.PrimKey == this.LayoutRef)
                    {
                        lResult = item;
                    }
                }
            }
            return lResult;
        }

        /// <summary>
        /// Identity is the PrimKey alone, in line with GetHashCode, so two layouts with the same
        /// key count as equal even when their content differs.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool lResult = false;
            ReportLayout lData = obj as ReportLayout;
            lResult = (lData != null && this.PrimKey == lData.PrimKey);
            return lResult;
        }

        public bool IsEqual(object obj)
        {
            bool lResult = false;

            ReportLayout lData = obj as ReportLayout;
            if (lData == null)
                return false;

            // For the text fields, a null value on the other object counts as a match, so only the
            // fields it sets must equal this object's. Page settings and header/footer are
            // compared only when both sides have them.
            bool lPath = (lData.Path == null || lData.Path.CompareTo(this.Path) == 0);
            bool lPageSettings = ((lData.PrinterPageSettings != null && this.PrinterPageSettings != null) ? lData.PrinterPageSettings.Equals(this.PrinterPageSettings) : true);
            bool lHeaderFooter = ((lData.ReportHeaderFooter != null && this.ReportHeaderFooter != null) ? lData.ReportHeaderFooter.Equals(this.ReportHeaderFooter) : true);
            bool lGenHeaderFooter = lData.GenerateReportHeaderFooter == this.GenerateReportHeaderFooter;
            bool lXml = (lData.ControlXML == null || lData.ControlXML.CompareTo(this.ControlXML) == 0);
            bool lCaption = (lData.Caption == null || lData.Caption.CompareTo(this.Caption) == 0);
            bool lDescrption = (lData.Description == null || lData.Description.CompareTo(this.Description) == 0);
            bool lEntityID = (lData.EntityID == null || lData.EntityID.CompareTo(this.EntityID) == 0);
            bool lFilter = lData.FilterRef.Equals(this.FilterRef);
            bool lLayout = lData.LayoutRef.Equals(this.LayoutRef);

            lResult = lPath && lPageSettings && lHeaderFooter && lGenHeaderFooter && lXml && lCaption && lDescrption && lEntityID && lFilter && lLayout;

            if (lResult)
            {
                if (lData.Reports.Count > 0 && lData.Reports.Count == this.Reports.Count)
                {
                    for (int i = 0; i < this.Reports.Count; i++)
                    {
                        if (lData.Reports[i].CompareTo(this.Reports[i]) != 0)
                        {
                            lResult = false;
                            break;
                        }
                    }
                }
            }

            return lResult;
        }

        public override UserData Clone(string pCreatedBy)
        {
            ReportLayout lResult = new ReportLayout();

            lResult.PrimKey = Guid.NewGuid();
            lResult.Path = this.Path;
            lResult.Public = this.Public;
            lResult.EntityID = this.EntityID;
            lResult.Caption = this.Caption;
            lResult.Description = this.Description;
            lResult.CreatedBy = pCreatedBy;
            lResult.Created = DateTime.Now;
            lResult.UseActiveFilter = this.UseActiveFilter;
            lResult.FilterRef = this.FilterRef;
            lResult.LayoutRef = this.LayoutRef;
            // Copies the backing field directly, so the stored encoded text carries over as is
            // instead of being decoded and encoded again.
            lResult.gControlXML = this.gControlXML;
            // Header/footer and page settings are copied through their own Clone methods when
            // present, so the copy does not share them with the source. A null value stays null.
            if (this.ReportHeaderFooter != null)
                lResult.ReportHeaderFooter = (ReportHeaderFooter)this.ReportHeaderFooter.Clone();
            lResult.GenerateReportHeaderFooter = GenerateReportHeaderFooter;
            if (this.PrinterPageSettings != null)
                lResult.PrinterPageSettings = (PrinterPageSettings)this.PrinterPageSettings.Clone();

            // Reports has no setter, so the names are added into the new object's own list.
            foreach (string item in Reports)
            {
                lResult.Reports.Add(item);
            }

            return lResult;
        }

        public override int GetHashCode()
        {
            return (this.PrimKey != null) ? this.PrimKey.GetHashCode() : 0;
        }
    }
}
