// Stand-in for the MAPI mail message, which needs a Windows mail client: ShowDialog writes the message
// (recipients, subject, body) and copies of its attachments into a new folder under the folder named by
// the PROTEUS_MAIL_FOLDER environment variable, or under "ProteusMail" in the temp folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace BRAVEBEX.Windows.Mail
{
    public class MapiMailMessage
    {
        public MapiMailMessage(string pSubject, string pBody)
        {
            Subject = pSubject;
            Body = pBody;
        }

        public string Subject { get; }
        public string Body { get; }
        public List<string> Recipients { get; } = new List<string>();
        public List<string> Files { get; } = new List<string>();
        /// <summary>Why the last ShowDialog failed; empty when it did not.</summary>
        public string Error { get; private set; } = "";

        public void ShowDialog()
        {
            try
            {
                string vFolder = Path.Combine(Environment.GetEnvironmentVariable("PROTEUS_MAIL_FOLDER") ?? Path.Combine(Path.GetTempPath(), "ProteusMail"), DateTime.Now.ToString("yyyyMMdd_HHmmss_") + Guid.NewGuid().ToString("N").Substring(0, 8));
                Directory.CreateDirectory(vFolder);
                File.WriteAllLines(Path.Combine(vFolder, "message.txt"), new[] { "To: " + string.Join("; ", Recipients), "Subject: " + Subject, "", Body ?? "" });
                foreach (string vFile in Files)
                    File.Copy(vFile, Path.Combine(vFolder, Path.GetFileName(vFile)), true);
                Error = "";
            }
            catch (Exception vE)
            {
                Error = vE.Message;
            }
        }
    }
}
