/*
 * Builds one GridDataColumnList per view from a DevExpress GridView and its detail views, plus a
 * list of grouped columns. Init adds the top view's list first. InitDetail then uses that first
 * list as the reference while it walks every visible row recursively into its detail views. It
 * adds a list for each detail view found, caps it at the reference's column count and flags
 * columns whose type differs at the same position. Clear resets both the lists and the group
 * columns; without it, repeated builds accumulate.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BRAVEBEX.Proteus.Data.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;


namespace Proteus.Data
{
  public class GridDataColumnListList
  {
    public GridDataColumnList GroupColumns
    {
      get
      {
        return gGroupColumns;
      }
    }

    public int Count
    {
      get
      {
        return gData.Count;
      }
    }

    /// <summary>
    /// Also replaces the group-column list, which Init only appends to.
    /// </summary>
    public void Clear()
    {
      gData.Clear();
      gGroupColumns = new GridDataColumnList(0, null);
    }

    /// <summary>
    /// Linear search returning the first list with the index, or null.
    /// </summary>
    public GridDataColumnList Find(int pIndex)
    {
      GridDataColumnList _GridDataColumnList = null;
      foreach (GridDataColumnList _TmpGridDataColumnList in gData)
      {
        if (_TmpGridDataColumnList.Index == pIndex)
        {
          _GridDataColumnList = _TmpGridDataColumnList;
          break;
        }
      }
      return _GridDataColumnList;
    }

    /// <summary>
    /// Walks the detail views under one data row; group rows are skipped and give 0. Returns the
    /// number of detail views processed beneath this row, nested ones included.
    /// </summary>
    private int InitDetail(GridView pGridView, int pCurrRowHandle, List<string> pMandatoryColumns)
    {
      int _Index = 0;

      if (!pGridView.IsGroupRow(pCurrRowHandle))
      {
        for (int _DetailIndex = 0; _DetailIndex < pGridView.GetRelationCount(pCurrRowHandle); _DetailIndex++)
        {
          GridView _GridView = (GridView)pGridView.GetDetailView(pCurrRowHandle, _DetailIndex);
          if ((object)_GridView != null)
          {
            PDSTable _PDSTable = (((PDSGridInfo)(_GridView.Tag)).PDSTable);
            // A detail view without a table ends this row's walk with 0, though lists already
            // added stay in gData.
            if ((object)_PDSTable == null) return 0;

            // The first list in gData, the top view's list when reached from Init, is the
            // reference. Only as many visible detail columns as it holds are taken, in
            // column-collection order.
            GridDataColumnList _FirstDetailGridDataColumnList = gData[0];
            GridDataColumnList _GridDataColumnList = new GridDataColumnList(_PDSTable.Index, pMandatoryColumns);

            int _Col = 0;
            foreach (GridColumn _GridColumn in _GridView.Columns)
            {
              if (_GridColumn.Visible && _Col < _FirstDetailGridDataColumnList.Count)
              {
                _GridDataColumnList.Add(_GridColumn.VisibleIndex, _GridColumn);
                _Col++;
              }
            }

            gData.Add(_GridDataColumnList);


            #region Check Column Settings
            _Col = 0;
            GridDataColumn _FirstRowGridDataColumn = null;
            GridDataColumn _CurrRowGridDataColumn = null;

            // Notify user of any column setting difference
            while (_Col < _FirstDetailGridDataColumnList.Count && _Col < _GridDataColumnList.Count)
            {
              _FirstRowGridDataColumn = _FirstDetailGridDataColumnList[_Col];
              _CurrRowGridDataColumn = _GridDataColumnList[_Col];

              if (_FirstRowGridDataColumn.GridColumn.ColumnType != _CurrRowGridDataColumn.GridColumn.ColumnType)
                _CurrRowGridDataColumn.DataTypeMismatch = true;

              _Col++;
            }
            #endregion

            #region Initialize detail details
            if (_GridView.RowCount > 0)
            {
              int _RowHandle = int.MinValue;
              for (int _RowIndex = 0; _RowIndex < _GridView.RowCount; _RowIndex++)
              {
                _RowHandle = _GridView.GetVisibleRowHandle(_RowIndex);

                // Each visible row of the detail view is searched for further nested details.
                _Index = _Index + InitDetail(_GridView, _RowHandle, pMandatoryColumns);
              }
            }
            #endregion

            _Index++;
          }
        }
      }

      return _Index;
    }

    public int Init(GridView pGridView, List<string> pMandatoryColumns)
    {
      int _Index = 0;

      // The view's Tag must be a PDSGridInfo; a null table stops the build with 0 before anything
      // is added.
      PDSTable _PDSTable = ((PDSGridInfo)(pGridView.Tag)).PDSTable;
      if ((object)_PDSTable == null) return 0;

      gGroupColumns.Add(pGridView.GroupedColumns);

      GridDataColumnList _GridDataColumnList = new GridDataColumnList(_PDSTable.Index, pMandatoryColumns);

      foreach (GridColumn _GridColumn in pGridView.Columns)
      {
        // && binds tighter than ||, so a column is taken when it is visible and not grouped, or
        // when it is mandatory regardless of visibility or grouping.
        if (_GridColumn.Visible && !pGridView.GroupedColumns.Contains(_GridColumn) || _GridDataColumnList.IsMandatory(_GridColumn))
        {
          _GridDataColumnList.Add(_GridColumn.VisibleIndex, _GridColumn);
        }
      }
      gData.Add(_GridDataColumnList);

      int _RowHandle = int.MinValue;
      for (int _RowIndex = 0; _RowIndex < pGridView.RowCount; _RowIndex++)
      {
        _RowHandle = pGridView.GetVisibleRowHandle(_RowIndex);

        InitDetail(pGridView, _RowHandle, pMandatoryColumns);
      }

      return _Index;
    }

    private List<GridDataColumnList> gData = new List<GridDataColumnList>();

    /// <summary>
    /// Grouped columns of the top view, numbered from 0 in grouping order.
    /// </summary>
    private GridDataColumnList gGroupColumns = new GridDataColumnList(0, null);
  }
}
