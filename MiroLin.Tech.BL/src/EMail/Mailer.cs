/*
 * Each public method passes its recipients to Send: the first two split the to string, and the
 * third takes the users' non-blank addresses. Send refuses an empty recipient list. It builds an
 * HTML MailMessage, adds the cc and bcc lists split the same way, adds the optional stream as a
 * named attachment and sends through a new SmtpClient. Either the send succeeds with a null
 * message, or a caught exception gives false and its text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.EMail
{
    /// <summary>Sends HTML mails through the SMTP server of the configuration (system.net/mailSettings); failures come back in message.</summary>
    public static class Mailer
    {
        public static bool SendEMail(string fromEmail, string toEmail, string subject, string body, out string message, string ccEmail = null, string bccEmail = null) =>
            Send(fromEmail, Split(toEmail), subject, body, null, null, out message, ccEmail, bccEmail);

        public static bool SendEMailWithAttachment(string fromEmail, string toEmail, string subject, string body, string attachment_name, Stream attachment_data,
            out string message, string ccEmail = null, string bccEmail = null) =>
            Send(fromEmail, Split(toEmail), subject, body, attachment_name, attachment_data, out message, ccEmail, bccEmail);

        /// <summary>One mail to the users with an e-mail address.</summary>
        public static bool SendEmailToManyUsersByCodes(IEnumerable<User> users, string subject, string body, out string message, string fileName = null, Stream attachment = null) =>
            Send(null, users.Select(u => u.Email).Where(e => !string.IsNullOrWhiteSpace(e)).ToList(), subject, body, fileName, attachment, out message);

        private static List<string> Split(string addresses) =>
            (addresses ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToList();

        private static bool Send(string from, IReadOnlyCollection<string> to, string subject, string body, string attachmentName, Stream attachment,
            out string message, string cc = null, string bcc = null)
        {
            // Only the to list is checked here, so a mail with only cc or bcc addresses is never
            // sent.
            if (to.Count == 0) { message = "No recipient"; return false; }
            try
            {
                using (var mail = new MailMessage { Subject = subject, Body = body, IsBodyHtml = true })
                using (var client = new SmtpClient())
                {
                    // With no sender given, as for the many-users mail, From stays unset and
                    // SmtpClient takes the from address of the mailSettings configuration.
                    if (!string.IsNullOrEmpty(from)) mail.From = new MailAddress(from);
                    foreach (var a in to) mail.To.Add(a);
                    foreach (var a in Split(cc)) mail.CC.Add(a);
                    foreach (var a in Split(bcc)) mail.Bcc.Add(a);
                    // The attachment is disposed along with the MailMessage, and that closes the
                    // caller's stream.
                    if (attachment != null) mail.Attachments.Add(new Attachment(attachment, attachmentName));
                    client.Send(mail);
                }
                message = null;
                return true;
            }
            catch (Exception e) when (e is SmtpException || e is FormatException || e is InvalidOperationException)
            {
                // Only SMTP, format and invalid-operation failures end here; any other exception
                // reaches the caller.
                message = e.Message;
                return false;
            }
        }
    }
}
