// Stand-in for UT (Universal Tools mail plug-in): MailUtil, the message parts as plain strings for the Android side.
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;

namespace UT
{
    public static class MailUtil
    {
        public static string[] MailAddressCollectionToStrings(MailAddressCollection aAddresses)
        {
            List<string> result = new List<string>();
            foreach (MailAddress address in aAddresses)
            {
                result.Add(address.ToString());
            }
            return result.ToArray();
        }

        // The path of each attachment's file (its name when it was not made from a file).
        public static string[] AttachmentsToFilePaths(AttachmentCollection aAttachments)
        {
            List<string> result = new List<string>();
            foreach (Attachment attachment in aAttachments)
            {
                FileStream file = attachment.ContentStream as FileStream;
                result.Add(file != null ? file.Name : attachment.Name);
            }
            return result.ToArray();
        }
    }
}
