using System.Net.Mail;

namespace MiroLin.Tech.BL.EMail
{
    /// <summary>
    /// Contract that accepts any object to process for mailing.
    /// </summary>
    public interface IEMailSender
    {
        void ProcessObjectForMailing(object objectToProcess);
    }
}
