/*
 * Sends one message synchronously over SMTP, reading the server, port, SSL flag, sender and stored
 * password from the configuration service on every call.
 */
using System.Net;
using System.Net.Mail;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Security;

namespace XFE.Infrastructure
{
    /// <summary>Sends a mail through the mail server of the e-mail settings (server, port, SSL, sender and its password).</summary>
    public static class SendMail
    {
        public static void Send(MailMessage message)
        {
            // Needs ServiceLocator.Current set up with an IConfigurationService before the first
            // call.
            var configuration = ServiceLocator.Current.GetInstance<IConfigurationService>();
            string password = configuration.Get<string>(ConfigurationSetting.EmailSenderPassword);
            using (var client = new SmtpClient(configuration.Get<string>(ConfigurationSetting.EmailServerAddress), configuration.Get<int>(ConfigurationSetting.EmailServerPort))
            {
                UseDefaultCredentials = false,
                Credentials = new NetworkCredential(configuration.Get<string>(ConfigurationSetting.EmailFromAddress),
                    string.IsNullOrEmpty(password) ? string.Empty : RijndaelSecurity.Decrypt(password)),
                DeliveryMethod = SmtpDeliveryMethod.Network,
                EnableSsl = configuration.Get<bool>(ConfigurationSetting.EmailServerSSL)
            })
            {
                // Send blocks until the transfer ends and lets its exceptions reach the caller;
                // the using block disposes the client either way.
                client.Send(message);
            }
        }
    }
}
