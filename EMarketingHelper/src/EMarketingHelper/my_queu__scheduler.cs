using System;
using System.ComponentModel;
using System.Net.Mail;
using System.Windows.Forms;

namespace EMarketingHelper
{
    /// <summary>
    /// Sends one message to uEmailer.Addresses in rounds of uEmailer.number_of_mails_per_batch
    /// Bcc recipients, one SendAsync per round; after each round it lists the addresses, advances
    /// uEmailer.progress and raises sender.mailsent_done, until all are sent or Stop sets
    /// uEmailer.is_canceled.
    /// </summary>
    class my_queu__scheduler
    {
        MailMessage message;
        uEmailer wn;
        int round_size;

        public my_queu__scheduler(ref MailMessage message, ref sender mysender, uEmailer wn)
        {
            this.message = message;
            this.wn = wn;
        }

        public void send()
        {
            uEmailer.progress = 0;
            sender.client.SendCompleted += new SendCompletedEventHandler(client_SendCompleted);
            next();
        }

        void next()
        {
            try
            {
                message.Bcc.Clear();
                round_size = 0;
                while (round_size < uEmailer.number_of_mails_per_batch && uEmailer.progress + round_size < uEmailer.Addresses.Count)
                {
                    message.Bcc.Add((string)uEmailer.Addresses[uEmailer.progress + round_size]);
                    round_size++;
                }
                // The client reads each attachment's stream to its end: rewind it for this round.
                foreach (Attachment a in message.Attachments)
                    a.ContentStream.Position = 0;
                if (round_size > 0)
                    sender.client.SendAsync(message, null);
                else
                    sender.done();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                uEmailer.is_canceled = true;
                sender.done();
            }
        }

        // The client takes the next SendAsync only after this handler returns.
        void client_SendCompleted(object s, AsyncCompletedEventArgs e)
        {
            wn.BeginInvoke(new MethodInvoker(delegate { sent(e); }));
        }

        void sent(AsyncCompletedEventArgs e)
        {
            if (e.Error != null && !uEmailer.is_canceled)
            {
                MessageBox.Show(e.Error.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                uEmailer.is_canceled = true;
            }
            if (!uEmailer.is_canceled)
            {
                for (int i = 0; i < round_size; i++)
                {
                    uEmailer.progress++;
                    wn.addInList(uEmailer.progress, (string)uEmailer.Addresses[uEmailer.progress - 1]);
                }
            }
            bool more = !uEmailer.is_canceled && uEmailer.progress < uEmailer.Addresses.Count;
            sender.done();
            if (more)
                next();
        }
    }
}
