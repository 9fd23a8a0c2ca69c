/*
 * Pairs a layout string with an entity ID, as stored in a DataLayout's item list.
 */
namespace BRAVEBEX.Proteus.Configuration.Layout
{
    public class DataLayoutItem : UserItem
    {
        public string Layout { get; set; }
        public string EntityID { get; set; }

        #region " Constructors "

		public DataLayoutItem()
			: base()
		{
		}

		public DataLayoutItem(string pEntityID)
		{
			EntityID = pEntityID;
		}

		#endregion

	}
}
