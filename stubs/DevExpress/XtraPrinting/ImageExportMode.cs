// Stand-in for DevExpress ImageExportMode: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public enum ImageExportMode { SingleFile, SingleFilePageByPage, DifferentFiles }
}
