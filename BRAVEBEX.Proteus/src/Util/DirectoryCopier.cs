/*
 * Copies a directory tree without deleting anything. CopyDirectory hands off to a private
 * recursive routine that creates the target folder, copies each file at that level, and then
 * recurses into each subfolder with the matching target path. A missing source folder makes the
 * call return without doing anything.
 */
using System.IO;

namespace BRAVEBEX.Proteus.Util
{
    public class DirectoryCopier
    {
        public static void CopyDirectory(string originalDirectory, string newDirectory)
        {
            MoveDirectory(originalDirectory, newDirectory);
        }

        private static void MoveDirectory(string originalDirectory, string newDirectory)
        {
            if (!Directory.Exists(originalDirectory)) return;

            if (!Directory.Exists(newDirectory)) Directory.CreateDirectory(newDirectory);

            DirectoryInfo folder = new DirectoryInfo(originalDirectory);
            foreach (FileInfo file in folder.GetFiles())
            {
                string originalFile = file.FullName;
                string newFile = newDirectory + "\\" + file.Name;
                // File.Copy is called without the overwrite flag, so it throws IOException if the
                // target file already exists. Copying into a folder that already holds a
                // same-named file stops at that file.
                File.Copy(originalFile, newFile);
            }
            foreach (DirectoryInfo subFolder in folder.GetDirectories())
            {
                string originalFolder = subFolder.FullName;
                string newFolder = newDirectory + "\\" + subFolder.Name;
                MoveDirectory(originalFolder, newFolder);
            }
        }
    }
}
