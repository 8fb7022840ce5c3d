/*
 * Builds bank-letter reports for a set of account authorizations. AutoMapper flattens each
 * authorization's account, owner, branch, delegatee and operation into a LetterToBankModelMaster
 * row. GetReportStream first fills the inherited Parameters and Fields from a user template found
 * by its description. It then loads the letter template file from its category and hands this
 * helper, the output format and the file bytes to the report manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Reporting;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    public class LetterToBankModelHelper : ReportModelHelper<AccAuth, long, LetterToBankModelMaster, Reporting.AccAuthBsdReport, Reporting.AccAuthBsdReportFileStore>
    {
        /// <summary>
        /// Category id used by GetFileOfLetter when no template code is passed.
        /// </summary>
        public const string LETTER_CATEGORY = "BANKLETTER";
        /// <summary>
        /// Inside a category, the template file is picked by matching its description to this
        /// value, not by its id.
        /// </summary>
        public const string DEFAULT_TEMPLATE = "BYACCOUNT";
        /// <summary>
        /// Compared case-insensitively with template descriptions in InitParams. Null, empty or the
        /// localized show-default text selects the built-in default template.
        /// </summary>
        private readonly string _userTemplateId;

        public LetterToBankModelHelper(IReadOnlyCollection<AccAuth> source, string userTemplateId = null) : base(source)
        {
            _userTemplateId = userTemplateId;
        }
        
        protected override void MapMasterProperties(IMappingExpression<AccAuth, LetterToBankModelMaster> map)
        {
            if (map == null)
                throw new ArgumentNullException(nameof(map));
            // AccIban takes the value of the first identifier that is both flagged Main and of
            // type Iban, and stays null when the account has none.
            map
                .ForMember(dto => dto.AccCode, opt => opt.MapFrom(auth => auth.Account.Master.Code))
                .ForMember(dto => dto.AccDescription, opt => opt.MapFrom(auth => auth.Account.Master.Description))
                .ForMember(dto => dto.AccIban, opt => opt.MapFrom(auth => auth.Account.Master.Identifiers.Where(i => i.Main && i.IdentifierType == AccountIDType.Iban).Select(i => i.Value).FirstOrDefault()))
                .ForMember(dto => dto.CompanyCode, opt => opt.MapFrom(auth => auth.Account.Master.AccOwner.Code))
                .ForMember(dto => dto.CompanyDescription, opt => opt.MapFrom(auth => auth.Account.Master.AccOwner.Description))
                .ForMember(dto => dto.BankCode, opt => opt.MapFrom(auth => auth.Account.Master.Branch.Code))
                .ForMember(dto => dto.BankDescription, opt => opt.MapFrom(auth => auth.Account.Master.Branch.Description))
                .ForMember(dto => dto.FirstName, opt => opt.MapFrom(auth => auth.Delegatee.Master.Contact.Person.First))
                .ForMember(dto => dto.LastName, opt => opt.MapFrom(auth => auth.Delegatee.Master.Contact.Person.Last))
                .ForMember(dto => dto.EmployeePosition, opt => opt.MapFrom(auth => auth.Delegatee.Master.Position.Code))
                .ForMember(dto => dto.Operation, opt => opt.MapFrom(auth => auth.OperationType.Description));
        }

        /// <summary>
        /// Returns null when the category is missing or has no file described as DEFAULT_TEMPLATE;
        /// only failures while querying become a BLException. Example: a null templateCode looks up
        /// category "BANKLETTER", then its "BYACCOUNT" file.
        /// </summary>
        public static AttachedFileStore GetFileOfLetter(string templateCode = null)
        {
            AttachedFileStore letter = null;
            // The repository is resolved before the try, so a resolution failure propagates
            // unwrapped.
            IRepository<LetterCategory, string> repo = IocContainer.Get<IRepository<LetterCategory, string>>();
            try
            {
                string categoryId = templateCode ?? LETTER_CATEGORY;
                LetterCategory categ = repo.Queryable.FirstOrDefault(report => report.Id == categoryId);
                TemplateFileStore letterFile = categ?.Files.FirstOrDefault(file => file.FileStore.Description == DEFAULT_TEMPLATE);
                if (letterFile != null)
                    letter = letterFile.FileStore;
            }
            catch (Exception ex)
            {
                throw new BLException(SR.Exception_CannotGetReportTemplate, ex);
            }
            return letter;
        }

        public override Stream GetReportStream(string templateCode, OutputFormat format = OutputFormat.Pdf)
        {
            // Parameters and Fields must be filled before the report manager reads this helper, so
            // InitParams runs first.
            InitParams();
            byte[] templateContent;
            try
            {
                // A null file from GetFileOfLetter makes this call throw. That error, a null
                // content and any BLException from the lookup all end in the same
                // cannot-get-template BLException, so a missing template and an unreadable one
                // look alike to callers.
                templateContent = GetFileOfLetter(templateCode).GetContentPrepared();
                if (templateContent == null)
                    throw new BLException();
            }
            catch (Exception ex)
            {
                throw new BLException(SR.Exception_CannotGetReportTemplate, ex);
            }
            // The helper itself is passed as the data source, and the manager's result is cast to
            // Stream.
            return (Stream)IocContainer.Get<IReportManager>().GetReport(this, format, templateContent);
        }

        /// <summary>
        /// In-memory fallback that is not read from the repository, with Id 0 and a fresh empty
        /// category. Its Params and Fields are what InitParams copies when no stored template
        /// applies.
        /// </summary>
        private static AccAuthLetterUserTemplate GetByDefault(string c = null)
        {
            var tmpl = new AccAuthLetterUserTemplate();
            tmpl.Id = 0;
            tmpl.Code = "CODE001";
            tmpl.Description = SR.Letter_DefaultDescr;
            tmpl.Category = new LetterCategory();
            return tmpl;
        }

        private void InitParams()
        {
            AccAuthLetterUserTemplate t;
            if (string.IsNullOrEmpty(_userTemplateId) || (string.Equals(_userTemplateId, SR.Letter_ShowDefaultLetter, StringComparison.InvariantCultureIgnoreCase)))
                t = GetByDefault();
            else
                t = IocContainer.Get<IRepository<AccAuthLetterUserTemplate, int>>().Queryable.FirstOrDefault(templ => string.Equals(templ.Description, _userTemplateId, StringComparison.InvariantCultureIgnoreCase))
                    ?? GetByDefault();

            foreach (LetterParameter p in t.Params)
            {
                // A null SubSuffix becomes an empty string, so report parameters and fields never
                // carry null there.
                Parameters.Add(new ReportParameter { Name = p.Name, Value = p.Value, Subsuffix = p.SubSuffix ?? string.Empty });
            }
            foreach (LetterField p in t.Fields)
            {
                Fields.Add(new ReportField { Id = p.Name, Suppressed = p.Suppressed, Subsuffix = p.SubSuffix ?? string.Empty });
            }
        }
    }
}
