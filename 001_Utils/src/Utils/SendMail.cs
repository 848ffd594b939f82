/*
 * Sends plain-text UTF-8 e-mail through one SMTP host given at construction, optionally with a
 * file attached. A failed send is reported by returning false.
 */
using System;
using System.Net.Mail;
using System.Text;
namespace Utils
{
    public class SendMail
    {
        /// <summary>
        /// Reused by every PostMail call on this instance.
        /// </summary>
        SmtpClient client;

        public SendMail(string smtp)
        {
            client = new SmtpClient(smtp);
        }

        public bool PostMail(string from, string to, string subject, string body)
        {
            // An empty attachment path means no attachment.
            return PostMail(from, to, subject, body, "");
        }

        public bool PostMail(string from, string to, string subject, string body, string attach)
        {
            MailMessage msg = new MailMessage();
            msg.From = new MailAddress(from);
            msg.BodyEncoding = Encoding.UTF8;
            msg.IsBodyHtml = false;
            msg.Priority = MailPriority.Normal;

            bool ret = false;
            msg.To.Add(to);
            msg.Subject = subject;
            msg.Body = body;

            try
            {
                if (attach.Length > 0)
                {
                    // attach is a file path; one that cannot be opened counts as a failed send.
                    msg.Attachments.Add(new Attachment(attach));
                }
                client.Send(msg);
                ret = true;
            }catch(Exception ex){
                Console.WriteLine(ex.Message+"("+to+")");
                ret = false;
            }
            finally
            {
                // Releases the attached file either way; the attachments are disposed by name, as
                // Mono's MailMessage.Dispose leaves them open.
                msg.Attachments.Dispose();
                msg.Dispose();
            }
            
            return ret;
        }
    }
}
