/*
 * Shows a tree diagram rooted at the binding source's current row, and rebuilds it whenever that
 * row changes. Init stores the source, the relations table and the resolved initialize expression,
 * then hooks CurrentChanged to RefreshDiagram. RefreshDiagram passes CreateDiagramObject a fresh
 * visited set, and CreateDiagramObject recurses through GetChildRows to label each row and attach
 * its children. The initialize expression is evaluated only when RunInitializeExpression is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using BRAVEBEX.Diagrams;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;

namespace Proteus.Tools
{
    /// <summary>
    /// A data layout's diagram: the current row of its binding source as the root, with the rows it leads to
    /// (through the relations table's predecessor/successor columns, or else the table's child relations) below it.
    /// </summary>
    public class QSDiagramControl : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly DiagramControl cDiagramControl = new DiagramControl { Dock = DockStyle.Fill };
        private QSBindingSource gBindingSource;
        private PDSTable gRelationsTable;
        private string gEntityID;
        private string gInitializeExpression = "";
        private bool gHasBeenInitialized = false;

        public QSDiagramControl()
        {
            Controls.Add(cDiagramControl);
        }

        public DiagramControl DiagramControl => cDiagramControl;

        public void Init(QSBindingSource pBindingSource, PDSTable pRelationsTable, string pEntityID, XmlDocument pXmlDocument)
        {
            gBindingSource = pBindingSource;
            gRelationsTable = pRelationsTable;
            gEntityID = pEntityID;
            // Field placeholders in the configured expression are substituted once here, so
            // RunInitializeExpression evaluates text that is already resolved.
            gInitializeExpression = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(XMLSerialization.GetControlValue(pXmlDocument, "cInitializeExpression"));
            // Every later change of current row rebuilds the whole diagram, and each call to Init
            // adds one more such handler.
            gBindingSource.CurrentChanged += (s, e) => RefreshDiagram();
            RefreshDiagram();
        }

        /// <summary>
        /// Runs the initialize expression once; a failing run is logged and tried again next time.
        /// </summary>
        public void RunInitializeExpression()
        {
            try
            {
                if (!gHasBeenInitialized)
                {
                    if (!string.IsNullOrEmpty(gInitializeExpression)) GeneralUtil.EvaluateAllExpressions(gInitializeExpression);
                    gHasBeenInitialized = true;
                }
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage("", BRAVEBEX.QA.LogInfoType.WARNING, "Error in RunInitializeExpression: " + GeneralUtil.GetCustomExceptionMessage(ex));
            }
        }

        public void RefreshDiagram()
        {
            DataRowView lRowView = gBindingSource?.Current as DataRowView;
            // Each refresh gets a new visited set. With no current row, or a current item that is
            // not a DataRowView, the diagram's data source is cleared.
            cDiagramControl.DataSource = lRowView == null ? null : CreateDiagramObject(lRowView.Row, new HashSet<DataRow>());
        }

        private DiagramObject CreateDiagramObject(DataRow pRow, HashSet<DataRow> pDone)
        {
            // The row is marked before its children are visited, so a cycle such as A leads to B
            // leads to A stops at the second A. A row reachable by two paths is drawn only under
            // the first path that reaches it.
            pDone.Add(pRow);
            PDSBaseTable lTable = pRow.Table as PDSBaseTable;
            // Label text comes from the table's description column when the table has one,
            // otherwise from the first column.
            object lText = lTable != null && pRow.Table.Columns.Contains(lTable.Column_Description) ? pRow[lTable.Column_Description] : pRow[0];
            DiagramObject lObject = new DiagramObject { Control = new Label { Text = Convert.ToString(lText), AutoSize = true, BorderStyle = BorderStyle.FixedSingle, Tag = pRow } };
            foreach (DataRow lChild in GetChildRows(pRow))
                if (!pDone.Contains(lChild)) lObject.AddChild(CreateDiagramObject(lChild, pDone));
            return lObject;
        }

        private IEnumerable<DataRow> GetChildRows(DataRow pRow)
        {
            QSBaseTable lTable = pRow.Table as QSBaseTable;
            // The relations-table path is used only when the unique ID column and both link
            // columns exist; otherwise the row's own child relations decide its children.
            if (gRelationsTable != null && lTable != null && pRow.Table.Columns.Contains(lTable.Column_UniqueID)
                && gRelationsTable.Columns.Contains(gRelationsTable.ColumnPredecessor) && gRelationsTable.Columns.Contains(gRelationsTable.ColumnSuccessor))
            {
                // For each live link whose predecessor equals this row's unique ID, every live row
                // of the same table whose unique ID equals the link's successor is yielded; a link
                // from 5 to 7 yields the row with ID 7. Deleted rows are skipped because reading
                // their values throws.
                foreach (DataRow lLink in gRelationsTable.Rows)
                    if (lLink.RowState != DataRowState.Deleted && Equals(lLink[gRelationsTable.ColumnPredecessor], pRow[lTable.Column_UniqueID]))
                        foreach (DataRow lRow in pRow.Table.Rows)
                            if (lRow.RowState != DataRowState.Deleted && Equals(lRow[lTable.Column_UniqueID], lLink[gRelationsTable.ColumnSuccessor])) yield return lRow;
            }
            else
                foreach (DataRelation lRelation in pRow.Table.ChildRelations)
                    foreach (DataRow lRow in pRow.GetChildRows(lRelation))
                        yield return lRow;
        }
    }
}
