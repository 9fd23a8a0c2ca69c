/*
 * Extends DataColumn with settings the table code reads: access type, column kind, a parent-column
 * flag, an optional external table, and extra expression text. The plain constructors forward to
 * DataColumn and keep the defaults, ReadOnly access and Undefined kind. The richer constructors
 * also set access and kind, and one of them stores the external table. QSBaseTable.AddDataColumn
 * sets ParentCol for parent columns, and sets HasNotSetExpression when an existing column is kept
 * without an expression.
 */
using System;
using System.Data;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class QSDataColumn : DataColumn
    {
        public QSDataColumn()
            : base()
        {
        }

        public QSDataColumn(string columnName)
            : base(columnName)
        {
        }

        public QSDataColumn(string columnName, Type dataType)
            : base(columnName, dataType)
        {
        }

        public QSDataColumn(string columnName, Type dataType, string expr)
            : base(columnName, dataType, expr)
        {
        }

        public QSDataColumn(string columnName, Type dataType, string expr, MappingType type)
            : base(columnName, dataType, expr, type)
        {
        }

        ValueAccessType gValueAccessType = ValueAccessType.ReadOnly;

        public QSDataColumn(string pColumnName, Type pDataType, ValueAccessType pValueAccessType, QSColumnDataType pColumnDataType)
            : base(pColumnName, pDataType)
        {
            gValueAccessType = pValueAccessType;
            gColumnDataType = pColumnDataType;
        }

        public ValueAccessType ValueAccessType
        {
            get { return gValueAccessType; }
        }

        bool gParentCol = false;

        public bool ParentCol
        {
            get { return gParentCol; }
            set { gParentCol = value; }
        }

        QSColumnDataType gColumnDataType = QSColumnDataType.Undefined;

        public QSColumnDataType ColumnDataType
        {
            get { return gColumnDataType; }
            set { gColumnDataType = value; }
        }

        /// <summary>
        /// Set only by the constructor that takes an ExternalTable; ShadowTable exposes it
        /// read-only.
        /// </summary>
        ExternalTable gShadowTable = null;
        /// <summary>
        /// Kept apart from DataColumn.Expression and starts as an empty string.
        /// </summary>
        string gQSExpression = "";

        public QSDataColumn(string pColumnName, Type pDataType, ValueAccessType pValueAccessType, QSColumnDataType pColumnDataType, ExternalTable pExternalTable)
            : base(pColumnName, pDataType)
        {
            gValueAccessType = pValueAccessType;
            gColumnDataType = pColumnDataType;
            gShadowTable = pExternalTable;
        }

        public string QSExpression
        {
            get { return gQSExpression; }
            set { gQSExpression = value; }
        }

        /// <summary>
        /// pExpr goes to DataColumn, so a non-empty expression makes the column computed from other
        /// columns.
        /// </summary>
        public QSDataColumn(string pColumnName, Type pDataType, string pExpr, ValueAccessType pValueAccessType, QSColumnDataType pColumnDataType)
            : base(pColumnName, pDataType, pExpr)
        {
            gValueAccessType = pValueAccessType;
            gColumnDataType = pColumnDataType;
        }

        public ExternalTable ShadowTable
        {
            get { return gShadowTable; }
        }

        bool gHasNotSetExpression = false;

        public bool HasNotSetExpression
        {
            get { return gHasNotSetExpression; }
            set { gHasNotSetExpression = value; }
        }
    }
}
