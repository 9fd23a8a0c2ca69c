/*
 * A data table that stores timephased items as rows, together with the settings they were produced
 * with. Each wrapper pairs an item with a data-set index, an index and the divide-by-hours and
 * accumulated flags, and AddTimephasedDataItem writes one row per wrapper with a fresh ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;

namespace Garlevan.Project.Timephasing
{
    public class TimephasedDataItemTable : DataTable
    {
        /// <summary>
        /// Reading increments first, so the first ID is 1 and every read uses up a number. After
        /// setting n, the next read returns n plus 1.
        /// </summary>
        public int NextID { get { return ++gNextID; } set { gNextID = value; } }

        private int gNextID = 0;

        public TimephasedDataItemTable()
        {
            Columns.Add(new DataColumn("ID", typeof(int)));
            Columns.Add(new DataColumn("DataSetIndex", typeof(int)));
            Columns.Add(new DataColumn("Index", typeof(int)));
            Columns.Add(new DataColumn("DivideByHoursPerDay", typeof(bool)));
            Columns.Add(new DataColumn("Accumulated", typeof(bool)));
            Columns.Add(new DataColumn("Date", typeof(DateTime)));
            Columns.Add(new DataColumn("Value", typeof(float)));
        }

        /// <summary>
        /// Together with GetRowType, this makes every row created by this table a
        /// TimephasedDataItemRow.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder) { return new TimephasedDataItemRow(pBuilder); }

        protected override Type GetRowType() { return typeof(TimephasedDataItemRow); }

        public void AddTimephasedDataItem(List<TimephasedDataItemWrapper> pTimephasedDataItemWrappers)
        {
            foreach (TimephasedDataItemWrapper lTimephasedDataItemWrapper in pTimephasedDataItemWrappers)
            {
                // Values are placed by position, so this order must match the column order set in
                // the constructor.
                object[] lRow = new object[Columns.Count];

                lRow[0] = this.NextID;
                lRow[1] = lTimephasedDataItemWrapper.DataSetIndex;
                lRow[2] = lTimephasedDataItemWrapper.Index;
                lRow[3] = lTimephasedDataItemWrapper.DivideByHoursPerDay;
                lRow[4] = lTimephasedDataItemWrapper.Accumulated;
                lRow[5] = lTimephasedDataItemWrapper.TimephasedDataItem.Date;
                lRow[6] = lTimephasedDataItemWrapper.TimephasedDataItem.Value;

                this.Rows.Add(lRow);
            }
        }
    }

    public class TimephasedDataItemRow : DataRow
    {
        public TimephasedDataItemRow(DataRowBuilder pBuilder) : base(pBuilder) { }
    }

    public class TimephasedDataItemWrapper
    {
        public TimephasedDataItem TimephasedDataItem { get; private set; }
        public int DataSetIndex { get; private set; }
        public int Index { get; private set; }
        public bool DivideByHoursPerDay { get; private set; }
        public bool Accumulated { get; private set; }

        /// <summary>
        /// Every property is set here and is read-only afterwards.
        /// </summary>
        public TimephasedDataItemWrapper(TimephasedDataItem pTimephasedDataItem, int pDataSetIndex, int pIndex, bool pDivideByHoursPerDay, bool pAccumulated)
        {
            this.TimephasedDataItem = pTimephasedDataItem;
            this.DataSetIndex = pDataSetIndex;
            this.Index = pIndex;
            this.DivideByHoursPerDay = pDivideByHoursPerDay;
            this.Accumulated = pAccumulated;
        }
    }
}
