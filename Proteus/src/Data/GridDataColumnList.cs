/*
 * Keeps GridDataColumn entries ordered by ascending index, under a list index and an optional set
 * of mandatory field names. Each add inserts the new entry before the first one with a larger
 * index, so adds in any order yield a sorted list and equal indexes keep insertion order. Lookups
 * are linear: by field name for mandatory checks and by caption for matching columns across lists.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;


namespace Proteus.Data
{
  public class GridDataColumnList : List<GridDataColumn>
  {
    public GridDataColumnList(int pIndex, List<string> pMandatoryColumns)
    {
      gIndex = pIndex;
      gMandatoryColumns = pMandatoryColumns;
    }

    public int Index
    {
      get
      {
        return gIndex;
      }
    }

    private int gIndex = -1;

    private List<string> gMandatoryColumns = null;

    /// <summary>
    /// Exact, case-sensitive match of the column's FieldName against the mandatory names. A null or
    /// empty mandatory list gives false, and null entries are skipped.
    /// </summary>
    public bool IsMandatory(GridColumn pGridColumn)
    {
      bool _IsMandatory = false;

      if (gMandatoryColumns != null && gMandatoryColumns.Count > 0)
      {
        string _FieldName = pGridColumn.FieldName;
        foreach (string _MandatoryColumn in gMandatoryColumns)
        {
          if (_MandatoryColumn != null && _MandatoryColumn.CompareTo(_FieldName) == 0)
          {
            _IsMandatory = true;
            break;
          }
        }
      }
      return _IsMandatory;
    }

    /// <summary>
    /// Example: existing indexes 0, 2, 5; adding 3 inserts before 5 at position 2, while adding 5
    /// goes after the existing 5.
    /// </summary>
    public GridDataColumn Add(int pIndex, GridColumn pGridColumn)
    {
      GridDataColumn _GridDataColumn = new GridDataColumn(pIndex, pGridColumn);

      if (Count == 0)
      {
        Add(_GridDataColumn);
      }
      else
      {
        int _Index = 0;
        bool _Added = false;
        foreach (GridDataColumn _TmpGridColumn in this)
        {
          if (pIndex < _TmpGridColumn.Index)
          {
            Insert(_Index, _GridDataColumn);
            _Added = true;
            break;
          }
          _Index++;
        }
        if (!_Added) Add(_GridDataColumn);
      }

      return _GridDataColumn;
    }

    public int Add(GridColumnReadOnlyCollection pGridColumnReadOnlyCollection)
    {
      // Numbers columns 0, 1, 2 and so on in collection order, ignoring VisibleIndex, so each is
      // appended at the end; returns how many were added.
      int _Index = 0;

      foreach (GridColumn _GridColumn in pGridColumnReadOnlyCollection)
      {
        Add(_Index++, _GridColumn);
      }

      return _Index;
    }

    /// <summary>
    /// The caption falls back to FieldName on both sides, and names are compared
    /// case-insensitively. Returns the first match, or null.
    /// </summary>
    public GridDataColumn FindByColumnName(GridDataColumn pGridDataColumn)
    {
      string _Caption = pGridDataColumn.GridColumn.GetCaption();
      if (string.IsNullOrEmpty(_Caption))
        _Caption = pGridDataColumn.GridColumn.FieldName; // Always ok !!!

      GridDataColumn _GridDataColumn = null;
      foreach (GridDataColumn _TmpGridDataColumn in this)
      {
        string _TmpCaption = _TmpGridDataColumn.GridColumn.GetCaption();
        if (string.IsNullOrEmpty(_TmpCaption))
          _TmpCaption = _TmpGridDataColumn.GridColumn.FieldName; // Always ok !!!

        if (_TmpCaption.ToLower().CompareTo(_Caption.ToLower()) == 0)
        {
          _GridDataColumn = _TmpGridDataColumn;
          break;
        }
      }
      return _GridDataColumn;
    }
  }
}
