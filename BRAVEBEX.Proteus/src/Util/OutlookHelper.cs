/*
 * Creates Outlook mail and task items through late-bound COM. Each call creates an
 * Outlook.Application by ProgID, creates an item, and sets only the fields given non-empty values.
 * It then either sends the item or displays it for editing. Both methods return true on success.
 * On any exception they show an error message box and return false.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace BRAVEBEX.Proteus.Util
{
    public class OutlookHelper
    {
        public static bool SendMail(string pToList, string pCcList, string pBccList, string pSubject, string pBody, string pBodyFormat, bool pSendTheMail)
        {
            // Sends or displays a mail with no attachments and an empty image folder.
            return SendMail(pToList, pCcList, pBccList, pSubject, pBody, pBodyFormat, pSendTheMail, "", "");
        }
        
        public static bool SendMail(string pToList, string pCcList, string pBccList, string pSubject, string pBody, string pBodyFormat, bool pSendTheMail, string pAttachmentFiles, string pImageFolder)
        {
            try
            {
                // If the ProgID is not registered, GetTypeFromProgID returns null and
                // CreateInstance throws. The catch below reports that error.
                object outlookApp = Activator.CreateInstance(Type.GetTypeFromProgID("Outlook.Application"));
                // Item type 0 is a mail item in Outlook's item-type enumeration.
                object mailItem = OfficeLateBindingHelper.InvokeMethod(outlookApp, "CreateItem", new object[]{0});
                if (!string.IsNullOrEmpty(pToList)) OfficeLateBindingHelper.SetProperty(mailItem, "To", pToList);
                if (!string.IsNullOrEmpty(pCcList)) OfficeLateBindingHelper.SetProperty(mailItem, "Cc", pCcList);
                if (!string.IsNullOrEmpty(pBccList)) OfficeLateBindingHelper.SetProperty(mailItem, "Bcc", pBccList);
                if (!string.IsNullOrEmpty(pSubject)) OfficeLateBindingHelper.SetProperty(mailItem, "Subject", pSubject);
                int pFormat = 0;
                // "rtf" maps to 3 and "html" maps to 2, compared case-insensitively. Any other
                // value leaves the item's default format. A null format throws and is reported.
                if (pBodyFormat.ToLower() == "rtf") pFormat = 3; else if (pBodyFormat.ToLower() == "html") pFormat = 2;
                if (pFormat > 0) OfficeLateBindingHelper.SetProperty(mailItem, "bodyformat", pFormat);
                if (!string.IsNullOrEmpty(pAttachmentFiles)) {
                    // The list is comma-separated, and each entry is trimmed before its path is
                    // resolved.
                    foreach (string pAttachmentFile in pAttachmentFiles.Split(",".ToCharArray())) {
                        string theAttachmentFile = pAttachmentFile.Trim();
                        // An entry with one leading backslash is appended to the repository folder
                        // as is. A network path (two leading backslashes) or a path with ":" as its
                        // second character is used unchanged. Any other non-empty entry is joined
                        // to that folder with a backslash.
                        if (theAttachmentFile.StartsWith("\\") && !theAttachmentFile.StartsWith("\\\\"))
                            theAttachmentFile = GeneralUtil.GetRelativeRepositoryFolder(pImageFolder) + theAttachmentFile;
                        else if ((theAttachmentFile.Length > 0) && (!theAttachmentFile.StartsWith("\\\\")) && (theAttachmentFile.Substring(1, 1) != ":"))
                            theAttachmentFile = GeneralUtil.GetRelativeRepositoryFolder(pImageFolder) + "\\" + theAttachmentFile;
                        // Entries that do not resolve to an existing file are skipped without
                        // notice. Each attachment uses its full path as its display name.
                        if (File.Exists(theAttachmentFile))
                            OfficeLateBindingHelper.InvokeMethodFromString(mailItem, "Attachments", "Add", new object[] { theAttachmentFile, 1, 1, theAttachmentFile });
                    }
                }
                // The body is set after the attachments. The HTML format writes HTMLBody, and
                // every other format writes Body.
                if (pFormat == 2) {
                    if (!string.IsNullOrEmpty(pBody)) OfficeLateBindingHelper.SetProperty(mailItem, "HTMLbody", pBody);
                } else {
                    if (!string.IsNullOrEmpty(pBody)) OfficeLateBindingHelper.SetProperty(mailItem, "Body", pBody);
                }
                if (pSendTheMail)
                    OfficeLateBindingHelper.InvokeMethod(mailItem, "Send");
                else
                    OfficeLateBindingHelper.InvokeMethod(mailItem, "Display");
                return true;
            }
            catch (Exception ex)
            {
                String message = ex.Message.ToString();
                // Prefers the inner exception's message, because InvokeMember wraps COM errors in
                // TargetInvocationException.
                if (ex.InnerException != null) message = ex.InnerException.Message.ToString();
                MessageBox.Show("Error during creation of mail:\r\n" + message, "Error occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Item type 3 is a task. DateTime.MinValue marks "no due date" and "no reminder". The
        /// status, the fixed "Business" category and the importance are always set.
        /// </summary>
        public static bool SendTask(string pTo, string pSubject, DateTime pDueDate, DateTime pReminderTime, string pBody, int pImportance, bool pSendTheTask)
        {
            try
            {
                object outlookApp = Activator.CreateInstance(Type.GetTypeFromProgID("Outlook.Application"));
                object taskItem = OfficeLateBindingHelper.InvokeMethod(outlookApp, "CreateItem", new object[] { 3 });
                if (!string.IsNullOrEmpty(pTo))
                {
                    // A recipient is added and Assign is called only when one is given, which
                    // makes the item a task request.
                    OfficeLateBindingHelper.InvokeMethodFromString(taskItem, "Recipients", "Add", new object[]{pTo});
                    OfficeLateBindingHelper.InvokeMethod(taskItem, "Assign");
                }
                OfficeLateBindingHelper.SetProperty(taskItem, "Status", 1);
                OfficeLateBindingHelper.SetProperty(taskItem, "Categories", "Business");
                OfficeLateBindingHelper.SetProperty(taskItem, "Importance", pImportance);
                if (pDueDate != DateTime.MinValue) OfficeLateBindingHelper.SetProperty(taskItem, "DueDate", pDueDate);
                // The reminder is switched on only when a reminder time is supplied.
                if (pReminderTime != DateTime.MinValue)
                {
                    OfficeLateBindingHelper.SetProperty(taskItem, "ReminderTime", pReminderTime);
                    OfficeLateBindingHelper.SetProperty(taskItem, "ReminderSet", true);
                }
                if (!string.IsNullOrEmpty(pSubject)) OfficeLateBindingHelper.SetProperty(taskItem, "Subject", pSubject);
                if (!string.IsNullOrEmpty(pBody)) OfficeLateBindingHelper.SetProperty(taskItem, "Body", pBody);
                if (pSendTheTask)
                    OfficeLateBindingHelper.InvokeMethod(taskItem, "Send");
                else
                    OfficeLateBindingHelper.InvokeMethod(taskItem, "Display");
                return true;
            }
            catch (Exception ex)
            {
                String message = ex.Message.ToString();
                if (ex.InnerException != null) message = ex.InnerException.Message.ToString();
                MessageBox.Show("Error during creation of task:\r\n" + message, "Error occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }        
    }
}
