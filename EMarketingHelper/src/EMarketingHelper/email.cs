using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Threading;

namespace EMarketingHelper
{
    /// <summary>
    /// Builds one message from the Gui settings and hands it to the sending queue together with an
    /// SMTP client.
    /// </summary>
    class email
    {

        Gui g;
        uEmailer wn;
        System.Net.Mail.MailMessage message;
                      
        public email(Gui _g,uEmailer wn)
        {
            this.wn = wn;
            g = _g;
        }
			
        /// <summary>
        /// Adds every path in uEmailer.myattachments only when checkBox1 is ticked; must run after
        /// message is created, since it writes into message.Attachments.
        /// </summary>
        public void MyAttachments()
        {
            if (wn.checkBox1.Checked == true)
            {
                System.Net.Mail.Attachment attachment;

                foreach (string att in uEmailer.myattachments)
                {
                    // A missing or unreadable file throws here and is caught in compose_messege,
                    // so no message is queued.
                    attachment = new System.Net.Mail.Attachment(att);
                    //// Add the attachment
                    message.Attachments.Add(attachment);
                    
                }
            }
        }



        /// <summary>
        /// Two nested handlers: the outer one catches address and attachment errors, the inner one
        /// SMTP and queue setup errors; both release the message and show a warning box.
        /// </summary>
        public void compose_messege()
        {
            try
            {
                //***mail infos
                System.Net.Mail.MailAddress fromAddress = new System.Net.Mail.MailAddress(g.senderEmail, g.senderName);
                // Sender and recipient are both built from senderEmail and senderName.
                System.Net.Mail.MailAddress toAddress = new System.Net.Mail.MailAddress(g.senderEmail, g.senderName);

                message = new System.Net.Mail.MailMessage(fromAddress, toAddress);
                message.Subject = g.Subject;
                message.Body = g.Body;
                //***Attachments
                MyAttachments();
                try
                {
                    
                    
                    
                              
                    //***SMTP server

                    System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(g.server, g.port);
                    smtp.Credentials = new System.Net.NetworkCredential(g.username, g.password);

                    // checkBox2 decides whether the connection uses SSL.
                    smtp.EnableSsl = wn.checkBox2.Checked;

                    //***Sender, put the client on the queue
                    sender MySender  = new sender(ref smtp);
                    

                     // The message and the sender are passed by reference to the queue, which then
                     // performs the send.
                     my_queu__scheduler send_ = new my_queu__scheduler(ref message,ref MySender ,wn);
                     send_.send();
                }
                catch (Exception ex)
                {
                    message.Dispose();
                    MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                }
            }
            catch (Exception ex)
            {
                // Releases the attachment files opened before the failure.
                if (message != null) message.Dispose();
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

    }
}
