using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Editors;
using BRAVEBEX.Proteus.Configuration.Storage;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Xunit;

namespace Proteus.Tests
{
    /// <summary>
    /// 008 part 2: dialogs, editor controls, grid utilities, exports and the configuration editors.
    /// </summary>
    public class ProteusEditorsTests
    {
        /// <summary>
        /// An empty repository in a new temporary folder, loaded as Repository.Current.
        /// </summary>
        static Repository NewRepository()
        {
            FileStorageProvider vStorage = new FileStorageProvider();
            vStorage.Create(Path.Combine(Path.GetTempPath(), "ProteusEditorsTests_" + Guid.NewGuid().ToString("N")));
            return vStorage.LoadRepository(false);
        }

        /// <summary>
        /// Runs pAction on the first visible form of type T once it shows (from the message loop of a modal ShowDialog).
        /// </summary>
        static Timer WhenShown<T>(Action<T> pAction) where T : Form
        {
            Timer vTimer = new Timer { Interval = 100 };
            vTimer.Tick += (s, e) =>
            {
                T vForm = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (vForm == null) return;
                vTimer.Stop();
                pAction(vForm);
            };
            vTimer.Start();
            return vTimer;
        }

        static T Field<T>(object pObject, string pName)
        {
            return (T)pObject.GetType().GetField(pName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pObject);
        }

        [Fact]
        public void DialogAskedForByAnExpressionGivesTheAnswerBack()
        {
            Repository vRepository = NewRepository();
            UserDialog vDialog = new UserDialog { EntityID = "Ask", Caption = "Ask for a name" };
            vDialog.Items.Add(new UserDialogItem { EntityID = "Name", Caption = "Name", ControlType = "TEXTEDIT", DefaultValueExpression = "\"Bob\"" });
            vRepository.Dialogs.Add(vDialog);
            string vShownDefault = null;
            using (WhenShown<DialogLayoutEditorForm>(f =>
            {
                BaseEdit vEdit = (BaseEdit)((LayoutControlItem)Field<LayoutControl>(f, "cLayoutControl").Items.FindByName("Name")).Control;
                vShownDefault = (string)vEdit.EditValue;
                vEdit.EditValue = "Alice";
                // Not remembered in the registry, so every run starts from the default.
                Field<CheckEdit>(f, "cRememberThis").Checked = false;
                Field<SimpleButton>(f, "cOKButton").PerformClick();
            }))
            {
                Assert.Equal("Alice", vRepository.Evaluate("dlg#Ask#Name"));
            }
            Assert.Equal("Bob", vShownDefault);
            // Asked again, the dialog is not shown again: its values stand.
            Assert.Equal("Alice", vRepository.Evaluate("dlg#Ask#Name"));
        }
    }
}
