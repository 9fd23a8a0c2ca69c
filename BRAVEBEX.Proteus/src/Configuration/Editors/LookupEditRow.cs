namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// A sample row of the lookup editor on the welcome page of QSGridColumnEditorBuilder (columns ItemID, Description, Value).
    /// </summary>
    public class LookupEditRow
    {
        public LookupEditRow(string pItemID, string pDescription, int pValue)
        {
            ItemID = pItemID;
            Description = pDescription;
            Value = pValue;
        }

        public string ItemID { get; set; }
        public string Description { get; set; }
        public int Value { get; set; }
    }
}
