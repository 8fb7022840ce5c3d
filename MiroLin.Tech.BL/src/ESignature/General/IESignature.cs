/*
 * Defines component-name constants, a document status enum and the e-signature client contract.
 * The client holds credentials, an admin user and an account session. It refreshes a JWT token,
 * builds an authorization URI, and sends documents, yielding an envelope id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using MiroLin.Tech.BL.ESignature.Models;

namespace MiroLin.Tech.BL.ESignature.General
{

    public static class ESignConsts
    {
        public const string DOCU_ESIGN_NAME = "DocuSignESignature";
        public const string DOCU_BATCH_TASKS_HELPER_NAME = "DSignBatchTasksHelper";
    }

    /// <summary>
    /// Byte-backed with implicit values, running from None at 0 to Completed at 4.
    /// </summary>
    public enum ESignDocStatus : byte
    {
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Resources.R.ESignDocStatus_None), ResourceType = typeof(Resources.R))]
        None, 
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Resources.R.ESignDocStatus_Sent), ResourceType = typeof(Resources.R))]
        Sent,
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Resources.R.ESignDocStatus_Delivered), ResourceType = typeof(Resources.R))]
        Delivered, 
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Resources.R.ESignDocStatus_Declined), ResourceType = typeof(Resources.R))]
        Declined,
        [System.ComponentModel.DataAnnotations.Display(Name = nameof(Resources.R.ESignDocStatus_Completed), ResourceType = typeof(Resources.R))]
        Completed
    }

    public interface IESignature
    {
        string ClientId { get; set; }
        string UserId { get; set; }
        string PrivateKeyFilePath { get; set; }

        ESignUser Admin { get; set; }
        ESignAccount Session { get; set; }

        void UpdateJWTToken();

        Uri GetAuthorizationUri(string callback, string state = null);

        /// <summary>
        /// The envelope id returned through out is the key that GetEnvelopeStatus and
        /// GetEnvelopeDocument take.
        /// </summary>
        void SendDocuments(string subject, 
            IReadOnlyCollection<ESignRecipient> recipients, 
            IReadOnlyCollection<ESignDocument> documents,
             out string envelopeId);

        ESignDocStatus GetEnvelopeStatus(string envelopeId);

        Stream GetEnvelopeDocument(string envelopeId, string documentId);

        /// <summary>
        /// minInterval defaults to 180.
        /// </summary>
        bool CheckTokenValidity(int minInterval = 180);
    }
}
