/*
 * Forwards a MailMessage to a static Java method named compose through Unity's Android JNI bridge.
 * MailUtil flattens the recipients and attachments into string lists first, so the call only does
 * anything in an Android player.
 */
using UnityEngine;


namespace UT {
public class MailImpl
{
	public static void Compose (MailMessage message, string annotation)
	{
		try {
			using (AndroidJavaClass __ClassPlugin = new AndroidJavaClass ("universal.tools.mail.Manager")) {
				__ClassPlugin.CallStatic("compose", 
				                         annotation,
				                         MailUtil.MailAddressCollectionToStrings (message.To),
				                         MailUtil.MailAddressCollectionToStrings (message.CC),
				                         MailUtil.MailAddressCollectionToStrings (message.Bcc),
				                         message.Subject,
				                         message.Body,
				                         message.IsBodyHtml,
				                         MailUtil.AttachmentsToFilePaths (message.Attachments));
			}
		} catch (AndroidJavaException e) {
			// A Java-side failure is logged and not rethrown; exceptions raised before the call,
			// such as in MailUtil, still reach the caller.
			Debug.LogException (e);
		}
	}
}

} // UT
