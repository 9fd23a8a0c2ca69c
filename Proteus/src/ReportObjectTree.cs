/*
 * Shows report layouts in a folder tree built on ObjectTree and keeps each node's stored
 * ReportLayout in step with it. Init must run first, because editing and saving use the report
 * manager, workspace and login it sets. Editing the focused node runs the report wizard and copies
 * the result back into the node. The layout is then saved through the repository, and the node's
 * icon and destination indexes are set from the layout's control XML.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;

using System;
using System.Windows.Forms;

using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Data;
using Proteus.Reporting;
using BRAVEBEX.Proteus.Util;

namespace Proteus
{
    public class ReportObjectTree : ObjectTree
    {
       /// <summary>
       /// Set only by Init; the edit handler calls RunWizard on it, so editing before Init fails.
       /// </summary>
       private Proteus.Reporting.ReportManager gReportManager;

        private Workspace Workspace { get; set; }
        private string Login { get; set; }
        private string LoginFullName { get; set; }

        public ReportObjectTree()
        {
            this.gEditObjectBarButtonItem.Caption = "Edit Item";
        }

        public FolderHierarchyDataList ObjectDataList
        {
            get { return gObjectDataList; }
        }

        public void Init(Proteus.Reporting.ReportManager pReportManager, Workspace pWorkspace, String pLogin, String pLoginFullName)
        {
            gReportManager = pReportManager;
            Workspace = pWorkspace;
            Login = pLogin;
            LoginFullName = pLoginFullName;
        }
    
        /// <summary>
        /// Creates a ReportLayout for a node that has none, using the node ID as PrimKey and
        /// stamping creator and time. It then copies name, description and public flag onto the
        /// layout. Path changes only when the node has a parent, so a root node keeps any earlier
        /// Path.
        /// </summary>
        public int SaveReportLayouts(FolderHierarchyData pFolderHierarchyData, Boolean pDoSave)
        {
            int wResult = 0;
            ReportLayout wReportLayout;

            if (pFolderHierarchyData.UserData == null)
            {
                wReportLayout = new ReportLayout();
                wReportLayout.CreatedBy = Login;
                wReportLayout.Created = DateTime.Now;
                wReportLayout.PrimKey = pFolderHierarchyData.ID;
                pFolderHierarchyData.UserData = wReportLayout;
            }
            else
                wReportLayout = (ReportLayout) pFolderHierarchyData.UserData;
            
            wReportLayout.Caption = pFolderHierarchyData.Name;
            wReportLayout.Description = pFolderHierarchyData.Description;
            wReportLayout.UpdatedBy = Login;
            wReportLayout.Updated = DateTime.Now;
            wReportLayout.Public = pFolderHierarchyData.IsPublic;
            if (pFolderHierarchyData.Parent != null)
                wReportLayout.Path = pFolderHierarchyData.Parent.Name;

            // A failed save is logged and swallowed, so InStorage stays as it was and the method
            // still returns 0, as it does on every path.
            if (pDoSave)
            {
                try
                {
                    Repository.Current.Storage.SaveReportLayout(Workspace, wReportLayout);
                    pFolderHierarchyData.InStorage = true;
                }
                catch (Exception wException)
                {
                    Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "SaveReportLayout Failed : " + wReportLayout.Caption + " : " + GeneralUtil.GetCustomExceptionMessage(wException));
                }
            }

            return wResult;
        }

       /// <summary>
       /// Parses the layout's control XML. Enum.Parse ignores case but throws if cReportType or
       /// cOutputTo is not a member name.
       /// </summary>
       public void SetReportImages(ReportLayout pReportLayout, FolderHierarchyData vData)
       {

            System.Xml.XmlDocument wXmlDocument = new System.Xml.XmlDocument();
            wXmlDocument.LoadXml(pReportLayout.ControlXML);
            String wReportType = XMLSerialization.GetControlValue(wXmlDocument, "cReportType");
            String wOutputTo = XMLSerialization.GetControlValue(wXmlDocument, "cOutputTo");
            String wHistogramType = XMLSerialization.GetControlValue(wXmlDocument, "cHistogramType");
            // Enum values are shifted down by one to form a zero-based image index, so a report
            // type with value 2 gives index 1.
            int wImageType = (int)(ReportType)Enum.Parse(typeof(ReportType), wReportType, true) - 1;
            //This is ugly. cHistogramType is only stored when Report Type is Histogram. 
            //So ReportType references in the switch might be off by one for everything below Histogram if cHistogramTypee isn't Regular
            //Result was that if everything was the same except HistogramType changed from regular to graphic, the report image was the same
            if (wImageType == 1 && wHistogramType.ToUpper()!= "REGULAR") //'1' for 'Histogram enum
            {
                wImageType = 5;// corresponds to Graphic Histogram
            }
            // Uses the same minus-one shift as the image index, giving a zero-based destination
            // index.
            int wDestinationIndex = (int)(ReportDestination)Enum.Parse(typeof(ReportDestination), wOutputTo, true) - 1;

            Console.Out.WriteLine("SetReportImages: " + wImageType + " : " + wDestinationIndex);

            vData.ImageIndex = wImageType;
            vData.DestinationIndex = wDestinationIndex;

            // Rebinds and repaints so the tree shows the new icon indexes.
            gObjectTreeList.RefreshDataSource();
            gObjectTreeList.Refresh();
            Refresh();
        }
        /// <summary>
        /// The focused node's Id indexes the data list. A node with no layout passes null to the
        /// wizard, and nothing changes unless the wizard returns true.
        /// </summary>
        protected override void gEditObjectBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            TreeListNode wTreeListNode = gObjectTreeList.FocusedNode;
            FolderHierarchyData wFolderHierarchyData = gObjectDataList[wTreeListNode.Id];
            ReportLayout wReportLayout = null;

            if (wFolderHierarchyData.UserData != null)
                wReportLayout = (ReportLayout)wFolderHierarchyData.UserData;

            if (gReportManager.RunWizard(wReportLayout, Login, LoginFullName, gObjectDataList))
            {
                wFolderHierarchyData.Name = gReportManager.ReportLayout.Caption;
                wFolderHierarchyData.Description = gReportManager.ReportLayout.Description;
                // The node takes the wizard's layout before the save, so SaveReportLayouts updates
                // that object instead of creating a new one.
                wFolderHierarchyData.UserData = gReportManager.ReportLayout;
                // Copies the primary key from the wizard's original layout, so the save keeps the
                // key that layout had.
                wFolderHierarchyData.UserData.PrimKey = gReportManager.OriginalReportLayout.PrimKey;

                SaveReportLayouts(wFolderHierarchyData, true);
                // Runs after the save, so the icons reflect the layout just written.
                SetReportImages(gReportManager.ReportLayout, wFolderHierarchyData);
            }
        }

        /// <summary>
        /// Gives an empty source name before Init has supplied a workspace.
        /// </summary>
        public String GetLogSource()
        {
            if (Workspace != null)
                return Workspace.Title;
            else
                return "";
        }
    }
}
