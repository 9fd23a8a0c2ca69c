/*
 * Records whether the periodic and cumulated values are shown for one data set and one PFP entry.
 */
namespace BRAVEBEX.Proteus.Configuration.Layout
{
    public class PFPVisibilityItem
    {
        public bool ShowPeriodic { get; set; }
        public bool ShowCumulated {get; set;}
        public int DataSetIndex { get; set; }
        public int PFPIndex { get; set; }
        public string PFPEntityID { get; set; }

        /// <summary>
        /// Leaves both flags false and both indexes zero.
        /// </summary>
        public PFPVisibilityItem()
        {
        }
        public PFPVisibilityItem(int pDataSetIndex, int pPFPIndex, string pPFPEntityID)
        {
            DataSetIndex = pDataSetIndex;
            PFPIndex = pPFPIndex;
            PFPEntityID = pPFPEntityID;
            // The three-argument form shows both values by default.
            ShowPeriodic = true;
            ShowCumulated = true;
        }

        public PFPVisibilityItem(int pDataSetIndex, int pPFPIndex, string pPFPEntityID, bool pShowPeriodic, bool pShowCumulated)
        {
            DataSetIndex = pDataSetIndex;
            PFPIndex = pPFPIndex;
            PFPEntityID = pPFPEntityID;
            ShowPeriodic = pShowPeriodic;
            ShowCumulated = pShowCumulated;
        }

        public override string ToString()
        {
            // Index 2, PFP 0, entity "A", shown periodic only, gives "2 : 0 : A : True : False".
            return DataSetIndex + " : " + PFPIndex + " : " + PFPEntityID + " : " + ShowPeriodic.ToString() + " : " + ShowCumulated.ToString();
        }
	}

}
