// Stand-in for the Windows shell link (.lnk), which needs the Windows shell: Save writes the
// shortcut's fields as plain "Name=Value" lines to the given file.
using System.IO;

namespace BRAVEBEX.Windows.Shell
{
    public class ShellLink
    {
        public string Target { get; set; }
        public string Arguments { get; set; }
        public string IconPath { get; set; }

        public void Save(string pPath)
        {
            File.WriteAllLines(pPath, new[] { "Target=" + Target, "Arguments=" + Arguments, "IconPath=" + IconPath });
        }
    }
}
