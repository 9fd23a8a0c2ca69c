/*
 * Keeps one filter string per dataset index and turns those strings into DevExpress criteria and
 * dataset where clauses. Entries are created on demand by SetActiveFilterString, looked up by
 * Index1 through Find, and read back as "" when absent, so a missing filter and an empty one
 * behave alike. The public GetParentFilter overloads walk a table's Parent_PDS chain, parse each
 * ancestor's filter, and rename its properties in place through the recursive private
 * GetParentFilter overloads and DoPropertyNameChange. They then AND the rendered clauses onto the
 * table's own filter. The page overloads add an equality condition for one table index, and
 * GetFilterText renders every non-empty filter as readable text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Configuration.Filter;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data;
using BRAVEBEX.Evaluator;

namespace BRAVEBEX.Proteus.Data.Data
{
  public class ActiveFilterStringList : IEnumerable<ActiveFilterString>
  {
    /// <summary>
    /// Source name passed to Log.AddLogMessage when a parent chain runs past 1000 levels.
    /// </summary>
    private string gLogSource;

    /// <summary>
    /// Set to true by SetActiveFilterString only when a stored value really changes; nothing in
    /// this class sets it back to false.
    /// </summary>
    public bool IsDirty { get; set; }

    public IEnumerator<ActiveFilterString> GetEnumerator()
    {
      return (gData.GetEnumerator());
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    /// <summary>
    /// Only AddOrFind adds entries, and it first checks Find, so each Index1 appears at most once.
    /// </summary>
    private List<ActiveFilterString> gData = new List<ActiveFilterString>();

    public ActiveFilterStringList(string pLogSource)
    {
      gLogSource = pLogSource;
    }
    public string LogSource
    {
      get
      {
        return (gLogSource);
      }
      set
      {
        gLogSource = value;
      }
    }
    /// <summary>
    /// True as soon as one entry has non-empty Data; an empty list, or one holding only "" entries,
    /// gives false.
    /// </summary>
    public bool HasFilter()
    {
      bool result = false;
      foreach (ActiveFilterString lActiveFilterString in gData)
      {
        if (!string.IsNullOrEmpty(lActiveFilterString.Data))
        {
          result = true;
          break;
        }
      }
      return (result);
    }
    /// <summary>
    /// Checks both directions because GetActiveFilterString returns "" for an absent index.
    /// Example: this list holds {0:""} and the other list is empty; both checks pass, so an empty
    /// entry counts as equal to no entry.
    /// </summary>
    public bool IsEqual(ActiveFilterStringList pActiveFilterStringList)
    {
      return (!gData.Any(v => v.Data != pActiveFilterStringList.GetActiveFilterString(v.Index1)) &&
          !pActiveFilterStringList.gData.Any(v => v.Data != GetActiveFilterString(v.Index1)));
    }
    private ActiveFilterString Find(int pIndex1)
    {
      ActiveFilterString result = null;
      foreach (ActiveFilterString lActiveFilterString in gData)
      {
        if (lActiveFilterString.Index1 == pIndex1)
        {
          result = lActiveFilterString;
          break;
        }
      }
      return (result);
    }
    /// <summary>
    /// Among entries with Index1 equal to pIndex1, returns the one with the smallest Index2; on a
    /// tie the earlier entry is kept; null when none match.
    /// </summary>
    private ActiveFilterString FindLowestIndex(int pIndex1)
    {
      ActiveFilterString result = null;
      foreach (ActiveFilterString lActiveFilterString in gData)
      {
        if (lActiveFilterString.Index1 == pIndex1)
        {
          if (result == null)
          {
            result = lActiveFilterString;
          }
          else
          {
            if (lActiveFilterString.Index2 < result.Index2)
              result = lActiveFilterString;
          }
        }
      }
      return (result);
    }
    /// <summary>
    /// A new entry starts with "" as its Data, so creating it does not change the value that
    /// GetActiveFilterString reports.
    /// </summary>
    private ActiveFilterString AddOrFind(int pIndex1)
    {
      ActiveFilterString result = Find(pIndex1);
      if (result == null)
      {
        result = new ActiveFilterString(pIndex1, "");
        gData.Add(result);
      }
      return (result);
    }
    public void Clear()
    {
      gData.Clear();
    }
    /// <summary>
    /// Returns true only when the stored text changes. A null argument is stored as "", so clearing
    /// an index that was never set adds an empty entry but returns false and leaves IsDirty alone.
    /// </summary>
    public bool SetActiveFilterString(string pFilterString, int pIndex1)
    {
      bool result = false;
      ActiveFilterString lActiveFilterString = AddOrFind(pIndex1);
      if (pFilterString == null)
        pFilterString = "";
      // String.CompareTo compares by the current culture, not by ordinal.
      if (lActiveFilterString.Data.CompareTo(pFilterString) != 0)
      {
        lActiveFilterString.Data = pFilterString;
        IsDirty = true;
        result = true;
        System.Diagnostics.Debug.WriteLine(string.Format("SetActiveFilterString {0}, {1} ", pFilterString, pIndex1));
      }

      return (result);
    }
    /// <summary>
    /// Merges rather than replaces: indexes present only in this list keep their current filters,
    /// and IsDirty becomes true if any copied value differs.
    /// </summary>
    public void Set(ActiveFilterStringList pActiveFilterStringList)
    {
      foreach (ActiveFilterString lActiveFilterString in pActiveFilterStringList.gData)
      {
        SetActiveFilterString(lActiveFilterString.Data, lActiveFilterString.Index1);
      }
    }
    /// <summary>
    /// Returns "" when no entry exists for pIndex1, and also when reading Data throws.
    /// </summary>
    public string GetActiveFilterString(int pIndex1)
    {
      string result = "";
      ActiveFilterString lActiveFilterString = Find(pIndex1);
      if (lActiveFilterString != null)
      {
        try
        {
          result = lActiveFilterString.Data;
        }
        catch (Exception) { }
      }
      return (result);
    }


    /// <summary>
    /// Items are keyed by DataSetIndex, so a later item with the same index overwrites an earlier
    /// one. Any non-empty FilterString leaves the new list with IsDirty true. A null pDataFilter
    /// yields an empty list.
    /// </summary>
    public static ActiveFilterStringList Create(DataFilter pDataFilter, string pLogSource)
    {
      ActiveFilterStringList result = new ActiveFilterStringList(pLogSource);

      if (pDataFilter != null)
      {
        foreach (DataFilterItem lDataFilterItem in pDataFilter.Items)
        {
          result.SetActiveFilterString(lDataFilterItem.FilterString, lDataFilterItem.DataSetIndex);
        }
      }

      return (result);

    }

    /// <summary>
    /// Builds one name for all levels and adds at most one column, on pPDSTable. Example: pLevels 2
    /// and "Status" give lParentStr "Parent.§" and name "[§§Status]". If the parent table has a
    /// "Status" column, a read-only calculated column with expression "Parent.[§Status]" is added.
    /// </summary>
    private static void DoPropertyNameChangeOld(OperandProperty pOperandProperty, int pLevels, PDSTable pParentPDSTable, PDSTable pPDSTable)
    {
      String lParentStr = "";
      String lParentStr2 = "";
      for (int i = 0; i < pLevels; i++)
      {
        if (i == 0)
        {
          lParentStr += "Parent.";
          lParentStr2 += "Parent.[";
        }
        else
        {
          lParentStr += "§";
          lParentStr2 += "§";
        }
      }
      String lNetoName = lParentStr + pOperandProperty.PropertyName;
      String lReplaceName = lNetoName.Replace("Parent.", "§");

      DataColumn lDataColumn = pParentPDSTable.FindColumnByCaption(pOperandProperty.PropertyName);
      if (lDataColumn != null)
      {
        lReplaceName = "[" + lReplaceName + "]";
        DataColumn lFoundDataColumn = pPDSTable.FindColumnByCaption(lReplaceName);
        if (lFoundDataColumn == null)
          pPDSTable.AddParentDataColumn(lReplaceName, lDataColumn.DataType, lParentStr2 + pOperandProperty.PropertyName + "]", ValueAccessType.ReadOnlyCalculated, pPDSTable);
      }
      pOperandProperty.PropertyName = lReplaceName;
    }

    /// <summary>
    /// Adds one calculated column per level, so each level reads the matching column one level up.
    /// Example: pLevels 2, "Status". At i=0 the name is "§Status" with expression
    /// "Parent.[Status]", placed on the table that GetParentPDSTable returns for distance 1. At i=1
    /// the name is "§§Status" with expression "Parent.[§Status]", placed on pPDSTable. The property
    /// ends up named "§§Status".
    /// </summary>
    private static void DoPropertyNameChange(OperandProperty pOperandProperty, int pLevels, PDSTable pOriginPDSTable, PDSTable pPDSTable, PDSTableList pPDSTableList)
    {
      String lParentStr = "";
      String lParentStr2 = "";
      String lTotalPropertyName = "";
      PDSTable lUsePDSTable = pPDSTable;
      for (int i = 0; i < pLevels; i++)
      {
        if (i == 0)
        {
          lParentStr += "Parent.";
          lParentStr2 += "Parent.[";
        }
        else
        {
          lParentStr += "§";
          lParentStr2 += "§";
        }
        String lNetoName = lParentStr + pOperandProperty.PropertyName;
        lTotalPropertyName = lNetoName.Replace("Parent.", "§");

        // Looks up the unchanged name in the origin table; the rename waits until after the loop
        // so every level tests the same caption. Levels where the caption is missing add no
        // column, yet the property is still renamed.
        DataColumn lDataColumn = pOriginPDSTable.FindColumnByCaption(pOperandProperty.PropertyName);
        if (lDataColumn != null )
        {
          // Distance from pPDSTable to the table that receives this level's column; 0 means
          // pPDSTable itself.
          int lLevelIndex = pLevels - i - 1;
          PDSTable lFndPDSTable = pPDSTable;
          if (lLevelIndex > 0)
            lFndPDSTable = pPDSTableList.GetParentPDSTable(pPDSTable, pLevels - i - 1);

          DataColumn lFoundColumn = lFndPDSTable.FindColumnByCaption(lTotalPropertyName);
          // An existing column with the same caption is reused, so repeated calls do not add
          // duplicates.
          if (lFoundColumn == null)
            lFndPDSTable.AddParentDataColumn(lTotalPropertyName, lDataColumn.DataType, lParentStr2 + pOperandProperty.PropertyName + "]", ValueAccessType.ReadOnlyCalculated, pPDSTable);
        }
      }
      pOperandProperty.PropertyName = lTotalPropertyName;
    }

    /// <summary>
    /// Returns true for any non-null operator; the results of the operand walks are not used.
    /// </summary>
    private bool GetParentFilter(BinaryOperator pBinaryOperator,
      int pLevels, PDSTable pOriginPDSTable,
      PDSTable pPDSTable, PDSTableList pPDSTableList)
    {
      bool result = false;
      if (pBinaryOperator != null)
      {
        GetParentFilter(pBinaryOperator.LeftOperand,
          pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
        GetParentFilter(pBinaryOperator.RightOperand,
          pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
        result = true;
      }
      return (result);
    }

    /// <summary>
    /// Dispatches on the runtime type so the matching overload recurses into operands, and
    /// OperandProperty nodes get renamed. Returns true for null and for the six handled types,
    /// false for any other node type. Callers use this value only to decide whether to append the
    /// clause.
    /// </summary>
    private bool GetParentFilter(CriteriaOperator pCriteriaOperator,
      int pLevels, PDSTable pOriginPDSTable,
      PDSTable pPDSTable, PDSTableList pPDSTableList)
    {
      bool result = true;
      if (pCriteriaOperator != null)
      {
        if (pCriteriaOperator is GroupOperator)
        {
          GetParentFilter((GroupOperator)pCriteriaOperator,
            pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
        }
        else if (pCriteriaOperator is UnaryOperator)
        {
          GetParentFilter((UnaryOperator)pCriteriaOperator,
            pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
        }
        else if (pCriteriaOperator is BinaryOperator)
        {
          GetParentFilter((BinaryOperator)pCriteriaOperator,
            pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
        }
        else if (pCriteriaOperator is InOperator)
        {
          GetParentFilter((InOperator)pCriteriaOperator,
            pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
        }
        else if (pCriteriaOperator is OperandProperty)
        {
          DoPropertyNameChange((OperandProperty)pCriteriaOperator,
            pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
        }
        else if (pCriteriaOperator is FunctionOperator)
        {
          GetParentFilter((FunctionOperator)pCriteriaOperator,
            pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
        }
        else
          result = false;
      }
      return (result);
    }

    /// <summary>
    /// Walks every function argument, so property references nested in function calls are renamed
    /// too.
    /// </summary>
    private void GetParentFilter(FunctionOperator pFunctionOperator,
      int pLevels, PDSTable pOriginPDSTable,
      PDSTable pPDSTable, PDSTableList pPDSTableList)
    {
      if (pFunctionOperator != null)
      {
        foreach (CriteriaOperator lO2 in pFunctionOperator.Operands)
        {
          GetParentFilter(lO2, pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
        }
      }
    }
    private void GetParentFilter(GroupOperator pGroupOperator,
      int pLevels, PDSTable pOriginPDSTable,
      PDSTable pPDSTable, PDSTableList pPDSTableList)
    {
      if (pGroupOperator != null)
      {
        foreach (CriteriaOperator lO2 in pGroupOperator.Operands)
        {
          GetParentFilter(lO2, pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
        }
      }
    }
    private void GetParentFilter(UnaryOperator pUnaryOperator,
      int pLevels, PDSTable pOriginPDSTable,
      PDSTable pPDSTable, PDSTableList pPDSTableList)
    {
      if (pUnaryOperator != null)
      {
        CriteriaOperator lO2 = pUnaryOperator.Operand;
        GetParentFilter(lO2, pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
      }
    }
    /// <summary>
    /// Renames the tested expression as well as every listed operand.
    /// </summary>
    private void GetParentFilter(InOperator pInOperator,
      int pLevels, PDSTable pOriginPDSTable,
      PDSTable pPDSTable, PDSTableList pPDSTableList)
    {
      if (pInOperator != null)
      {
        GetParentFilter(pInOperator.LeftOperand,
          pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
        foreach (CriteriaOperator lO2 in pInOperator.Operands)
        {
          GetParentFilter(lO2, pLevels, pOriginPDSTable, pPDSTable, pPDSTableList);
        }
      }
    }

    /// <summary>
    /// Get the filter relations for pPDSTable and all its parents <br/>
    /// the result is the filter of pPDSTable along with the filters of all its parents.
    /// </summary>
    public String GetParentFilter(PDSTableList pPDSTableList, PDSTable pPDSTable)
    {
      // Level counts steps up the chain: 1 for the direct parent, 2 for the grandparent. It is
      // passed as pLevels, so deeper ancestors get more "§" prefixes.
      String result = null;
      PDSTable lParentPDSTable = null;
      if (pPDSTable == null)
        return ("");

      // A negative Parent_PDS marks a table with no parent.
      if (!(pPDSTable.Parent_PDS < 0))
        lParentPDSTable = pPDSTableList.GetPDSTableByIndex(pPDSTable.Parent_PDS);
      int lLevel = 0;
      bool lScanning = lParentPDSTable != null;
      String lFilterString = "";

      while (lScanning)
      {
        lLevel++;
        // A chain longer than 1000 steps is treated as circular; the walk stops and keeps the
        // clauses built so far.
        if (lLevel > 1000)
        {
          Log.AddLogMessage(gLogSource, LogInfoType.Error, "Circular parent relation detected in GetParentFilter (ActiveFilterString.cs)");
          break;
        }
        String lActiveFilterString = GetActiveFilterString(lParentPDSTable.Index);
        CriteriaOperator lCriteriaOperator = CriteriaOperator.Parse(lActiveFilterString);
        if (lCriteriaOperator != null)
        {
          // The parse tree is changed in place, so the where clause rendered on the next line
          // already uses the renamed columns on pPDSTable.
          bool lSomethingChanged = GetParentFilter(lCriteriaOperator, lLevel, lParentPDSTable, pPDSTable, pPDSTableList);
          String lNewString = "(" + CriteriaToWhereClauseHelper.GetDataSetWhere(lCriteriaOperator) + ")";
          if (lSomethingChanged)
          {
            if (String.IsNullOrEmpty(lFilterString))
            {
              lFilterString = lNewString;
            }
            else
            {
              lFilterString = lFilterString + " AND " + lNewString;
            }
          }
        }
        if (!(lParentPDSTable.Parent_PDS < 0))
        {
          lParentPDSTable = pPDSTableList.GetPDSTableByIndex(lParentPDSTable.Parent_PDS);
          lScanning = lParentPDSTable != null;
        }
        else
          lScanning = false;
      }
      // The table's own filter is not renamed; it is only converted to dataset where syntax when
      // it parses to a criteria.
      result = GetActiveFilterString(pPDSTable.Index);
      if (!string.IsNullOrEmpty(result))
      {
        CriteriaOperator lResultCriteriaEval = CriteriaOperator.Parse(result);
        if (lResultCriteriaEval != null)
        {
          result = CriteriaToWhereClauseHelper.GetDataSetWhere(lResultCriteriaEval);
        }
      }
      if (!string.IsNullOrEmpty(lFilterString))
      {
        if (string.IsNullOrEmpty(result))
          result = lFilterString;
        else
        {
          // The own filter is bracketed so an OR inside it cannot bind across the AND with the
          // parent filters. Example: "([Qty] > 5) AND ([§Status] = 'Open')".
          result ="("+result+") AND " + lFilterString;
        }
      }
      return (result);
    }

    public String GetParentFilter(PDSTableList pPDSTableList,
                                PDSTable pPDSTable,
                                int pPageIndex,
                                String pPageField,
                                Object pPageValue)
    {
      // Same walk as the two-argument overload, plus an equality condition on pPageField for the
      // table whose Index equals pPageIndex. An empty pPageField disables that condition.
      String result = null;
      PDSTable lParentPDSTable = null;
      BinaryOperator lPageFilter = null;
      GroupOperator lGroupFilter = null;

      if (!(pPDSTable.Parent_PDS < 0))
        lParentPDSTable = pPDSTableList.GetPDSTableByIndex(pPDSTable.Parent_PDS);
      int lLevel = 0;
      bool lScanning = lParentPDSTable != null;
      String lFilterString = "";

      while (lScanning)
      {
        lLevel++;
        if (lLevel > 1000)
        {
          Log.AddLogMessage(gLogSource, LogInfoType.Error, "Circular parent relation detected in GetParentFilter (ActiveFilterString.cs)");
          break;
        }
        String lActiveFilterString = GetActiveFilterString(lParentPDSTable.Index);
        lPageFilter = null;
        lGroupFilter = null;
        // The page condition is rebuilt on each step and applies only to the ancestor whose Index
        // matches pPageIndex.
        if (pPageIndex == lParentPDSTable.Index &&
            !String.IsNullOrEmpty(pPageField))
        {
          lPageFilter = new BinaryOperator(pPageField, pPageValue, BinaryOperatorType.Equal);
        }
        CriteriaOperator lCriteriaOperator = CriteriaOperator.Parse(lActiveFilterString);
        if (!String.IsNullOrEmpty(lActiveFilterString))
        {
          if (lPageFilter == null)
          {
            if (lCriteriaOperator != null)
            {
              result = CriteriaToWhereClauseHelper.GetDataSetWhere(lCriteriaOperator);
            }
          }
          else
          {
            // With both a filter and a page condition, the two are ANDed in a group; the property
            // inside the page condition is renamed along with the rest.
            lGroupFilter = new GroupOperator();
            lGroupFilter.OperatorType = GroupOperatorType.And;
            lGroupFilter.Operands.Add(lPageFilter);
            lGroupFilter.Operands.Add(lCriteriaOperator);
            if (lGroupFilter != null)
            {
              result = CriteriaToWhereClauseHelper.GetDataSetWhere(lGroupFilter);
            }
          }
        }
        else
        {
          // With no filter but a page condition, the condition alone is rendered and reparsed, so
          // it takes the ordinary criteria path below.
          if (lPageFilter != null)
          {
            lActiveFilterString = CriteriaToWhereClauseHelper.GetDataSetWhere(lPageFilter);
            lCriteriaOperator = CriteriaOperator.Parse(lActiveFilterString);
          }
        }
        // The group clause is appended without extra parentheses, while the path below wraps each
        // clause in brackets.
        if (lGroupFilter != null)
        {
          GetParentFilter(lGroupFilter, lLevel, lParentPDSTable, pPDSTable, pPDSTableList);
          String lNewGroupString = CriteriaToWhereClauseHelper.GetDataSetWhere(lGroupFilter);
          if (String.IsNullOrEmpty(lFilterString))
          {
            lFilterString = lNewGroupString;
          }
          else
          {
            lFilterString = lFilterString + " AND " + lNewGroupString;
          }

        }
        else if (lCriteriaOperator != null)
        {
          bool lSomethingChanged = GetParentFilter(lCriteriaOperator, lLevel, lParentPDSTable, pPDSTable, pPDSTableList);
          String lNewString = "(" + CriteriaToWhereClauseHelper.GetDataSetWhere(lCriteriaOperator) + ")";
          if (lSomethingChanged)
          {
            if (String.IsNullOrEmpty(lFilterString))
            {
              lFilterString = lNewString;
            }
            else
            {
              lFilterString = lFilterString + " AND " + lNewString;
            }
          }
        }
        if (!(lParentPDSTable.Parent_PDS < 0))
        {
          lParentPDSTable = pPDSTableList.GetPDSTableByIndex(lParentPDSTable.Parent_PDS);
          lScanning = lParentPDSTable != null;
        }
        else
          lScanning = false;
      }
      // The table's own filter and its page condition are built the same way as for an ancestor,
      // but without renaming.
      result = GetActiveFilterString(pPDSTable.Index);
      lPageFilter = null;
      if (pPageIndex == pPDSTable.Index &&
          !String.IsNullOrEmpty(pPageField))
      {
        lPageFilter = new BinaryOperator(pPageField, pPageValue, BinaryOperatorType.Equal);
      }

      if (!string.IsNullOrEmpty(result))
      {
        CriteriaOperator lResultCriteriaEval = CriteriaOperator.Parse(result);
        if (lPageFilter == null)
        {
          if (lResultCriteriaEval != null)
          {
            result = CriteriaToWhereClauseHelper.GetDataSetWhere(lResultCriteriaEval);
          }
        }
        else
        {
          lGroupFilter = new GroupOperator();
          lGroupFilter.OperatorType = GroupOperatorType.And;
          lGroupFilter.Operands.Add(lPageFilter);
          lGroupFilter.Operands.Add(lResultCriteriaEval);
          if (lGroupFilter != null)
          {
            result = CriteriaToWhereClauseHelper.GetDataSetWhere(lGroupFilter);
          }
        }

      }
      else if (lPageFilter != null)
      {
        // With no own filter, the page condition alone becomes the table's clause.
        result = CriteriaToWhereClauseHelper.GetDataSetWhere(lPageFilter);
      }
      if (!string.IsNullOrEmpty(lFilterString))
      {
        if (string.IsNullOrEmpty(result))
          result = lFilterString;
        else
        {
          result = "(" + result + ") AND " + lFilterString;
        }
      }
      return (result);
    }


    /// <summary>
    /// Passes -1 and an empty field name, so no page condition is added.
    /// </summary>
    public String GetFilterText(PDSTableList pPDSTableList)
    {
      return (GetFilterText(pPDSTableList, -1, "", ""));
    }
    public String GetFilterText(PDSTableList pPDSTableList,
                                int pPageIndex,
                                String pPageField,
                                Object pPageValue)
    {
      String result = "";

      Boolean lAllRecords = false;
      // Tables are visited in list order. Each table with a filter or page condition adds
      // "Name:condition", and the parts are joined with ", ".
      for (int lLevel = 0; lLevel < pPDSTableList.Count; lLevel++)
      {
        PDSTable lPDSTable = pPDSTableList.GetPDSTable(lLevel);
        if (lPDSTable != null)
        {
          String lActiveFilterString = GetActiveFilterString(lPDSTable.Index);
          String lPageIndexFilter = "";
          if (pPageIndex == lPDSTable.Index &&
              !String.IsNullOrEmpty(pPageField))
          {
            BinaryOperator lPageFilter = new BinaryOperator(pPageField, pPageValue, BinaryOperatorType.Equal);
            lPageIndexFilter = CriteriaToWhereClauseHelper.GetDataSetWhere(lPageFilter);
          }
          if (!String.IsNullOrEmpty(lActiveFilterString))
          {
            if (!String.IsNullOrEmpty(lPageIndexFilter))
            {
              // The stored filter and the page condition are joined with a bare AND, without
              // brackets.
              lActiveFilterString = lActiveFilterString + " AND " + lPageIndexFilter;
            }
          }
          else
            lActiveFilterString = lPageIndexFilter;

          // Recomputed for each table; tables with neither a filter nor a page condition are left
          // out of the text.
          lAllRecords = String.IsNullOrEmpty(lActiveFilterString);
          if (!lAllRecords)
          {
            String lDisplayName = lPDSTable.Name;
            // Unnamed tables are labelled by their position counting from 1: the second table in
            // the list becomes "Lev2".
            if (String.IsNullOrEmpty(lDisplayName))
              lDisplayName = "Lev" + (lLevel + 1);
            String lPDTAppendString = lDisplayName + ":" + lActiveFilterString;
            result = result + ((result.Length > 0) ? ", " : "") + lPDTAppendString;
          }
        }
      }
      return (result);
    }
    /// <summary>
    /// Shows only the filter stored for index 0, or "" when there is none.
    /// </summary>
    public override string ToString()
    {
      return (GetActiveFilterString(0));
    }
  }

}
