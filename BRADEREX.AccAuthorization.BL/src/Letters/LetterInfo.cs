using System.Collections.Generic;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    /// <summary>
    /// Base letter information
    /// </summary>
    public class LetterBaseInfo : LetterPart
    {
        /// <summary>
        /// Initializes <see cref="LetterBaseInfo"/> instance
        /// </summary>
        /// <param name="company"><see cref="Company2Auth"/> instance</param>
        /// <param name="branch">Bank branch</param>
        public LetterBaseInfo(Company2Auth company, BankBranch branch)
            : base(company, branch)
        {
            // Each list is built with the layout it will take in the letter: accounts as rows,
            // delegatees as a table, and operations and signatures as plain lists.
            Accounts = new LetterItemCollection<AccountString>(ListOutputType.Rows);
            Operations = new LetterItemCollection<string>(ListOutputType.List);
            Delegatees = new LetterItemCollection<EmployeeString>(ListOutputType.Table);
            Signatures = new LetterItemCollection<SignatureString>(ListOutputType.List);
        }

        /// <summary>
        /// Список групп подписей
        /// </summary>
        public LetterItemCollection<SignatureString> Signatures { get; set; }
        /// <summary>
        /// Accounts list used for report output
        /// </summary>
        public LetterItemCollection<AccountString> Accounts { get; set; }

        /// <summary>
        /// Current <see cref="Operation"/> objects list used for report output
        /// </summary>
        public LetterItemCollection<string> Operations { get; set; }


        /// <summary>
        /// Список пользователей
        /// </summary>
        public LetterItemCollection<EmployeeString> Delegatees { get; set; }
    }

    /// <summary>
    /// Extended letter information
    /// </summary>
    public class LetterGeneralInfo : LetterHeader
    {
        ///<inheritdoc />
        public LetterGeneralInfo(Company2Auth company, BankBranch branch, string letterNumber, string letterDescr, System.DateTime letterCreationDate)
            : base(company, branch, letterNumber, letterDescr, letterCreationDate)
        {
            // Delegators is not declared in this class, so it must come from a base class. The
            // grouped delegates are laid out as rows.
            Delegators = new LetterItemCollection<EmployeeString>(ListOutputType.List);
            DelegateesGrouped = new LetterItemCollection<EmployeeGroupedString>(ListOutputType.Rows);
        }

        /// <summary>
        /// A list of grouped delegates used for report output
        /// </summary>
        public LetterItemCollection<EmployeeGroupedString> DelegateesGrouped { get; set; }
    }

    /// <summary>
    /// Detail letter information
    /// </summary>
    public class LetterDetailInfo : LetterGeneralInfo
    {
        ///<inheritdoc />
        public LetterDetailInfo(Company2Auth company, BankBranch branch, string letterNumber, string letterDescr, System.DateTime letterCreationDate)
            : base(company, branch, letterNumber, letterDescr, letterCreationDate)
        {
            // SubOperations is created here, so it is empty rather than null when a letter has no
            // sub-operations.
            SubOperations = new LetterItemCollection<string>(ListOutputType.Rows);
        }

        /// <summary>
        /// Не менее
        /// </summary>
        public string LimitMin { get; set; }

        /// <summary>
        /// Не менее словами
        /// </summary>
        public string LimitMinInWords { get; set; }

        /// <summary>
        /// Не более
        /// </summary>
        public string LimitMax { get; set; }

        /// <summary>
        /// Не более словами
        /// </summary>
        public string LimitMaxInWords { get; set; }

        /// <summary>
        /// Код валюты
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Признак группы подписей
        /// </summary>
        public string Signature { get; set; }

        /// <summary>
        /// Признак группы подписей
        /// </summary>
        public string SignatureGroup { get; set; }

        /// <summary>
        /// Операция
        /// </summary>
        public string Operation { get; set; }

        /// <summary>
        /// Суб-операции
        /// </summary>
        public LetterItemCollection<string> SubOperations { get; set; }

        /// <summary>
        /// Срок действия
        /// </summary>
        public string Period { get; set; }

        /// <summary>
        /// Группа сотрудников
        /// </summary>
        public string EmployeeGroup { get; set; }

        /// <summary>
        /// Код подразделения
        /// </summary>
        public string BranchCode { get; set; }

        /// <summary>
        /// Код компании
        /// </summary>
        public string CompanyCode { get; set; }

        /// <summary>
        /// List of acc-auth used for report output
        /// </summary>
        public IEnumerable<AccAuth> AccAuthDataset { get; set; }

        /// <summary>
        /// Stays null until GroupFieldValues is first read.
        /// </summary>
        private Dictionary<LetterTemplateDetailGroupFields, string> _groupFieldValues;

        /// <summary>
        /// Created lazily on first access, so callers always get a usable dictionary. Each
        /// detail-group field maps to one string, and setting an existing key replaces its value.
        /// </summary>
        public Dictionary<LetterTemplateDetailGroupFields, string> GroupFieldValues => _groupFieldValues ?? (_groupFieldValues = new Dictionary<LetterTemplateDetailGroupFields, string>());
    }
}
