/*
 * Keeps a tree list column chooser window at the position and size it last had. When the form
 * closes, its bounds are saved as "X,Y,Width,Height" under a registry key built from the suffix
 * given to the constructor. When the base form asks for its bounds, that string is read back and
 * used if it is valid. Setting Pattern repopulates the active list box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;
using BRAVEBEX.Windows;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    public class QSTreeListCustomizationForm: TreeListCustomizationForm
    {
        /// <summary>
        /// Each suffix gives its own key, so choosers with different suffixes keep separate saved
        /// bounds.
        /// </summary>
        private string RegistryKeyPostFix {get;set;}
        public string RegistryKeyColumnChooserSize() // Сохраняем размер окна 
        {
            return "RegistryKeyTreeListColumnChooserSize_" + RegistryKeyPostFix;
        }
        private string _pattern;
        public string Pattern
        { 
            get{return _pattern;}
            set{
                _pattern = value;
                // Repopulates on every assignment, even when the value is unchanged.
                this.ActiveListBox.Populate();
            }
        }        
        public QSTreeListCustomizationForm(TreeList treeList, TreeListHandler handler, string pRegistryKeyPostFix) : base(treeList, handler)
        {
            RegistryKeyPostFix = pRegistryKeyPostFix;
            FormClosing += QSTreeListCustomizationForm_FormClosing;                        
        }
        void QSTreeListCustomizationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Rectangle x = Bounds;
            // The values are written in the same comma order that CustomizationFormBounds parses.
            RegistrySettings.SetValue(RegistryKeyColumnChooserSize(), String.Format("{0},{1},{2},{3}", new object[] { x.X, x.Y, x.Width, x.Height }));
        }
        protected override CustomizationListBoxBase CreateCustomizationListBox()
        {
            return base.CreateCustomizationListBox();
        }

        protected override Rectangle CustomizationFormBounds
        {
            get
            {
                int posX = 0;
                int posY = 0;
                int width = 0;
                int height = 0;
                Rectangle rect = base.CustomizationFormBounds;

                // An empty default means nothing was saved, so the base bounds are returned
                // unchanged.
                var p = RegistrySettings.GetStringValue(RegistryKeyColumnChooserSize(), "");
                if (!String.IsNullOrEmpty(p))
                {
                    string[] bounds = p.Split(',');
                    try
                    {
                        if (bounds.Length >= 4)
                        {
                            // Convert.ToInt16 throws on text that is not a number or lies outside
                            // -32768..32767. The catch leaves height or width at 0, so the check
                            // below falls back to the base bounds.
                            posX = Convert.ToInt16(bounds[0]);
                            posY = Convert.ToInt16(bounds[1]);
                            width = Convert.ToInt16(bounds[2]);
                            height = Convert.ToInt16(bounds[3]);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // For "10,20,300,400" the saved rectangle is used. For "10,20,40,400" the width 40
                // fails the check and the base bounds are kept.
                if (height > 100 && width > 50)
                {
                    rect.X = posX;
                    rect.Y = posY;
                    rect.Height = height;
                    rect.Width = width;
                }
                return rect;
            }
        }
    }
}
