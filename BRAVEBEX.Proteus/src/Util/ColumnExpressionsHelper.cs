using System;
using System.Collections.Generic;
using System.Data;
using  BRAVEBEX.QA;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace BRAVEBEX.Proteus.Util
{
  public class ColumnExpressionsHelper
  {
    const string NEW_COLUMN_PREFIX = "__tmp__";              //prefix for adding sibling calculated columns to a table

    /// <summary>
    /// The lookbehind stops matches inside longer names or dotted paths, so "mychild.x" and
    /// "a.child.x" are not treated as child references. The lookahead stops "child.x" from matching
    /// inside "child.xy". When the relation group is omitted, "child.x" matches for any relation.
    /// </summary>
    const string REGEX_CHILD_REFERENCE = @"(?<![\.a-z0-9_])child(\({0}\))?\.{1}(?![a-z0-9_])";     // matches "child.column" and "child(relation).column"
    const string REGEX_PARENT_REFERENCE = @"(?<![\.a-z0-9_])parent(\({0}\))?\.{1}(?![a-z0-9_])";  // matches "parent.column" and "parent(relation).column"
    /// <summary>
    /// A bare column name with no parent or child prefix is read as a column of the same table.
    /// </summary>
    const string REGEX_SIBLING_REFERENCE = @"(?<![\.a-z0-9_]){1}(?![a-z0-9_])";    // matches "column"

    /// <summary>
    /// key: DataTable, value: struct { Values of this table when expressions were removed,
    ///                                 expressions for this table }
    /// </summary>
    private Dictionary<DataTable, DisabledExpressionsColletion> DisabledExpressions { get; set; }

    private ColumnExpressionsHelper(DataSet pDataSet)
    {
      DisabledExpressions = new Dictionary<DataTable, DisabledExpressionsColletion>();

      DataSet = pDataSet;
    }
    public DataSet DataSet { get; private set; }

    string GetNewColumnName(string pOriginalColumnName)
    {
      return NEW_COLUMN_PREFIX + pOriginalColumnName;
    }

    bool IsNewColumnName(string pNewColumnName)
    {
      return !string.IsNullOrEmpty(pNewColumnName) && pNewColumnName.StartsWith(NEW_COLUMN_PREFIX);
    }

    /// <summary>
    /// The name must carry the prefix, as checked by IsNewColumnName, or the wrong part of the name
    /// is cut off.
    /// </summary>
    string GetOriginalColumnName(string pNewColumnName)
    {
      return pNewColumnName.Substring(NEW_COLUMN_PREFIX.Length);
    }

    /// <summary>
    /// Find expressions referncing parent, child or self 
    /// </summary>
    /// <param name="pColumn"></param>
    /// <param name="pTable"></param>
    private static void AddCalculatedColumn(DataColumn pColumn, DataTable pTable, Dictionary<DataTable, List<DataColumn>> pDynamicColumns, string pLogSource)
    {
      //Do not process dynamic columns that are already part of the dataset
      if (pColumn.Table == null && !pTable.Columns.Contains(pColumn.ColumnName))
      {
        // Every column the expression references in related or same-table dynamic lists is added
        // first, so the expression can resolve its references when this column is added.
        if (!string.IsNullOrEmpty(pColumn.Expression))
        {
          //Parent relation references child columns, so look at child columns first
          foreach(DataRelation relation in pTable.ChildRelations)
          {
            if(pDynamicColumns.ContainsKey(relation.ChildTable))
            {
              foreach(DataColumn dynamicChildColumn in pDynamicColumns[relation.ChildTable])
              {
                // The following checks if they're referencing a child that matches the relation for the table and the column in the dynamic child column matches.
                if(HasChildReference(pColumn.Expression, relation.RelationName, dynamicChildColumn.ColumnName))
                {
                  AddCalculatedColumn(dynamicChildColumn, relation.ChildTable, pDynamicColumns, pLogSource);
                }
              }
            }
          }

          //Child relation references parent columns, so look at parent columns
          foreach(DataRelation relation in pTable.ParentRelations)
          {
            if(pDynamicColumns.ContainsKey(relation.ParentTable))
            {
              foreach (DataColumn dynamicParentColumn in pDynamicColumns[relation.ParentTable])
              {
                // The following checks if they're referencing a parent that matches the relation for the table and the column in the dynamic parent column matches.
                if (HasParentReference(pColumn.Expression, relation.RelationName, dynamicParentColumn.ColumnName))
                {
                  AddCalculatedColumn(dynamicParentColumn, relation.ParentTable, pDynamicColumns, pLogSource);
                }
              }
            }
          }

          // finally look at local table columns since they may be mentioned by child or parent columns
          if(pDynamicColumns.ContainsKey(pTable))
          {
            foreach ( DataColumn dynamicSiblingColumn in pDynamicColumns[pTable] )
            {
              if(HasSiblingReference(pColumn.Expression, dynamicSiblingColumn.ColumnName))
              {
                AddCalculatedColumn(dynamicSiblingColumn, pTable, pDynamicColumns, pLogSource);
              }
            }
          }
        }

        // A failed add is logged and then skipped. The loop carries on with the remaining columns.
        try
        {
          pTable.Columns.Add(pColumn);
        }
        catch(Exception e)
        {
          QA.Log.AddLogMessage(pLogSource, LogInfoType.Exception, string.Format("Add Column Failed: table [{0}] column [{1}]: ({2}) Error {3}", pTable.TableName, pColumn.ColumnName, pColumn.Expression, GeneralUtil.GetCustomExceptionMessage(e)));
        }
      }

    }

    /// <summary>
    /// Columns are appended after those their expression references, so each list puts dependencies
    /// before the columns that depend on them. A column reached along more than one path is
    /// appended each time.
    /// </summary>
    private static void FindCalculatedColumns(DataColumn pDataColumn, DataTable pTable, Dictionary<DataTable, List<DataColumn>> pDynamicColumns, Dictionary<DataTable, List<DataColumn>> pAssignedDependentColumns, string pLogSource)
    {
      if(pDataColumn != null)
      {
        // The following is the reverse of AddCalculatedColumn in which case we want to see if the column we're going to be deleting is being referenced from
        // another calculated column. If so, we need to keep track of those so we can remove them prior to the column we're removing.

        //Parent relation references child columns, so look at child columns first
        foreach (DataRelation relation in pTable.ChildRelations)
        {
          if (!pDynamicColumns.ContainsKey(relation.ChildTable))
            continue;

          foreach(DataColumn dynamicChildColumn in pDynamicColumns[relation.ChildTable])
          {
            // The following checks if they're referencing a child that matches the relation for the table and the column in the dynamic child column matches.
            if (HasChildReference(pDataColumn.Expression, relation.RelationName, dynamicChildColumn.ColumnName))
            {
              FindCalculatedColumns(dynamicChildColumn, relation.ChildTable, pDynamicColumns, pAssignedDependentColumns, pLogSource);
            }
          }

        }

        //Child relation references parent columns, so look at parent columns
        foreach (DataRelation relation in pTable.ParentRelations)
        {
          if (!pDynamicColumns.ContainsKey(relation.ParentTable))
            continue;

          foreach (DataColumn dynamicParentColumn in pDynamicColumns[relation.ParentTable])
          {
            // The following checks if they're referencing a parent that matches the relation for the table and the column in the dynamic parent column matches.
            if (HasParentReference(pDataColumn.Expression, relation.RelationName, dynamicParentColumn.ColumnName))
            {
              FindCalculatedColumns(dynamicParentColumn, relation.ParentTable, pDynamicColumns, pAssignedDependentColumns, pLogSource);
            }
          }
        }

        // finally look at local table columns since they may be mentioned by child or parent columns
        foreach (DataColumn dynamicSiblingColumn in pDynamicColumns[pTable])
        {
          if (HasSiblingReference(pDataColumn.Expression, dynamicSiblingColumn.ColumnName))
          {
            FindCalculatedColumns(dynamicSiblingColumn, pTable, pDynamicColumns, pAssignedDependentColumns, pLogSource);
          }
        }

        // Add a new list if we don't have the table in the dependent columns collection
        if(!pAssignedDependentColumns.ContainsKey(pTable))
          pAssignedDependentColumns[pTable] = new List<DataColumn>();

        if(pDataColumn != null)
          pAssignedDependentColumns[pTable].Add(pDataColumn);
      }
    }

    public static void FindCalculatedColumns(string pColumnName, DataTable pTable, Dictionary<DataTable, List<DataColumn>> pDynamicColumns, Dictionary<DataTable, List<DataColumn>> pAssignedDependentColumns, string pLogSource)
    {
      // An empty name records nothing. A name not found in the table's dynamic list gives a null
      // column, which the private overload ignores.
      if (!string.IsNullOrEmpty(pColumnName))
      {
        DataColumn  foundDataColumn = null;
        foreach(DataColumn dataColumn in pDynamicColumns[pTable])
        {
          if (dataColumn.ColumnName.CompareTo(pColumnName) == 0)
          {
            foundDataColumn = dataColumn;
            break;
          }
        }
        FindCalculatedColumns(foundDataColumn, pTable, pDynamicColumns, pAssignedDependentColumns, pLogSource);
      }
    }

    /// <summary>
    /// Find expressions referncing parent, child or self 
    /// </summary>
    /// <param name="pColumn"></param>
    /// <param name="pTable"></param>
    public static int CountCalculatedColumn(DataColumn pColumn, DataTable pTable, Dictionary<DataTable, List<DataColumn>> pDynamicColumns, string pLogSource)
    {
      int matchesLocated = 0;
      //Do not process dynamic columns that are already part of the dataset
      if (pColumn.Table == null)
      {
        if (!string.IsNullOrEmpty(pColumn.Expression))
        {
          // Processing information is just for debugging purposes.
          System.Diagnostics.Debug.WriteLine(string.Format("Processing table [{0}] column [{1}]: ({2})", pTable.TableName, pColumn.ColumnName, pColumn.Expression));

          //Parent relation references child columns, so look at child columns first
          foreach (DataRelation relation in pTable.ChildRelations)
          {
            if (!pDynamicColumns.ContainsKey(relation.ChildTable))
              continue;

            foreach (DataColumn dynamicChildColumn in pDynamicColumns[relation.ChildTable])
            {
              // The following checks if they're referencing a child that matches the relation for the table and the column in the dynamic child column matches.
              if (HasChildReference(pColumn.Expression, relation.RelationName, dynamicChildColumn.ColumnName))
              {
                System.Diagnostics.Debug.WriteLine(string.Format("\tReference to child: table [{0}] column [{1}]", relation.ChildTable.TableName, dynamicChildColumn.ColumnName ));

                matchesLocated += 1 + CountCalculatedColumn(dynamicChildColumn, relation.ChildTable, pDynamicColumns, pLogSource);
              }
            }
          }

          //Child relation references parent columns, so look at parent columns
          foreach (DataRelation relation in pTable.ParentRelations)
          {
            if (!pDynamicColumns.ContainsKey(relation.ParentTable))
              continue;

            foreach (DataColumn dynamicParentColumn in pDynamicColumns[relation.ParentTable])
            {
              // The following checks if they're referencing a parent that matches the relation for the table and the column in the dynamic parent column matches.
              if (HasParentReference(pColumn.Expression, relation.RelationName, dynamicParentColumn.ColumnName))
              {
                System.Diagnostics.Debug.WriteLine(string.Format("\tReference to parent: table [{0}] column [{1}]", relation.ParentTable.TableName, dynamicParentColumn.ColumnName ));

                matchesLocated += 1 + CountCalculatedColumn(dynamicParentColumn, relation.ParentTable, pDynamicColumns, pLogSource);
              }
            }
          }

          // finally look at local table columns since they may be mentioned by child or parent columns
          foreach (DataColumn dynamicSiblingColumn in pDynamicColumns[pTable])
          {
            if (HasSiblingReference(pColumn.Expression, dynamicSiblingColumn.ColumnName))
            {
              System.Diagnostics.Debug.WriteLine(string.Format("\tReference to sibling: column [{0}]", dynamicSiblingColumn.ColumnName));

              matchesLocated += 1 + CountCalculatedColumn(dynamicSiblingColumn, pTable, pDynamicColumns, pLogSource);
            }
          }
        }
      }

      return matchesLocated;

    }

    private static bool HasSiblingReference(string pExpression, string pColumnName)
    {
      return HasReference(REGEX_SIBLING_REFERENCE, pExpression, null, pColumnName);
    }
    private static bool HasParentReference(string pExpression, string pRelationName, string pColumnName)
    {
      return HasReference(REGEX_PARENT_REFERENCE, pExpression, pRelationName, pColumnName);
    }

    private static bool HasChildReference(string pExpression, string pRelationName, string pColumnName)
    {
      return HasReference(REGEX_CHILD_REFERENCE, pExpression, pRelationName, pColumnName);
    }

    private static bool HasReference(string pRegexPattern, string pExpression, string pRelationName, string pColumnName)
    {
      // This is a cheap case-insensitive substring test that skips the regex work when the column
      // name cannot occur at all. It agrees with the IgnoreCase match below.
      if (string.IsNullOrEmpty(pExpression) || pExpression.IndexOf(pColumnName, StringComparison.InvariantCultureIgnoreCase) < 0)
        return false;

      //build a pattern
      string pattern = string.Format(pRegexPattern, pRelationName, pColumnName);     //matches "child.columnName"

      //remove the string constants
      string expr = Regex.Replace(pExpression, @"'([^']|'')*'", "''");

      //try to match
      return Regex.IsMatch(expr, pattern, RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// restores the calucated values in the current object for vTable table.
    /// </summary>
    /// <param name="vTable"></param>
    private void RestoreCalulatedValues(DataTable vTable)
    {
      if (DisabledExpressions.ContainsKey(vTable))
      {
        foreach (DataRow row in vTable.Rows)
        {
          if (row.RowState == DataRowState.Deleted)
            continue;
          bool wasUnchanged = row.RowState == DataRowState.Unchanged;
          row.BeginEdit();
          // ColumnExpressions keys are column indexes and also index into the ItemArray snapshot.
          // Both stay aligned only while the table's columns are not added, removed or reordered.
          foreach (var kvp in DisabledExpressions[vTable].ColumnExpressions)
            row[kvp.Key] = DisabledExpressions[vTable].RowValues[row][kvp.Key];
          row.EndEdit();
          if (wasUnchanged)
            row.AcceptChanges();
        }
      }
    }

    private void DisableCalculatedColumns(DataTable pTable)
    {
      if (DisabledExpressions.ContainsKey(pTable))
      {
        foreach (DataColumn col in pTable.Columns)
        {
          if (!string.IsNullOrEmpty(col.Expression))
          {
            col.Expression = null;
            col.ReadOnly = false;
          }
        }
      }
    }

    private void StoreCalculatedRowValues(DataTable pTable)
    {
      // Only tables with at least one expression get an entry, so tables without formulas are left
      // untouched.
      if (DisabledExpressions.ContainsKey(pTable))
      {
        foreach (DataRow row in pTable.Rows)
          if (row.RowState != DataRowState.Deleted)
            DisabledExpressions[pTable].RowValues[row] = row.ItemArray;
      }
    }

    private void SaveColumnExpressions(DataTable pTable)
    {
      foreach (DataColumn col in pTable.Columns)
      {
        if (!string.IsNullOrEmpty(col.Expression))
        {
          if (!DisabledExpressions.ContainsKey(pTable))
            DisabledExpressions[pTable] = new DisabledExpressionsColletion();
          // The key is the column's position rather than the column object. ReenableExpressions
          // looks the column up again by this index.
          DisabledExpressions[pTable].RememberColumnExpression(pTable.Columns.IndexOf(col), col.Expression);
        }
      }
    }

    /// <summary>
    /// Returns the helper that holds everything needed for ReenableExpressions. Call that method on
    /// the same instance to switch the formulas back on.
    /// </summary>
    public static ColumnExpressionsHelper DisableExpressions(DataSet pDataSet)
    {
      ColumnExpressionsHelper mHelper = new ColumnExpressionsHelper(pDataSet);
      pDataSet.BeginInit();

      // Constraints are off while values are rewritten column by column. EnforceConstraints is
      // set back to its original setting afterwards.
      bool enforceConstraints = pDataSet.EnforceConstraints;
      pDataSet.EnforceConstraints = false;

      // Loading and initialisation are suspended on every table before any table is changed,
      // because expressions may reference columns in related tables.
      foreach (DataTable t in pDataSet.Tables)
      {
        t.BeginInit();
        t.BeginLoadData();
      }
      foreach (DataTable dataTable in pDataSet.Tables)
      {
        //save calculated expressions
        Stopwatch timer = Stopwatch.StartNew();

        QA.Log.AddLogMessage("", LogInfoType.Information,
            string.Format("Color=Gray|FontSize=7§Admin trace: Disabling expressions on dataset 1...{0}, {1}", dataTable.TableName, timer.ElapsedMilliseconds));
        mHelper.SaveColumnExpressions(dataTable);

        QA.Log.AddLogMessage("", LogInfoType.Information,
            string.Format("Color=Gray|FontSize=7§Admin trace: Disabling expressions on dataset 2...{0}, {1}", dataTable.TableName, timer.ElapsedMilliseconds));
        // Row values are snapshotted here, while the expressions are still live, so the snapshot
        // holds the computed results.
        mHelper.StoreCalculatedRowValues(dataTable);

        QA.Log.AddLogMessage("", LogInfoType.Information,
            string.Format("Color=Gray|FontSize=7§Admin trace: Disabling expressions on dataset 3...{0}, {1}", dataTable.TableName, timer.ElapsedMilliseconds));
        // Clearing an expression drops the computed values of that column. ReadOnly is lifted so
        // that the snapshot can be written back and the values edited afterwards.
        mHelper.DisableCalculatedColumns(dataTable);

        QA.Log.AddLogMessage("", LogInfoType.Information,
            string.Format("Color=Gray|FontSize=7§Admin trace: Disabling expressions on dataset 4...{0}, {1}", dataTable.TableName, timer.ElapsedMilliseconds));
        // This writes the snapshot into the now plain columns, so each table keeps the values its
        // formulas last produced.
        mHelper.RestoreCalulatedValues(dataTable);

        QA.Log.AddLogMessage("", LogInfoType.Information,
            string.Format("Color=Gray|FontSize=7§Admin trace: Disabling expressions on dataset 5...{0}, {1}", dataTable.TableName, timer.ElapsedMilliseconds));
      }

      foreach (DataTable t in pDataSet.Tables)
      {
        t.EndLoadData();
        t.EndInit();
      }
      pDataSet.EnforceConstraints = enforceConstraints;
      pDataSet.EndInit();
      QA.Log.AddLogMessage("", LogInfoType.Information,
          string.Format("Color=Gray|FontSize=7§Admin trace: Disabling expressions on dataset End..."));

      return mHelper;
    }

    /// <summary>
    /// restores the calculated columns for the entire dataset
    /// </summary>
    public void ReenableExpressions()
    {
      DataSet.BeginInit();

      bool enforceConstraints = DataSet.EnforceConstraints;
      DataSet.EnforceConstraints = false;

      foreach (DataTable t in DataSet.Tables)
      {
        if (DisabledExpressions.ContainsKey(t))
        {
          t.BeginInit();
          t.BeginLoadData();
          foreach (var kvp in DisabledExpressions[t].ColumnExpressions)
          {
            // Setting the expression again makes the column computed once more, so the values
            // stored while it was disabled are replaced by freshly calculated ones.
            t.Columns[kvp.Key].Expression = kvp.Value;
            t.Columns[kvp.Key].ReadOnly = true;
          }
          t.EndLoadData();
          t.EndInit();
        }

      }
      DataSet.EnforceConstraints = enforceConstraints;

      DataSet.EndInit();


    }

    public static void AddCalculatedColumns(Dictionary<DataTable, List<DataColumn>> pDynamicColumns, string pLogSource)
    {
      foreach (DataTable table in pDynamicColumns.Keys)
      {
        foreach (DataColumn column in pDynamicColumns[table])
        {
          AddCalculatedColumn(column, table, pDynamicColumns, pLogSource);
        }
      }
    }

    /// <summary>
    /// This adds the columns in dependency order, the same way AddCalculatedColumns does.
    /// </summary>
    public void FindCalculatedColumns(Dictionary<DataTable, List<DataColumn>> pDynamicColumns, string pLogSource)
    {
      foreach (DataTable table in pDynamicColumns.Keys)
      {
        foreach (DataColumn column in pDynamicColumns[table])
        {
          AddCalculatedColumn(column, table, pDynamicColumns, pLogSource);
        }
      }
    }

    public static int CountCalculatedColumns(Dictionary<DataTable, List<DataColumn>> pDynamicColumns, string pLogSource)
    {
      int matchesLocated = 0;
      foreach (DataTable table in pDynamicColumns.Keys)
      {
        foreach (DataColumn column in pDynamicColumns[table])
        {
          matchesLocated += CountCalculatedColumn(column, table, pDynamicColumns, pLogSource);
        }
      }

      return matchesLocated;
    }

    /// <summary>
    /// Holds one table's saved expressions, keyed by column index, and a snapshot of each row's
    /// values, keyed by the row object.
    /// </summary>
    private class DisabledExpressionsColletion
    {
      public DisabledExpressionsColletion()
      {
        RowValues = new Dictionary<DataRow, object[]>();
        ColumnExpressions = new Dictionary<int, string>();
      }
      public Dictionary<int, string> ColumnExpressions { get; private set; }
      public Dictionary<DataRow, object[]> RowValues { get; private set; }

      public void RememberColumnExpression(int pIndex, string pExpression)
      {
        ColumnExpressions[pIndex] = pExpression;
      }

    }
  }
}
