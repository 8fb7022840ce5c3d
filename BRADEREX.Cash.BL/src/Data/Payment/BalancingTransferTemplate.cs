/*
 * Template for balancing transfers, holding general info, participants and properties as three
 * contained parts. Each part's getter creates an empty instance the first time it is read while
 * unset and keeps it in the field, so a read never returns null. The attributes register the class
 * with a fixed class identifier, a cash main-data category, non-lookup status and a localized
 * display name.
 */
using System.Web.Http;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;
namespace BRADEREX.Cash.BL.Data.Payment
{
    [ClassId("6854F3DC-081C-4A3B-9CAE-1B259DD46636")]
    [EntityCategory(typeof(MainDataCategoryCash), EntityUsage.AllPossible, false, 52)]
    [LookupEntity(false)]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("BalancingTransferTemplate", typeof(SR))]
    public class BalancingTransferTemplate : TemplateBase<BalancingTransfer>, IBaseTransactionParticipants<BalancingTransferTemplateParticipants>, IEntityFunctionalExtension<BalancingTransferTemplate, int>
    {
        #region [ Contained Entities ]
        private PaymentTransferTemplateGeneralInfo _generalInfo;
        /// <summary>
        /// General Info.
        /// </summary>
	    public virtual PaymentTransferTemplateGeneralInfo GeneralInfo
        {
            get
            {
                // Assigning null through a setter does not stick: the next read replaces it with a
                // fresh, empty part, so clearing a part this way yields an empty object rather
                // than null.
                return _generalInfo ?? (_generalInfo = new PaymentTransferTemplateGeneralInfo());
            }
            set
            {
                _generalInfo = value;
            }
        }

        private BalancingTransferTemplateParticipants _participants;
        /// <summary>
        /// Participants.
        /// </summary>
	    public virtual BalancingTransferTemplateParticipants Participants
        {
            get
            {
                return _participants ?? (_participants = new BalancingTransferTemplateParticipants());
            }
            set
            {
                _participants = value;
            }
        }

        private BalancingTransferTemplateProperties _properties;
        /// <summary>
        /// Properties.
        /// </summary>
	    public virtual BalancingTransferTemplateProperties Properties
        {
            get
            {
                return _properties ?? (_properties = new BalancingTransferTemplateProperties());
            }
            set
            {
                _properties = value;
            }
        }
        #endregion [ Contained Entities ]

	}
}
