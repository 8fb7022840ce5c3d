/*
 * Defines the account-authorisation letter entity, its e-signature document entity, and extension
 * methods that classify a letter's state from its flags. A letter links two sets of AccAuth
 * records, owns attachment files through an evented master-detail set, and may point to one
 * e-signature document. Company and Account are derived from the first authorisation through
 * private properties named in DenormalizedOn attributes. The state methods only read Id and the
 * Sent, ConfirmedByBank, Inconsistent and Archived flags and change nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.AccAuthorization.BL.Setup;
using static BRADEREX.AccAuthorization.BL.SR.Keys_SR;
using BRADEREX.GeneralSetup.BL;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Envers.Configuration.Attributes;
using NHibernate.Linq;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Denormalization;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ESignature.General;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    /// <summary>
    /// Properties are virtual so NHibernate can proxy them for lazy loading, and the public
    /// parameterless constructor lets it create instances.
    /// </summary>
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("AccAuthLetter", typeof(SR))]
    [ClassId("C33695CB-5600-4FE3-B0CF-B2FABC4EAE3A")]
    [LookupEntity(false)]
    [EntityCategory(typeof(LetterCategoryAuth), EntityUsage.AllPossible, order: 10)]
    public class AccAuthLetter : EntityWithWarnAndXEye<long>, IEntityWithAttachments<AccAuthLetterFileStore>
    {
        /// <summary>
        /// The raw persisted set and its evented wrapper are reached only through the Files
        /// accessors, which pass both by reference to the helper extensions.
        /// </summary>
        private ISet<AccAuthLetterFileStore> _files;
        private EventedSetWrapper<AccAuthLetterFileStore> _wrappedFiles;

        public virtual string Description
        {
            get ;
            set ;
        }

        public virtual string Notes
        {
            get ;
            set ;
        }

        public virtual DateTime CreationDate
        {
            get ;
            set ;
        }

        /// <summary>
        /// The getter hands both backing fields and this letter to the helper, which sets up the
        /// master-detail link to the file stores. The setter routes a replacement set through
        /// SetContainer instead of assigning the field. JsonIgnore keeps attachments out of
        /// Newtonsoft.Json output.
        /// </summary>
        [JsonIgnore]
        public virtual ISet<AccAuthLetterFileStore> Files
        {
            get
            {
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<AccAuthLetterFileStore, long, AccAuthLetter>( ref _files, ref _wrappedFiles, this );
            }
            set
            {
                EventedCollectionExtensions.SetContainer( ref _files, ref _wrappedFiles, value, this );
            }
        }

        /// <summary>
        /// This property is kept out of JSON output. The mapping makes it a many-to-one with a
        /// persist cascade.
        /// </summary>
        [JsonIgnore]
        [SkipTraverse(true)]
        public virtual AccAuthLetterESignDocument DSignDocument
        {
            get ;
            set ;
        }

        public virtual bool SentViaDS
        {
            get ;
            set ;
        }

        public virtual bool Sent
        {
            get ;
            set ;
        }

        public virtual DateTime? SentDate
        {
            get ;
            set ;
        }

        public virtual bool ConfirmedByBank
        {
            get ;
            set ;
        }

        public virtual bool Inconsistent
        {
            get ;
            set ;
        }

        public virtual bool Archived
        {
            get ;
            set ;
        }

        public virtual long LetterPackCode
        {
            get ;
            set ;
        }

        public virtual string Recipient
        {
            get ;
            set ;
        }

        public virtual string Sender
        {
            get ;
            set ;
        }

        public virtual string Number
        {
            get ;
            set ;
        }

        public virtual LetterRule ByRule
        {
            get ;
            set ;
        }

        #region Denormalized

        /// <summary>
        /// The attribute names the private _company property below as the source of this value, and
        /// the protected setter stops outside code from assigning it.
        /// </summary>
        [DenormalizedOn("_company")]
        public virtual Company2Auth Company { get; protected set; }

        /// <summary>
        /// Returns null when the letter has no authorisations. Otherwise it loads, without eager
        /// loading, the Company2Auth whose id is the owner id on the master of the first
        /// authorisation's account. Each read resolves the repository again and queries again.
        /// </summary>
        private Company2Auth _company
        {
            get
            {
                if ( Authorisations.Count == 0 )
                    return null;

                return IocContainer.Get<IRepository<Company2Auth, int>>().Get( Authorisations.First().Account.Master.AccOwner.Id, EagerLoadingMode.None );
            }
        }

        [DenormalizedOn("_account")]
        public virtual Account2Auth Account { get; protected set; }

        #endregion

        #region Reffered Collecions

        /// <summary>
        /// Both authorisation getters create an empty HashSet on first read, so they never return
        /// null, and assigning null makes the next read start a fresh empty set.
        /// </summary>
        private ISet<AccAuth> _authorisations;

        public virtual ISet<AccAuth> Authorisations
        {
            get
            {
                return _authorisations ?? ( _authorisations = new HashSet<AccAuth>() );
            }
            set
            {
                _authorisations = value;
            }
        }

        private ISet<AccAuth> _cncAuthorisations;

        public virtual ISet<AccAuth> CncAuthorisations
        {
            get
            {
                return _cncAuthorisations ?? ( _cncAuthorisations = new HashSet<AccAuth>() );
            }
            set
            {
                _cncAuthorisations = value;
            }
        }

        /// <summary>
        /// This is the source for Account: null with no authorisations, otherwise the account of
        /// the first authorisation the set yields.
        /// </summary>
        private Account2Auth _account
        {
            get
            {
                if ( Authorisations.Count == 0 )
                    return null;

                return Authorisations.First().Account;
            }
        }

        #endregion

        #region Constructors

        public AccAuthLetter()
        {
        }

        #endregion
    }

    /// <summary>
    /// An e-signature record for a letter holds one required stored file plus envelope and document
    /// identifiers and a signing status.
    /// </summary>
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("AccAuthLetter", typeof(SR))]
    [ClassId("E1725787-A485-43A3-95F0-46ACE90CBCD8")]
    [EntityCategory(typeof(LetterCategoryAuth), EntityUsage.AllPossible, order: 100)]
    public class AccAuthLetterESignDocument : EntityVersioned<long>, IEntityWithAttachment<AttachedFileStore>
    {
        #region Properties

        public virtual AttachedFileStore FileStore
        {
            get ;
            set ;
        }

        public virtual string EnvelopeId
        {
            get ;
            set ;
        }

        public virtual string DocumentId
        {
            get ;
            set ;
        }

        public virtual ESignDocStatus Status
        {
            get ;
            set ;
        }

        #endregion
    }

    /// <summary>
    /// Each method throws ArgumentNullException for a null letter and returns false while Id is 0.
    /// Archived outranks every other flag, Inconsistent outranks Sent, and Sent with
    /// ConfirmedByBank still counts as sent. Example: with Sent and Inconsistent set and Archived
    /// clear, IsLapsed is true while IsSent and IsDraft are false.
    /// </summary>
    public static class AccAuthLetterMethods
    {
        public static bool IsDraft( this AccAuthLetter letter )
        {
            if ( letter == null )
                throw new ArgumentNullException( "letter" );
            return letter.Id != 0 && !letter.Sent && !letter.ConfirmedByBank && !letter.Inconsistent && !letter.Archived;
        }

        public static bool IsSent( this AccAuthLetter letter )
        {
            if ( letter == null )
                throw new ArgumentNullException( "letter" );
            return letter.Id != 0 && letter.Sent && !letter.Inconsistent && !letter.Archived;
        }

        public static bool IsLapsed( this AccAuthLetter letter )
        {
            if ( letter == null )
                throw new ArgumentNullException( "letter" );
            return letter.Id != 0 && letter.Inconsistent && !letter.Archived;
        }

        public static bool IsArchived( this AccAuthLetter letter )
        {
            if ( letter == null )
                throw new ArgumentNullException( "letter" );
            return letter.Id != 0 && letter.Archived;
        }
    }
}
