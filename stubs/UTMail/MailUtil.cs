// Stand-in for UT (Universal Tools mail plug-in): MailUtil, the message parts as plain strings for the Android side.
using System.IO;
using System.Linq;
using System.Net.Mail;

namespace UT
{
    public static class MailUtil
    {
        public static string[] MailAddressCollectionToStrings(MailAddressCollection aAddresses)
        {
            return aAddresses.Select(address => address.ToString()).ToArray();
        }

        // The path of each attachment's file.
        public static string[] AttachmentsToFilePaths(AttachmentCollection aAttachments)
        {
            return aAttachments.Select(attachment => ((FileStream)attachment.ContentStream).Name).ToArray();
        }
    }
}
