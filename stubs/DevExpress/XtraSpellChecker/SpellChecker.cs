// Stand-in for DevExpress SpellChecker: only the members this code calls (placeholder for the namespace the code imports).
using System.ComponentModel;

namespace DevExpress.XtraSpellChecker
{
    public class SpellChecker : Component
    {
    }
}
