namespace BRAVEBEX.Proteus.Configuration.Editors
{
    public partial class QSGridColumnEditorBuilder
    {
        /// <summary>
        /// One item of an IMAGECOMBOBOX definition, stored as Text§Value§ImageIndex.
        /// </summary>
        public class ImageDropdownDataRow
        {
            public string Text { get; set; }
            public string Value { get; set; }
            public int ImageIndex { get; set; }
        }
    }
}
