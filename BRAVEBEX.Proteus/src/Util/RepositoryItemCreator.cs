/*
 * Builds a grid column editor by loading a named class from the configured code-extension
 * assembly. If that class implements IGridEditorExtension, a fresh instance is asked to create the
 * editor.
 */
using System;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Columns;
using System.Reflection;
using BRAVEBEX.Proteus.Configuration.CodeExtensions;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Layout;
using DevExpress.XtraGrid.Views.Card;
using BRAVEBEX.Proteus.Util;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPivotGrid;
using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Configuration.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.Data;

namespace BRAVEBEX.Proteus.Util
{
    public class RepositoryItemCreator
    {
        public static RepositoryItem FromCodeExtension(DevExpress.XtraGrid.Views.Base.BaseView pView, DevExpress.XtraGrid.Columns.GridColumn pColumn, string pClassName, string[] pParameters)
        {
            // Null is returned when the class name is empty, the view or column is missing, no
            // extension assembly is loaded, or the class is not found or does not implement the
            // interface.
            if (!String.IsNullOrEmpty(pClassName) && pColumn != null && pView != null)
            {
                Assembly lCodeExtensionAssembly = BRAVEBEX.Proteus.Configuration.Repository.Current.CodeExtensionAssembly;
                if (lCodeExtensionAssembly != null)
                {
                    // Assembly.GetType returns null for an unknown name, and
                    // IsAssignableFrom(null) is false, so a missing class falls through to the
                    // final null.
                    System.Type lCodeExtensionType = lCodeExtensionAssembly.GetType(pClassName); // e.g., SmartEditors.PromiseSmartEdit

                    if (typeof(IGridEditorExtension).IsAssignableFrom(lCodeExtensionType))
                    {
                        // Activator needs a public parameterless constructor on the extension
                        // class, and each call creates a new instance.
                        IGridEditorExtension lCodeExtensionInstance = Activator.CreateInstance(lCodeExtensionType) as IGridEditorExtension;
                        return lCodeExtensionInstance.CreateGridEditorControl(pView, pColumn, pParameters);
                    }
                }
            }
            return null;
        }


    }
}
