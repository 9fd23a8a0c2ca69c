// Stand-in for DevExpress DocumentLoadingBehavior: only the members this code calls.
namespace DevExpress.DataAccess
{
    public enum DocumentLoadingBehavior { Prompt, LoadAsIs, LoadSafely, LoadAndMigrate }
}
