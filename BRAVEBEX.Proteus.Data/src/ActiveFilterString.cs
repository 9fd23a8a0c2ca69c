/*
 * Holds one filter text with two integer indexes. The constructor sets Data and Index1, while
 * Index2 keeps its initial -1 until it is assigned through its property. Data starts as an empty
 * string.
 */
namespace BRAVEBEX.Proteus.Data.Data
{
    /// <summary>This class is used to store an active filter string</summary>
    public class ActiveFilterString
    {
        public string Data
        {
            get { return gData; }
            set { gData = value; }
        }
        public int Index1
        {
            get { return gIndex1; }
            set { gIndex1 = value; }
        }
        public int Index2
        {
            get { return gIndex2; }
            set { gIndex2 = value; }
        }

        private string gData = "";
        private int gIndex1 = -1;
        private int gIndex2 = -1;

        public ActiveFilterString(int pIndex1, string pData)
        {
            Index1 = pIndex1;
            this.Data = pData;
        }
    }
}
