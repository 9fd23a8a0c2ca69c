// Stand-in for DevExpress SpellCheckerNative: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraSpellChecker.Native
{
    public class SpellCheckerNative
    {
    }
}
