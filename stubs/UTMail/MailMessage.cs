// Stand-in for UT (Universal Tools mail plug-in): MailMessage, a System.Net.Mail message.
namespace UT
{
    public class MailMessage : System.Net.Mail.MailMessage
    {
    }
}
