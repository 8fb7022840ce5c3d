/*
 * Exposes BalancingTransfer entities as TreasuryTransferDTO over OData and adds two SendToBank
 * actions: one bound to a single key and one taking a list of IDs. Both hand the IDs to the lazily
 * resolved SCS communication helper. Success returns 200 with no body, and failure returns 500
 * with one line per error.
 */
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.OData.DTO;
using MiroLin.BL;
using MiroLin.OData.Controllers.Dto;
using System.Collections.Generic;
using System.Web.Http;
using System.Linq;
using MiroLin.Tools;
using Microsoft.AspNet.OData;
using MiroLin.OData.Controllers.Helpers;
using System;
using MiroLin.OData;
using System.Net;

namespace BRADEREX.Cash.BL.OData.Controllers
{
	public class TreasuryTransferODataController : NextODataDtoController<BalancingTransfer, TreasuryTransferDTO, long>
    {
        public const string IDS = "ids";

        /// <summary>
        /// Lazy defers creating the helper until a SendToBank action first reads
        /// SCSCommunicationHelper.
        /// </summary>
        private readonly Lazy<ISCServiceCommunicationHelper<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties>> _scsComHelperLazy;
        protected ISCServiceCommunicationHelper<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties> SCSCommunicationHelper => _scsComHelperLazy.Value;


        public TreasuryTransferODataController(IRepository<BalancingTransfer, long> helper,
            IMapperHelper mapperHelper,
            IDtoEntityWithExtendersHelper<BalancingTransfer, TreasuryTransferDTO, long> dtoWithExtendersHelper,
            Lazy<ISCServiceCommunicationHelper<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties>> scsComHelperLazy) : base(helper, mapperHelper, dtoWithExtendersHelper)
        {
            _scsComHelperLazy = scsComHelperLazy;
        }

        [HttpPost]
        public IHttpActionResult SendToBank([FromODataUri] long key)
        {
            // The single key is wrapped in a one-element list so that both actions make the same
            // helper call.
            if (SCSCommunicationHelper.TrySendTrasactionsToBank(new List<long> { key }, out var errors))
            {
                // NOTE: This action should return semantically some nothingness in case of success
                var result = Ok();

                return result;
            }


            return TransactionSendingError(errors);
        }

        /// <param name="parameters">Parameters should contain a list of IDs of Balancing Transfers to send to the specified Bank (BankId).</param>
        [HttpPost]
        public IHttpActionResult SendToBank(ODataActionParameters parameters)
        {
            if (parameters is null) throw new ArgumentNullException(nameof(parameters));
            // A missing ids entry, or a value that is not an IEnumerable<long>, yields 400, while
            // null parameters throw instead.
            if (!parameters.TryGetValue(IDS, out var objIDs) || !(objIDs is IEnumerable<long> idsNullable)) return BadRequest();

            if (SCSCommunicationHelper.TrySendTrasactionsToBank(idsNullable.ToList(), out var errors)) return Ok();

            return TransactionSendingError(errors);
        }


        /// <summary>
        /// Each error becomes "id: text", with the id formatted by ToStringInvariant, and the lines
        /// are joined by Environment.NewLine, so the errors (5, "x") and (7, "y") give two lines. A
        /// duplicated id makes ToDictionary throw.
        /// </summary>
        private IHttpActionResult TransactionSendingError(IList<(long id, string errorText)> errors)
        {
            return Content(HttpStatusCode.InternalServerError, string.Join(Environment.NewLine, errors.ToDictionary(err => err.id, err => err.errorText).Select(e => e.Key.ToStringInvariant() + ": " + e.Value)));
        }
    }
}
