// Stand-in for DevExpress PageInfo: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public enum PageInfo { None, Number, NumberOfTotal, RomLowNumber, RomHiNumber, DateTime, UserName }
}
