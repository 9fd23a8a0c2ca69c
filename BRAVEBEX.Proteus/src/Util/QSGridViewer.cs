/*
 * Static entry point that opens the grid viewer form modally. It returns the chosen row's field
 * value when the form ends with OK, and null otherwise.
 */
using System;
using System.Windows.Forms;

namespace BRAVEBEX.Proteus.Util
{
    public class QSGridViewer
    {
        public static Object ShowGridList(Object pDataSource, string pCaption, string pColumnNamesAndWidths, int pFormWidth, int pFormHeight, string pGridLayoutFile)
        {
            // An empty return field leaves the OK button hidden and makes ReturnValue null, so
            // this overload returns null even after a double-click.
            return ShowGridList(pDataSource, pCaption, pColumnNamesAndWidths, pFormWidth, pFormHeight, pGridLayoutFile, "");
        }
        public static Object ShowGridList(Object pDataSource, string pCaption, string pColumnNamesAndWidths, int pFormWidth, int pFormHeight, string pGridLayoutFile, string pReturnValueFromField)
        {
            QSGridViewerForm form = new QSGridViewerForm(pDataSource, pCaption, pColumnNamesAndWidths, pFormWidth, pFormHeight, pGridLayoutFile, pReturnValueFromField);
            form.ShowDialog();
            if (form.DialogResult == DialogResult.OK)
                return form.ReturnValue;
            else
                return null;
        }
    }
}
