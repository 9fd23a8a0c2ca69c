using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using BRAVEBEX.Proteus.Configuration.Data;
using DevExpress.Utils;

namespace Proteus.Data
{
    /// <summary>
    /// A completion table row. CompletionCellDataList holds one entry per column, in column order
    /// (null where no object is shown); summary rows carry their formatting group in Tag.
    /// </summary>
    public class CompletionDataRow : DataRow
    {
        public List<CompletionCellData> CompletionCellDataList { get; private set; }
        public object Tag { get; set; }

        public CompletionDataRow(DataRowBuilder pBuilder) : base(pBuilder)
        {
            CompletionCellDataList = new List<CompletionCellData>(new CompletionCellData[Table.Columns.Count]);
        }
    }

    /// <summary>
    /// One period of the completion table (MinDateTime..MaxDateTime); counts the objects placed in it and,
    /// per formatting group caption, the hits (or a formula's result) in SummaryHashtable.
    /// </summary>
    public class CompletionDataColumn : DataColumn
    {
        public DateTime MinDateTime { get; set; }
        public DateTime MaxDateTime { get; set; }
        public int NumberOfObjects { get; set; }
        public Hashtable SummaryHashtable { get; private set; }

        public CompletionDataColumn(string pColumnName, Type pDataType, BaseTimeUnit pTimeUnit) : base(pColumnName, pDataType)
        {
            SummaryHashtable = new Hashtable();
        }

        public void IncSummary(string pCaption)
        {
            SummaryHashtable[pCaption] = SummaryHashtable.ContainsKey(pCaption) ? (int)SummaryHashtable[pCaption] + 1 : 1;
        }
    }

    /// <summary>What one object cell of the completion table shows and does (pValue is not kept: nothing reads it).</summary>
    public class CompletionCellData
    {
        public string Tooltip { get; private set; }
        public string DblClickExpression { get; private set; }
        public AppearanceObject AppearanceObject { get; private set; }
        public CellDiagonals CellDiagonals { get; private set; }
        public object UniqueValue { get; private set; }
        public string CellText { get; private set; }

        public CompletionCellData(int pValue, string pTooltip, string pDblClickExpression, AppearanceObject pAppearanceObject, CellDiagonals pCellDiagonals, object pUniqueValue, string pCellText)
        {
            Tooltip = pTooltip; DblClickExpression = pDblClickExpression; AppearanceObject = pAppearanceObject;
            CellDiagonals = pCellDiagonals; UniqueValue = pUniqueValue; CellText = pCellText;
        }
    }
}
