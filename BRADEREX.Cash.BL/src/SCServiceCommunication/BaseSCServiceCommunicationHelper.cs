/*
 * Provides the shared plumbing for helpers that exchange payment transfers of type T with the SC
 * service: a logger, an HttpClient, service settings and a repository of T keyed by long. A
 * derived helper must set TrnRepo before it reads TransferRepository or is disposed, because both
 * read TrnRepo directly. Disposal runs through DisposableBase, which calls DisposeManaged at most
 * once.
 */
using System.Net.Http;
using Castle.Core.Logging;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL;
using MiroLin.BL.Logging;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    public abstract class BaseSCServiceCommunicationHelper<T, TParticipants, TProperties> : DisposableBase
        where T : PaymentTransferBase<TParticipants, TProperties>, new()
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {
        #region Logger

        /// <summary>
        /// Dedicated logger
        /// </summary>
        private System.Lazy<ILogger> _log =
            new System.Lazy<ILogger>(() => LogTools.GetLogger(typeof(BaseSCServiceCommunicationHelper<,,>).FullName.Substring(0, typeof(BaseSCServiceCommunicationHelper<,,>).FullName.Length - 2)));

        /// <summary>
        /// The logger name is the open generic type's full name minus its last two characters, so
        /// "…BaseSCServiceCommunicationHelper`3" becomes "…BaseSCServiceCommunicationHelper" for
        /// every closed helper.
        /// </summary>
        protected ILogger Log
        {
            get { return _log.Value; }
        }

        #endregion

        #region HttpClient

        /// <summary>
        /// Static fields of a generic class exist once per closed type, so each
        /// T/TParticipants/TProperties combination shares one HttpClient across all its instances.
        /// </summary>
        private static readonly System.Lazy<HttpClient> _httpClient = new System.Lazy<HttpClient>(() => new HttpClient());

        protected static HttpClient HttpClient
        {
            get { return _httpClient.Value; }
        }

        #endregion

        #region Settings

        /// <summary>
        /// Each read returns a new Lazy, so nothing is cached between reads.
        /// </summary>
        internal System.Lazy<SCServiceSettings> SCSrvSettings { get { return new System.Lazy<SCServiceSettings>(); } }

        #endregion

        #region Repository

        /// <summary>
        /// Gets or sets PaymentRepository
        /// </summary>
        public System.Lazy<IRepository<T, long>> TrnRepo { get; set; }

        /// <summary>
        /// Gets or sets PaymentRepository
        /// </summary>
        protected IRepository<T, long> TransferRepository
        {
            get { return TrnRepo.Value; }
        }

        #endregion

        /// <summary>
        /// Dispose managed resources
        /// </summary>
        protected override void DisposeManaged()
        {
            base.DisposeManaged();

            // Only lazies whose value was built are released; an unused logger is left as is.
            if (_log.IsValueCreated)
            {
                _log = null;
            }

            if (TrnRepo.IsValueCreated)
            {
                TrnRepo = null;
            }
        }

    }
}
