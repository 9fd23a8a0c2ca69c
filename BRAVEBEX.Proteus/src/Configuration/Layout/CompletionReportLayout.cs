/*
 * Holds the settings of a completion report layout: a data set index, a caption, a start and end
 * time for the range, a time unit caption and format, and a blank-columns action. Clone makes a
 * separate copy of it for another creator.
 */
namespace BRAVEBEX.Proteus.Configuration.Layout
{
    using System;
    public class CompletionReportLayout : UserData
    {
        public int DataSetIndex { get; set; }
        public string CompletionReportCaption { get ; set ; }
        public DateTime TimeRangeStart { get ; set ; }
        public DateTime TimeRangeEnd { get ; set ; }
        public string TimeUnitCaption { get; set; }
        public string TimeUnitFormat { get; set; }
        public string BlankColumnsAction {get;set;}


        public override UserData Clone(string pCreatedBy)
        {
            CompletionReportLayout vNewLayout = new CompletionReportLayout();
            // A fresh key is drawn so the copy is a distinct record. Apart from the key, only the
            // creator and creation time differ from the source.
            vNewLayout.PrimKey = Guid.NewGuid();
            vNewLayout.Path = Path;
            vNewLayout.Public = Public;
            vNewLayout.EntityID = EntityID;
            vNewLayout.Caption = Caption;
            vNewLayout.Description = Description;
            vNewLayout.CreatedBy = pCreatedBy;
            vNewLayout.Created = DateTime.Now;

            vNewLayout.DataSetIndex = DataSetIndex;
            vNewLayout.CompletionReportCaption = CompletionReportCaption;
            vNewLayout.TimeRangeStart = TimeRangeStart;
            vNewLayout.TimeRangeEnd = TimeRangeEnd;
            vNewLayout.TimeUnitCaption = TimeUnitCaption;
            vNewLayout.TimeUnitFormat = TimeUnitFormat;
            vNewLayout.BlankColumnsAction = BlankColumnsAction;

            return vNewLayout;
        }
    }
}
