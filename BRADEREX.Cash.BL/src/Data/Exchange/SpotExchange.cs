/*
 * A cash transaction entity that, besides the generic transaction parts supplied through its type
 * arguments, holds a set of child exchanges of its own type, a set of attached file records and an
 * inter-company nature. Each collection keeps a raw set plus an evented wrapper, and its accessors
 * route through EventedCollectionExtensions instead of exposing the field directly.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Tools;
using Newtonsoft.Json;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL;
using MiroLin.BL.EntityTemplates;
using Castle.Windsor;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    [ClassId("6552D99B-B285-4DDC-AB87-99A7450D87B7")]
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    [DisplayEntityName("SpotExchange", typeof(SR))]
    [EntityCategory(typeof(MainDataCategoryCash), EntityUsage.AllPossible, false, 41)]
    public class SpotExchange : BaseTransaction<SpotExchangeGeneralInfo, SpotExchangeParticipants, SpotExchangeProperties, TransactionAdditionalInfo, CashTransactionType>,
        IEntityWithAttachments<SpotExchangeFileStore>
    {        
        /// <summary>
        /// Backing set and evented wrapper for child exchanges; both are passed by ref so the
        /// extension helpers can assign them.
        /// </summary>
        private ISet<SpotExchange> _transactions;
        private EventedSetWrapper<SpotExchange> _wrappedTransactions;

        public virtual ISet<SpotExchange> Transactions
        {
            // The callbacks passed here set or clear ParentTransaction on an item, keeping the
            // back-reference stored in the parent column in line with this set.
            get => EventedCollectionExtensions.ConfigureRelation<SpotExchange, SpotExchange>(ref _transactions, ref _wrappedTransactions,
                (x, _) => x.ParentTransaction = this,
                (x, _) => x.ParentTransaction = null);

            set => EventedCollectionExtensions.SetContainer<SpotExchange, SpotExchange>(ref _transactions, ref _wrappedTransactions, value, this);
        }

        private ISet<SpotExchangeFileStore> _files;
        private EventedSetWrapper<SpotExchangeFileStore> _wrappedFiles;

        [JsonIgnore]
        public virtual ISet<SpotExchangeFileStore> Files
        {
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<SpotExchangeFileStore, long, SpotExchange>(ref _files, ref _wrappedFiles, this);

            set => EventedCollectionExtensions.SetContainer<SpotExchangeFileStore, SpotExchange>(ref _files, ref _wrappedFiles, value, this);
        }



        public virtual SpotExchange ParentTransaction { get; set; }

        public virtual IntercoNature IntercoNature { get; set; }
    }
}
