using System;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// Summary description for QSControlFormatting.
    /// </summary>
    public partial class QSControlFormatting : DevExpress.XtraEditors.XtraForm
    {
        #region · Constructor ·

        /// <summary>
        /// Constructor
        /// </summary>
        public QSControlFormatting()
        {
            InitializeComponent();
        }

        #endregion

        #region · Control Setting ·

        /// <summary>
        /// Sets all values and preview label depending on the serialized string
        /// </summary>
        public void SetControlValues(string pFormatDefString)
        {

            // A null or empty string leaves the designer defaults in place and does not refresh
            // the preview.
            if (string.IsNullOrEmpty(pFormatDefString))
                return;

            // parse and set according to the returned string
            string[] lParsedAppearanceString = pFormatDefString.Split("§�".ToCharArray());

            // set font size
            if ((lParsedAppearanceString.Length > 4) && !string.IsNullOrEmpty(lParsedAppearanceString[4]))
                this.cFontSize.Text = lParsedAppearanceString[4];

            // set font family
            if ((lParsedAppearanceString.Length > 5) && !string.IsNullOrEmpty(lParsedAppearanceString[5]))
                this.cFontFamily.Text = lParsedAppearanceString[5];

            // set font style
            if (!string.IsNullOrEmpty(lParsedAppearanceString[0]))
                this.cFontStyle.EditValue = lParsedAppearanceString[0];

            // set color
            if ((lParsedAppearanceString.Length > 1) && !string.IsNullOrEmpty(lParsedAppearanceString[1]))
                this.cForeColor.EditValue = lParsedAppearanceString[1];

            // set background color
            if ((lParsedAppearanceString.Length > 2) && !string.IsNullOrEmpty(lParsedAppearanceString[2]))
                this.cBackColor.EditValue = lParsedAppearanceString[2];
            
            // set background color 2
            if ((lParsedAppearanceString.Length > 3) && !string.IsNullOrEmpty(lParsedAppearanceString[3]))
                this.cBackColor2.EditValue = lParsedAppearanceString[3];

            // Calls the handler directly with a null sender, so the handler must not use its
            // sender.
            this.cPreviewLabel_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Creates a serialized string from appearance component
        /// </summary>
        /// <returns>serialized string from appearance component</returns>
        public string GetFormatDefString()
        {
            // Field order must match the indices SetControlValues reads: style, text colour,
            // background, background 2, size, family. Unset values give empty fields, e.g.
            // "Bold§X§Y§§10§Tahoma" when background 2 is unset. A value containing § would shift
            // every later field when read back.
            string lRenderResult = string.Concat(this.cFontStyle.EditValue, "§",
                                                 this.cForeColor.EditValue, "§",
                                                 this.cBackColor.EditValue, "§",
                                                 this.cBackColor2.EditValue, "§",
                                                 this.cFontSize.EditValue, "§",
                                                 this.cFontFamily.Text);
            return lRenderResult;
        }

        /// <summary>
        /// Set color2 label text in case necessary. 
        /// </summary>
        public void SetColor2LabelText(string pLabelText)
        {
            // Appends a colon only when one is missing: "End" becomes "End:", and "End:" is kept
            // as it is.
            if (!string.IsNullOrEmpty(pLabelText))
                this.cLabelColor2.Text = pLabelText + (pLabelText.EndsWith(":") ? "" : ":");
        }

        #endregion

        #region · Event Handlers · 

        private void cPreviewLabel_Click(object sender, EventArgs e)
        {
            // retrieve a serialized format definion from appearance parsed values and return 
            string lColorFormatDef = this.GetFormatDefString();
            // Builds the preview from the serialized form, so it shows what a save and reload
            // would produce.
            AppearanceObject lCurrentAppearanceObj = GeneralUtil.GetAppearanceFromSerializedString(lColorFormatDef, null);
            cPreviewLabel.Appearance.Assign(lCurrentAppearanceObj);
        }
         
        #endregion
    }
}
