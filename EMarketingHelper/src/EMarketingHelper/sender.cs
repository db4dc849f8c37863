using System.Net.Mail;

namespace EMarketingHelper
{
    /// <summary>
    /// Holds the SMTP client of the running send, so that Stop can cancel it, and tells the Email
    /// Sender tabs after each round through mailsent_done.
    /// </summary>
    public class sender
    {
        public static SmtpClient client;
        public static event mailsent mailsent_done;

        public sender(ref SmtpClient smtp)
        {
            client = smtp;
        }

        public static void done()
        {
            if (mailsent_done != null)
                mailsent_done();
        }
    }
}
