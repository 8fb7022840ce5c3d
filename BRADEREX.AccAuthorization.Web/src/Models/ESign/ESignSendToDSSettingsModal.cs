/*
 * Holds the settings posted when a document is sent for e-signature: subject, document name,
 * recipients, and whether and on what cron schedule a status-check batch task runs.
 */
using MiroLin.Tech.BL.ESignature.Models;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.Web.Models.ESign
{
    public class ESignSendToDSSettingsModal
    {
        public string Subject { get; set; }
        public string DocName { get; set; }
        public bool RunDocCheckStatusBatchTask { get; set; }
        public string CronExpression { get; set; }
        public List<ESignRecipient> Recipients { get; set; }

    }
}
