/*
 * Holds one grid column with its position index, a type-mismatch flag and an arbitrary value. The
 * constructor fixes the index, while the column, flag and value can be changed later; the flag
 * starts false and the value null.
 */
using System;
using DevExpress.XtraGrid.Columns;

namespace Proteus.Data
{
  public class GridDataColumn
  {
    public GridDataColumn(int pIndex, GridColumn pGridColumn)
    {
      gIndex = pIndex;
      gGridColumn = pGridColumn;
    }

    public int Index
    {
      get
      {
        return gIndex;
      }
    }

    public GridColumn GridColumn
    {
      get
      {
        return gGridColumn;
      }
      set
      {
        gGridColumn = value;
      }
    }

    public bool DataTypeMismatch
    {
      get
      {
        return gDataTypeMismatch;
      }
      set
      {
        gDataTypeMismatch = value;
      }
    }

    public object Value
    {
      get
      {
        return gValue;
      }
      set
      {
        gValue = value;
      }
    }

    /// <summary>
    /// -1 is only the field default; the constructor always overwrites it.
    /// </summary>
    private int gIndex = -1;
    private GridColumn gGridColumn = null;
    private bool gDataTypeMismatch = false;
    private object gValue = null;
  }

}
