/*
 * Seeds the module's predefined data when the framework runs InitData. The work happens in two
 * private static steps, called in a fixed order. The first step resolves a letter-template
 * repository from IocContainer and builds nine LetterUserTemplate objects entirely in memory. Each
 * object holds HTML parts with [[...]] placeholders, and most have a chain of LetterTemplateDetail
 * levels keyed by TemplateContentGrouping strings. Any template whose Description is not yet in
 * the repository is then written. The second step resolves ISessionHelper and stores seven Crystal
 * report definitions through CrystalReportManager inside one transaction. The class keeps no
 * fields, so every call rebuilds everything from scratch.
 */
using BRADEREX.AccAuthorization.BL.Reporting;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tech.BL.Modularity;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.AccAuthorization.BL.Modularity
{
    /// <summary>
    /// This class seeds the banking-authorization module. It adds the predefined letter templates,
    /// in English and French, and registers the module's Crystal reports.
    /// </summary>
    public class DBInitializerAA : IDBInitializer
    {
        /// <summary>
        /// DBInitializerGS is listed as a prerequisite, so it is expected to run before this
        /// initializer.
        /// </summary>
        public IEnumerable<Type> DependsOn => new[] { typeof(DBInitializerGS) };

        /// <summary>
        /// Templates are written first, then reports. prevMetaDataVersion is not read, so the same
        /// seeding happens on every run. Duplicates are avoided only by the Description check in
        /// PopulateLetterTemplates.
        /// </summary>
        public void InitData(string prevMetaDataVersion)
        {
            // This step builds the full HTML of all nine templates before checking the repository.
            // It then writes only the templates the repository lacks. It is not wrapped in the
            // DoInTransaction call that the report step uses, so each template is saved by its own
            // Update call. A save that succeeds stays saved even if a later one fails.
            PopulateLetterTemplates();
            // Runs only after every template has been checked and saved. It reads none of the
            // templates, so the two steps share no data. Only this call order decides that the
            // template writes come before the report registrations.
            PopulateReportsData();
        }

        /// <summary>
        /// The example data and UI-test hooks are intentionally empty for this module.
        /// </summary>
        public void InitDataExample() { }
        /// <summary>
        /// Like InitDataExample, this hook writes nothing. Any letter templates or reports this
        /// module needs in a UI-test setup are not seeded from here.
        /// </summary>
        public void InitDataUITest() { }

        /// <summary>
        /// This method builds nine predefined templates and saves each one whose Description is not
        /// already stored. Each template is laid out as header, general info, a nested detail
        /// chain, footer, and page header and footer.
        /// </summary>
        private static void PopulateLetterTemplates()
        {
            // The repository is resolved once from the IoC container and used for both the
            // existence check and the save.
            var vLetterUserTemplateRepository = IocContainer.Get<IRepository<LetterUserTemplate, int>>();

            // Modèle 2
            LetterUserTemplate groupedByDelegatees = new LetterUserTemplate
            {
                Description = "Grouped by delegatees",
                HeaderTemplateContent = @"<table border='0' height='200' width='1000'><tbody></tbody><colgroup><col valign='top' width='500' /><col valign='top' width='500' /></colgroup><tbody>
                                              <tr><td></td>
                                              <td></td></tr>
                                              <tr><td><p><label class='header-field' data-property-name='CompanyDescription'><strong>[[CompanyDescription]]</strong></label></p>
                                              <p><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></p>
                                              <p><label class='header-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label><label class='header-field' data-property-name='CompanyAddressLine1'></label></p>
                                              <p>Contact: <label class='header-field' data-property-name='CompanyContactTitle'>[[CompanyContactTitle]]</label><label class='header-field' data-property-name='CompanyContactSuffix'>[[CompanyContactSuffix]]</label><label class='header-field' data-property-name='CompanyContactLastName'>[[CompanyContactLastName]]</label> </p>
                                              <p><label class='header-field' data-property-name='CompanyContactDepartment'>[[CompanyContactDepartment]]</label><label class='header-field' data-property-name='CompanyDescription'></label></p>
                                              <p>Tel. <label class='header-field' data-property-name='CompanyContactPhone'>[[CompanyContactPhone]]</label><br/>
                                              <label class='header-field' data-property-name='CompanyContactNetAdress'>[[CompanyContactNetAdress]]</label></p><p></p></td>
                                              <td><p><label class='header-field' data-property-name='BranchBankDescription'><strong>[[BranchBankDescription]]</strong></label></p>
                                              <p><label class='header-field' data-property-name='BranchAddressLine1'>[[BranchAddressLine1]]</label></p>
                                              <p><label class='header-field' data-property-name='BranchAddressLine2'>[[BranchAddressLine2]]</label></p>
                                              <p>To: <label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='BranchContactLastName'>[[BranchContactLastName]]</label><label class='header-field' data-property-name='BranchAddressLine2'></label><label class='header-field' data-property-name='BranchAddressLine1'></label></p>
                                              <p></p><p><label class='header-field' data-property-name='SystemDate'>[[SystemDate]]</label></p><p></p>
                                              </td></tr></tbody></table><p></p>
                                              <h3>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; Subject : Banking delegations of <label class='header-field' data-property-name='CompanyDescription'>[[CompanyDescription]]</label></h3><br />
                                              ",

                GeneralInfoTemplateContent = @"<p></p><p>Dear Sir or Madam,</p><br />
                                             <p>We, <label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]]</label>, on behalf of <label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList.CompanyPresidentFirstName]] [[CompanyPresidentList.CompanyPresidentLastName]], [[CompanyPresidentList.CompanyPresidentPosition]]</label> of
                                             <label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] </label></p>
                                             <p>inform you on banking delegations concerning: </p>
                                             <p><span style='text-decoration:underline;'>List of persons:</span></p><p></p><p style='margin-left:30px;'><label class='general-field' data-is-group='data-is-group' data-property-name='Delegatees'>[[Delegatees.FirstName]] [[Delegatees.LastName]]</label></p><p></p>
                                             <p><span style='text-decoration:underline;'>List of accounts:</span></p><p></p><p style='margin-left:30px;'><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.AccLocal]]</label></p>
                                             <p><span style='text-decoration:underline;'>List of operations:</span></p><p style='margin-left:30px;'><label class='general-field' data-property-name='Operations'>[[Operations]]</label></p><p></p>
                                             <p>Please find below the detailed information.</p><br />",

                DtTmpl = new LetterTemplateDetail
                {
                    TemplateContentGrouping = "Delegatee",
                    DetailTemplateContent = @"<p>Delegations for:</p><p><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'><strong>[[Delegatees.FirstName]] [[Delegatees.LastName]]</strong></label></p><br />",
                    Detail = new LetterTemplateDetail
                    {
                        TemplateContentGrouping = "Account",
                        DetailTemplateContent = @"<p style='margin-left:30px;'><span style='text-decoration:underline;' > On account:</span></p><p style='margin-left:30px;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.AccLocal]]</label></p>",
                        Detail = new LetterTemplateDetail
                        {
                            TemplateContentGrouping = "OperationType",
                            DetailTemplateContent = @"<p style='margin-left:50px;'><span style='text-decoration:underline;'>Authorized operation:</span> <label class='detail-field' data-property-name='Operations'><strong>[[Operations]]</strong></label></p>",
                            Detail = new LetterTemplateDetail
                            {
                                TemplateContentGrouping = "SignatureGroup",
                                DetailTemplateContent = @"",
                                Detail = new LetterTemplateDetail
                                {
                                    TemplateContentGrouping = "LimitRange;Currency;Signature",
                                    DetailTemplateContent = @"<p style='margin-left:50px;'> For amount: <label class='detail-field' data-property-name='LimitMin'><strong>[[LimitMin]] </strong></label> - <label class='detail-field' data-property-name='LimitMax'><strong>[[LimitMax]] </strong></label><label class='detail-field' data-property-name='CurrencyCode'><strong>[[CurrencyCode]]</strong></label></p>
                                                                                                   <p style='margin-left:50px;'> Signature right: <label class='detail-field' data-property-name='Signature'>[[Signature]]</label></p><br />",
                                }
                            },
                        }
                    },
                },

                FooterTemplateContent = @"<p></p><p></p><p>Please notify us about the delegations received.</p><p></p>
                                          <p>Yours faithfully,</p>
                                          <p><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]],&nbsp;[[Delegators.EmployeePosition]] </label></p>",

                PageHeaderTemplateContent = @"<table border='0' height='40' width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr>
<td width='30%'></td>
<td width='40%' style='text-align:center;'></td>
<td width='30%' style='text-align:right;'><p><label class='footer-field' data-property-name='BranchBankDescription'><strong>[[BranchBankDescription]]</strong></label></p>
<p><label class='footer-field' data-property-name='CompanyDescription'><strong>[[CompanyDescription]]</strong></label></p>
</td></tr></tbody></table>",
                PageHeaderStartPage = 1,

                PageFooterTemplateContent = @"<table border='0' height=""160"" width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'><p style='margin-bottom:0px;padding-right:0px;padding-left:0px;'><label class='header-field' data-property-name='CompanyDescription'><strong>[[CompanyDescription]]</strong></label> </p>
<p style='margin-bottom:0px;padding-right:0px;padding-left:0px;'><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></p>
<p style='margin-bottom:0px;padding-right:0px;padding-left:0px;'><label class='page-footer-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label></p>
</td>
<td width='40%' style='text-align:center;'></td>
<td width='30%' style='text-align:right;'></td>
</tr>
<tr><td width='30%'><p><label class='page-footer-field' data-property-name='BranchContactPhone'></label><label class='page-footer-field' data-property-name='CompanyIdentifier'>[[CompanyIdentifier]]</label></p>
<p><label class='page-footer-field' data-property-name='CompanyCity'>[[CompanyCity]]</label></p>
<p><label class='page-footer-field' data-property-name='CompanyProvince'>[[CompanyProvince]]</label></p>
<p><label class='page-footer-field' data-property-name='CompanyCountry'>[[CompanyCountry]]</label></p>
<p><label class='page-footer-field' data-property-name='CompanyZip'>[[CompanyZip]]</label></p>
</td>
<td width='40%' style='text-align:center;'></td>
<td width='30%' style='text-align:right;'></td>
</tr>
<tr><td width='30%'></td>
<td width='40%' style='text-align:center;'></td>
<td width='30%' style='text-align:right;'>[[PageNo]] of [[TotPages]]</td>
</tr>
</tbody></table>",
                PageFooterStartPage = 1,
                IsPredefined = true,
            };

            // Modèle 3
            LetterUserTemplate groupedByAccounts = new LetterUserTemplate
            {
                Description = "Grouped by accounts",

                HeaderTemplateContent = @"<table border='0' height='200' width='1000'><tbody></tbody><colgroup><col valign='top' width='500' /><col valign='top' width='500' /></colgroup><tbody>
                                              <tr><td></td>
                                              <td></td></tr>
                                              <tr><td><p><label class='header-field' data-property-name='CompanyDescription'><strong>[[CompanyDescription]]</strong></label></p>
                                              <p><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></p>
                                              <p><label class='header-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label><label class='header-field' data-property-name='CompanyAddressLine1'></label></p>
                                              <p>Contact: <label class='header-field' data-property-name='CompanyContactTitle'>[[CompanyContactTitle]]</label><label class='header-field' data-property-name='CompanyContactSuffix'>[[CompanyContactSuffix]]</label><label class='header-field' data-property-name='CompanyContactLastName'>[[CompanyContactLastName]]</label> </p>
                                              <p><label class='header-field' data-property-name='CompanyContactDepartment'>[[CompanyContactDepartment]]</label><label class='header-field' data-property-name='CompanyDescription'></label></p>
                                              <p>Tel. <label class='header-field' data-property-name='CompanyContactPhone'>[[CompanyContactPhone]]</label><br/>
                                              <label class='header-field' data-property-name='CompanyContactNetAdress'>[[CompanyContactNetAdress]]</label></p><p></p></td>
                                              <td><p><label class='header-field' data-property-name='BranchBankDescription'><strong>[[BranchBankDescription]]</strong></label></p>
                                              <p><label class='header-field' data-property-name='BranchAddressLine1'>[[BranchAddressLine1]]</label></p>
                                              <p><label class='header-field' data-property-name='BranchAddressLine2'>[[BranchAddressLine2]]</label></p>
                                              <p>To: <label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='BranchContactLastName'>[[BranchContactLastName]]</label><label class='header-field' data-property-name='BranchAddressLine2'></label><label class='header-field' data-property-name='BranchAddressLine1'></label></p>
                                              <p></p><p><label class='header-field' data-property-name='SystemDate'>[[SystemDate]]</label></p><p></p>
                                              </td></tr></tbody></table><p></p>
                                              <h3>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; Subject : Banking delegations of <label class='header-field' data-property-name='CompanyDescription'>[[CompanyDescription]]</label></h3><br />
                                              ",

                GeneralInfoTemplateContent = @"<p></p><p>Dear Sir or Madam,</p><br /><p>We, <label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]]</label>, on behalf of <label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList.CompanyPresidentFirstName]] [[CompanyPresidentList.CompanyPresidentLastName]], [[CompanyPresidentList.CompanyPresidentPosition]]</label> of
                                                   <label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] </label></p>
                                                   <p>inform you on banking delegations concerning: </p><p></p>
                                                   <p><span style='text-decoration:underline;'>List of persons:</span></p><p></p><p style='margin-left:30px;'><label class='general-field' data-is-group='data-is-group' data-property-name='Delegatees'><strong>[[Delegatees.FirstName]] [[Delegatees.LastName]]</strong></label></p><p></p>
                                                   <p><span style='text-decoration:underline;'>List of accounts:</span></p><p></p><p style='margin-left:30px;'><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.AccLocal]]</label></p>
                                                   <p><span style='text-decoration:underline;'>List of operations:</span></p><p style='margin-left:30px;'><label class='general-field' data-property-name='Operations'>[[Operations]]</label></p><p></p>
                                                   <p>Please find below the detailed information.</p><br />",

                DtTmpl = new LetterTemplateDetail
                {
                    TemplateContentGrouping = "Account",
                    DetailTemplateContent = @"<p></p><p>Account:</p><h3><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'><strong>[[Accounts.AccLocal]]</strong></label></h3>",
                    Detail = new LetterTemplateDetail
                    {
                        TemplateContentGrouping = "OperationType",
                        DetailTemplateContent = @"<p><span style='text-decoration:underline;'>Operation: </span><label class='detail-field' data-property-name='Operations'><strong>[[Operations]]</strong></label><br /></p>",

                        Detail = new LetterTemplateDetail
                        {
                            TemplateContentGrouping = "LimitRange;Currency",
                            DetailTemplateContent = @"For amounts: <label class='detail-field' data-property-name='LimitMin'><strong>[[LimitMin]] </strong></label> - <label class='detail-field' data-property-name='LimitMax'><strong>[[LimitMax]] </strong></label><label class='detail-field' data-property-name='CurrencyCode'><strong>[[CurrencyCode]]</strong></label><br />",

                            Detail = new LetterTemplateDetail
                            {
                                TemplateContentGrouping = "SignatureGroup",
                                DetailTemplateContent = @"",

                                Detail = new LetterTemplateDetail
                                {
                                    TemplateContentGrouping = "Signature",
                                     DetailTemplateContent = @"<p style='margin-left:30px;'>List of persons with signature right: <label class='detail-field' data-property-name='Signature'>[[Signature]]</label></p>
                                                                                                <p style='margin-left:30px;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'><strong>[[Delegatees.FirstName]]&nbsp; [[Delegatees.LastName]] </strong></label></p>
                                                                                                <br />",

                                }
                            },
                        }
                    },
                },

                FooterTemplateContent = @"<p></p><p></p><p>Please notify us about the delegations received.</p><p></p>
                                          <p>Yours faithfully,</p>
                                          <p><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]],&nbsp;[[Delegators.EmployeePosition]] </label></p>",

                PageHeaderTemplateContent = @"<table border='0' height='40' width='1000'><tbody></tbody>
<colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
<tbody><tr>
    <td width='30%'></td>
    <td width='40%' style='text-align:center;'></td>
    <td width='30%' style='text-align:right;'>
        <p><label class='footer-field' data-property-name='BranchBankDescription'><strong>[[BranchBankDescription]]</strong></label></p>
        <p><label class='footer-field' data-property-name='CompanyDescription'><strong>[[CompanyDescription]]</strong></label></p>
    </td>
</tr></tbody></table>",
                PageHeaderStartPage = 1,

                PageFooterTemplateContent = @"<table border='0' height=""160"" width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'><p style='margin-bottom:0px;padding-right:0px;padding-left:0px;'><label class='header-field' data-property-name='CompanyDescription'><strong>[[CompanyDescription]]</strong></label> </p>
<p style='margin-bottom:0px;padding-right:0px;padding-left:0px;'><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></p>
<p style='margin-bottom:0px;padding-right:0px;padding-left:0px;'><label class='page-footer-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label></p>
</td>
<td width='40%' style='text-align:center;'></td>
<td width='30%' style='text-align:right;'></td>
</tr>
<tr><td width='30%'><p><label class='page-footer-field' data-property-name='BranchContactPhone'></label><label class='page-footer-field' data-property-name='CompanyIdentifier'>[[CompanyIdentifier]]</label></p>
<p><label class='page-footer-field' data-property-name='CompanyCity'>[[CompanyCity]]</label></p>
<p><label class='page-footer-field' data-property-name='CompanyProvince'>[[CompanyProvince]]</label></p>
<p><label class='page-footer-field' data-property-name='CompanyCountry'>[[CompanyCountry]]</label></p>
<p><label class='page-footer-field' data-property-name='CompanyZip'>[[CompanyZip]]</label></p>
</td>
<td width='40%' style='text-align:center;'></td>
<td width='30%' style='text-align:right;'></td>
</tr>
</tbody></table>",
                PageFooterStartPage = 1,
                IsPredefined = true,
            };

            // Modèle 4
            LetterUserTemplate groupedByOperations = new LetterUserTemplate
            {
                Description = "Grouped by operations",

                HeaderTemplateContent = @"<table border='0' height='200' width='1000'><tbody></tbody><colgroup><col valign='top' width='500' /><col valign='top' width='500' /></colgroup><tbody>
                                              <tr><td></td>
                                              <td></td></tr>
                                              <tr><td><p><label class='header-field' data-property-name='CompanyDescription'><strong>[[CompanyDescription]]</strong></label></p>
                                              <p><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></p>
                                              <p><label class='header-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label><label class='header-field' data-property-name='CompanyAddressLine1'></label></p>
                                              <p>Contact: <label class='header-field' data-property-name='CompanyContactTitle'>[[CompanyContactTitle]]</label><label class='header-field' data-property-name='CompanyContactSuffix'>[[CompanyContactSuffix]]</label><label class='header-field' data-property-name='CompanyContactLastName'>[[CompanyContactLastName]]</label> </p>
                                              <p><label class='header-field' data-property-name='CompanyContactDepartment'>[[CompanyContactDepartment]]</label><label class='header-field' data-property-name='CompanyDescription'></label></p>
                                              <p>Tel. <label class='header-field' data-property-name='CompanyContactPhone'>[[CompanyContactPhone]]</label><br/>
                                              <label class='header-field' data-property-name='CompanyContactNetAdress'>[[CompanyContactNetAdress]]</label></p><p></p></td>
                                              <td><p><label class='header-field' data-property-name='BranchBankDescription'><strong>[[BranchBankDescription]]</strong></label></p>
                                              <p><label class='header-field' data-property-name='BranchAddressLine1'>[[BranchAddressLine1]]</label></p>
                                              <p><label class='header-field' data-property-name='BranchAddressLine2'>[[BranchAddressLine2]]</label></p>
                                              <p>To: <label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='BranchContactLastName'>[[BranchContactLastName]]</label><label class='header-field' data-property-name='BranchAddressLine2'></label><label class='header-field' data-property-name='BranchAddressLine1'></label></p>
                                              <p></p><p><label class='header-field' data-property-name='SystemDate'>[[SystemDate]]</label></p><p></p>
                                              </td></tr></tbody></table><p></p>
                                              <h3>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; Subject : Banking delegations of <label class='header-field' data-property-name='CompanyDescription'>[[CompanyDescription]]</label></h3><br />
                                              ",

                GeneralInfoTemplateContent = @"<p></p><p>Dear Sir or Madam,</p><br />
                                             <p>We, <label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]]</label>, on behalf of
                                             <label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList.CompanyPresidentFirstName]] [[CompanyPresidentList.CompanyPresidentLastName]], [[CompanyPresidentList.CompanyPresidentPosition]]</label> of
                                             <label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] </label></p>
                                             <p>inform you on banking delegations concerning: </p>
                                             <p><span style='text-decoration:underline;'>List of persons:</span></p><p></p><p style='margin-left:30px;'><label class='general-field' data-is-group='data-is-group' data-property-name='Delegatees'>[[Delegatees.FirstName]] [[Delegatees.LastName]]</label></p><p></p>
                                             <p><span style='text-decoration:underline;'>List of accounts:</span></p><p></p><p style='margin-left:30px;'><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.AccLocal]]</label></p>
                                             <p><span style='text-decoration:underline;'>List of operations:</span></p><p style='margin-left:30px;'><label class='general-field' data-property-name='Operations'>[[Operations]]</label></p><p></p>
                                             <p>Please find below the detailed information.</p><p></p>",

                DtTmpl = new LetterTemplateDetail
                {
                    TemplateContentGrouping = "OperationType",
                    DetailTemplateContent = @"<p><span style='text-decoration:underline;'><strong>Operation: </strong></span><label class='detail-field' data-property-name='Operations'><span style='text-decoration:underline;'><strong>[[Operations]]</strong></span></label><br /></p>",
                    Detail = new LetterTemplateDetail
                    {
                        TemplateContentGrouping = "Account",
                        DetailTemplateContent = @"<p>Account:</p><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'><strong><span style='color:#3f48cc;'>[[Accounts.AccLocal]]</span></strong></label>",

                        Detail = new LetterTemplateDetail
                        {
                            TemplateContentGrouping = "LimitRange;Currency",
                            DetailTemplateContent = @"<p style='margin-left:30px;'> <span style='color:#880015;'>Amount range: </span><label class='detail-field' data-property-name='LimitMin'><span style='color:#880015;'>[[LimitMin]] </span></label><span style='color:#880015;'> - </span><label class='detail-field' data-property-name='LimitMax'><span style='color:#880015;'>[[LimitMax]] </span></label><label class='detail-field' data-property-name='CurrencyCode'><span style='color:#880015;'>[[CurrencyCode]]</span></label></p>",

                            Detail = new LetterTemplateDetail
                            {
                                TemplateContentGrouping = "SignatureGroup",
                                DetailTemplateContent = @"",

                                Detail = new LetterTemplateDetail
                                {
                                    TemplateContentGrouping = "Signature",
                                    DetailTemplateContent = @"<p style='margin-left:60px;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'><strong>[[Delegatees.FirstName]]&nbsp; [[Delegatees.LastName]] </strong></label></p>
                                                                  <p style='margin-left:60px;'>Signature right:&nbsp;<label class='detail-field' data-is-group='data-is-group' data-property-name='Signatures'>[[Signatures]]</label></p>
                                                                  <br />",
                                }
                            },
                        }
                    },
                },

                FooterTemplateContent = @"<p></p><p></p><p>Please notify us about the delegations received.</p><p></p>
                                          <p>Yours faithfully,</p>
                                          <p><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]],&nbsp;[[Delegators.EmployeePosition]] </label></p>",

                PageHeaderTemplateContent = @"<table border='0' height='40' width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageHeaderStartPage = 1,

                PageFooterTemplateContent = @"<table border='0' height=""160"" width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'><p style='margin-bottom:0px;padding-right:0px;padding-left:0px;'><label class='header-field' data-property-name='CompanyDescription'><strong>[[CompanyDescription]]</strong></label> </p>
<p style='margin-bottom:0px;padding-right:0px;padding-left:0px;'><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></p>
<p style='margin-bottom:0px;padding-right:0px;padding-left:0px;'><label class='page-footer-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label></p>
</td>
<td width='40%' style='text-align:center;'></td>
<td width='30%' style='text-align:right;'></td>
</tr>
<tr><td width='30%'><p><label class='page-footer-field' data-property-name='BranchContactPhone'></label><label class='page-footer-field' data-property-name='CompanyIdentifier'>[[CompanyIdentifier]]</label></p>
<p><label class='page-footer-field' data-property-name='CompanyCity'>[[CompanyCity]]</label></p>
<p><label class='page-footer-field' data-property-name='CompanyProvince'>[[CompanyProvince]]</label></p>
<p><label class='page-footer-field' data-property-name='CompanyCountry'>[[CompanyCountry]]</label></p>
<p><label class='page-footer-field' data-property-name='CompanyZip'>[[CompanyZip]]</label></p>
</td>
<td width='40%' style='text-align:center;'></td>
<td width='30%' style='text-align:right;'></td>
</tr>
</tbody></table>",
                PageFooterStartPage = 1,
                IsPredefined = true,
            };

            // Modèle 5
            LetterUserTemplate frGroupedByOperationAndSignature = new LetterUserTemplate
            {
                Description = "Modèle : groupement par opèration et signature",

                HeaderTemplateContent = @"<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='header-field' data-property-name='CompanyInfo'>[[CompanyInfo]]</label></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='header-field' data-property-name='BranchInfo'>[[BranchInfo]]</label></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='header-field' data-property-name='BranchInfo'>Attn : </label><label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label><label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='CompanyContactName'>[[CompanyContactName]]</label></span></span>&nbsp;<label class='header-field' data-property-name='BranchInfo'></label><label class='header-field' data-property-name='CompanyInfo'></label></p>",

                GeneralInfoTemplateContent = @"<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyCity'>[[CompanyCity]], le </label><label class='general-field' data-property-name='SystemDate'>[[SystemDate]]</label></span></span></p>
<p><label class='general-field' data-property-name='SystemDate'></label></p>
<p><label class='general-field' data-property-name='SystemDate'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;text-decoration:underline;'>Objet : Fonctionnement des comptes : </span></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'><strong>[[Accounts.AccIban]]</strong></label></span><label class='general-field' data-property-name='SystemDate'></label></p>
<p><label class='general-field' data-property-name='SystemDate'></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-property-name='SystemDate'>Madame, Monsieur, </label></span></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='SystemDate'>Je soussign&eacute;, </label><label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]], agissant en qualit&eacute; de mandataire de </label><label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList.CompanyPresidentFirstName]] [[CompanyPresidentList.CompanyPresidentLastName]], pr&eacute;sident de la </label><label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] autorise : </label></span></span><label class='general-field' data-property-name='SystemDate'></label></p>",

               DtTmpl = new LetterTemplateDetail
                {
                    TemplateContentGrouping = "LimitRange;Currency;Signature;OperationType;Delegatee",
                    DetailTemplateContent = @"<p style='text-align:center;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'><strong><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>[[Delegatees.FirstName]] [[Delegatees.LastName]]</span></strong></label></p>
<p><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'><strong></strong></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='detail-field' data-property-name='Signature'>de signer , en [[Signature]], toutes op&eacute;rations de type, </label><label class='detail-field' data-property-name='Operations'>[[Operations]], pour le montant jusqu'&agrave; </label><label class='detail-field' data-property-name='LimitMax'>[[LimitMax]] Euros inclus.</label></span></span><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'><strong></strong></label></p>"},

                FooterTemplateContent = @"<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>La pr&eacute;sente procuration pour l'ex&eacute;cution de laquelle les mandataires ne pourront pas se substituer un tiers prend effet &agrave; compter des sa signature et annule et remplace toutes autres procurations actuellement dans votre possession. </span></p>
<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Veuillez agr&eacute;er, Madame, Monsieur, l'assurance des mes sinc&egrave;res salutations. </span></p>
<p></p>
<p style='text-align:right;'><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;text-decoration:underline;'>[[Delegators.FirstName]] [[Delegators.LastName]] [[Delegators.EmployeePosition]]</span></label></p>",

                PageHeaderTemplateContent = @"<table border='0' height='40' width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageHeaderStartPage = 1,

                PageFooterTemplateContent = @"<table border='0' height=""20"" width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageFooterStartPage = 1,
                IsPredefined = true,
            };

            // Modèle 6
            LetterUserTemplate frGroupedByDelegatee = new LetterUserTemplate
            {
                Description = "Modèle : groupement par délégataire",

                HeaderTemplateContent = @"<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='header-field' data-property-name='CompanyInfo'>[[CompanyInfo]]</label></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='header-field' data-property-name='BranchInfo'>[[BranchInfo]]</label></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='header-field' data-property-name='BranchInfo'>Attn : </label><label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label><label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='CompanyContactName'>[[CompanyContactName]]</label></span></span>&nbsp;<label class='header-field' data-property-name='BranchInfo'></label><label class='header-field' data-property-name='CompanyInfo'></label></p>",

                GeneralInfoTemplateContent = @"<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyCity'>[[CompanyCity]], le </label><label class='general-field' data-property-name='SystemDate'>[[SystemDate]]</label></span></span></p>
<p><label class='general-field' data-property-name='SystemDate'></label></p>
<p><label class='general-field' data-property-name='SystemDate'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;text-decoration:underline;'>Objet : Fonctionnement des comptes : </span></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'><strong>[[Accounts.AccIban]]</strong></label></span><label class='general-field' data-property-name='SystemDate'></label></p>
<p><label class='general-field' data-property-name='SystemDate'></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-property-name='SystemDate'>Madame, Monsieur, </label></span></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='SystemDate'>Je soussign&eacute;, </label><label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]], agissant en qualit&eacute; de mandataire de </label><label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList.CompanyPresidentFirstName]] [[CompanyPresidentList.CompanyPresidentLastName]], pr&eacute;sident de la </label><label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] autorise : </label></span></span><label class='general-field' data-property-name='SystemDate'></label></p>",

                DtTmpl = new LetterTemplateDetail
                {
                    TemplateContentGrouping = "LimitRange;Currency;Delegatee",
                    DetailTemplateContent = @"<p style='text-align:center;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'><strong><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>[[Delegatees.FirstName]] [[Delegatees.LastName]]</span></strong></label></p>
<p><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'><strong></strong></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='detail-field' data-property-name='Signature'>de signer , en [[Signature]], toutes op&eacute;rations de type, </label><label class='detail-field' data-property-name='Operations'>[[Operations]], pour le montant jusqu'&agrave; </label><label class='detail-field' data-property-name='LimitMax'>[[LimitMax]] Euros inclus.</label></span></span><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'><strong></strong></label></p>"},

                FooterTemplateContent = @"<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>La pr&eacute;sente procuration pour l'ex&eacute;cution de laquelle les mandataires ne pourront pas se substituer un tiers prend effet &agrave; compter des sa signature et annule et remplace toutes autres procurations actuellement dans votre possession. </span></p>
<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Veuillez agr&eacute;er, Madame, Monsieur, l'assurance des mes sinc&egrave;res salutations. </span></p>
<p></p>
<p style='text-align:right;'><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;text-decoration:underline;'>[[Delegators.FirstName]] [[Delegators.LastName]] [[Delegators.EmployeePosition]]</span></label></p>",

                PageHeaderTemplateContent = @"<table border='0' height='40' width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageHeaderStartPage = 1,

                PageFooterTemplateContent = @"<table border='0' height=""20"" width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageFooterStartPage = 1,
                IsPredefined = true,
            };

            // Modèle 7
            LetterUserTemplate frGroupedByDelegateeGroup = new LetterUserTemplate
            {
                Description = "Modèle : groupement par groupe de délégataires (2 listes)",

                HeaderTemplateContent = @"<table border='0' height='100' width='100%'><tbody></tbody><colgroup><col valign='top' width='500' /><col valign='top' width='500' /></colgroup><tbody><tr><td></td>
<td></td>
</tr>
<tr><td><p><label class='header-field' data-property-name='CompanyDescription'><span style='font-size:large;'><strong>[[CompanyDescription]]</strong></span></label></p>
<p><span style='font-size:large;'><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></span></p>
<p><span style='font-size:large;'><label class='header-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label></span></p>
<p><span style='font-size:large;'><label class='header-field' data-property-name='CompanyZip'>[[CompanyZip]] </label><label class='header-field' data-property-name='BranchCountry'>[[BranchCountry]]</label></span><label class='header-field' data-property-name='CompanyZip'></label></p>
<p><span style='font-size:large;'>Contact: <label class='header-field' data-property-name='CompanyContactTitle'>[[CompanyContactTitle]]</label><label class='header-field' data-property-name='CompanyContactFirstName'>[[CompanyContactFirstName]] </label><label class='header-field' data-property-name='CompanyContactLastName'>[[CompanyContactLastName]]</label></span></p>
<p><span style='font-size:large;'><label class='header-field' data-property-name='CompanyContactDepartment'>[[CompanyContactDepartment]]</label></span><label class='header-field' data-property-name='CompanyDescription'></label></p>
<p><span style='font-size:large;'>Tel. <label class='header-field' data-property-name='CompanyContactPhone'>[[CompanyContactPhone]]</label></span><br />
<label class='header-field' data-property-name='CompanyContactNetAdress'><span style='font-size:large;'>[[CompanyContactNetAdress]]</span></label></p>
</td>
<td><br />
<br />
<br />
<p><br />
</p>
</td>
</tr>
</tbody></table>
<label class='header-field' data-property-name='BranchBankDescription'></label><table border='0' height='100' width='100%'><tbody><tr><td><br />
</td>
<td><p style='text-align:right;'><label class='header-field' data-property-name='BranchBankDescription'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><strong>[[BranchBankDescription]]</strong></span></label><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'></span></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Attn: </span></span><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label><label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='BranchContactLastName'>[[BranchContactLastName]]</label></span></span><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='header-field' data-property-name='BranchContactTitle'></label><label class='header-field' data-property-name='BranchContactLastName'></label></span></span><label class='header-field' data-property-name='BranchBankDescription'><strong></strong></label></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='header-field' data-property-name='BranchAddressLine1'>[[BranchAddressLine1]]</label></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='header-field' data-property-name='BranchAddressLine2'>[[BranchAddressLine2]]</label></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='header-field' data-property-name='BranchZip'>[[BranchZip]] </label><label class='header-field' data-property-name='BranchCountry'>[[BranchCountry]]</label></span></span></p>
</td>
</tr>
<tr><td><p><label class='header-field' data-property-name='BranchBankDescription'><strong><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'></span></strong></label></p>
<p style='text-align:right;'><br />
</p>
</td>
</tr>
</tbody></table>
<p><label class='header-field' data-property-name='CompanyCity'></label></p>
<p><br />
</p>",

                GeneralInfoTemplateContent = @"<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyCity'><span style='font-size:large;'>[[CompanyCity]], le </span></label><span style='font-size:large;'><label class='general-field' data-property-name='SystemDate'>[[SystemDate]]</label></span></span></span></p>
<p><label class='general-field' data-property-name='SystemDate'></label></p>
<p><label class='general-field' data-property-name='SystemDate'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;text-decoration:underline;'>Objet : Fonctionnement des comptes : </span></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'><strong>[[Accounts.AccIban]]</strong></label></span><label class='general-field' data-property-name='SystemDate'></label></p>
<p><label class='general-field' data-property-name='SystemDate'></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-property-name='SystemDate'>Madame, Monsieur, </label></span></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><span style='font-size:large;'><label class='general-field' data-property-name='SystemDate'>Je soussign&eacute;, </label><label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]], agissant en qualit&eacute; de mandataire de </label><label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList.CompanyPresidentFirstName]] [[CompanyPresidentList.CompanyPresidentLastName]], pr&eacute;sident de la </label><label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] autorise : </label></span></span></span></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyDescription'><span style='text-decoration:underline;'></span></label></span></span></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyDescription'><span style='font-size:large;text-decoration:underline;'>Liste de personnes :</span></label></span></span><label class='general-field' data-is-group='data-is-group' data-property-name='DelegateesGrouped'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'></span></label></p>
<p style='text-align:center;'><label class='general-field' data-is-group='data-is-group' data-property-name='DelegateesGrouped'><strong><span style='font-size:large;'>[[DelegateesGrouped]]</span></strong></label><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyDescription'></label></span></span><label class='general-field' data-property-name='SystemDate'></label></p>",

                DtTmpl = new LetterTemplateDetail
                {
                    TemplateContentGrouping = "LimitRange;Currency;Signature;OperationType;Delegatee",
                    DetailTemplateContent = @"<ul>
<li><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='detail-field' data-property-name='Signature'>de signer , en [[Signature]], toutes op&eacute;rations de type, </label><label class='detail-field' data-property-name='Operations'>[[Operations]], pour le montant jusqu'&agrave; </label><label class='detail-field' data-property-name='LimitMax'>[[LimitMax]] Euros inclus.</label></span></span></li>
</ul>"},

                FooterTemplateContent = @"<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'></span></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>La pr&eacute;sente procuration pour l'ex&eacute;cution de laquelle les mandataires ne pourront pas se substituer un tiers prend effet &agrave; compter des sa signature et annule et remplace toutes autres procurations actuellement dans votre possession. </span></p>
<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Veuillez agr&eacute;er, Madame, Monsieur, l'assurance des mes sinc&egrave;res salutations. </span></p>
<p></p>
<p style='text-align:right;'><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;text-decoration:underline;'>[[Delegators.FirstName]] [[Delegators.LastName]] [[Delegators.EmployeePosition]]</span></label></p>",

                PageHeaderTemplateContent = @"<table border='0' height='40' width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageHeaderStartPage = 1,

                PageFooterTemplateContent = @"<table border='0' height=""20"" width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageFooterStartPage = 1,
                IsPredefined = true,
            };

            // Modèle 8
            LetterUserTemplate frAsTable = new LetterUserTemplate
            {
                Description = "Modèle : affichage dans une table",

                HeaderTemplateContent = @"<table border='0' height='100' width='100%'><tbody></tbody><colgroup><col valign='top' width='500' /><col valign='top' width='500' /></colgroup><tbody><tr><td></td>
<td></td>
</tr>
<tr><td><p><label class='header-field' data-property-name='CompanyDescription'><span style='font-size:large;'><strong>[[CompanyDescription]]</strong></span></label></p>
<p><span style='font-size:large;'><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></span></p>
<p><span style='font-size:large;'><label class='header-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label></span></p>
<p><span style='font-size:large;'><label class='header-field' data-property-name='CompanyZip'>[[CompanyZip]] </label><label class='header-field' data-property-name='BranchCountry'>[[BranchCountry]]</label></span><label class='header-field' data-property-name='CompanyZip'></label></p>
<p><span style='font-size:large;'>Contact: <label class='header-field' data-property-name='CompanyContactTitle'>[[CompanyContactTitle]]</label><label class='header-field' data-property-name='CompanyContactFirstName'>[[CompanyContactFirstName]] </label><label class='header-field' data-property-name='CompanyContactLastName'>[[CompanyContactLastName]]</label></span></p>
<p><span style='font-size:large;'><label class='header-field' data-property-name='CompanyContactDepartment'>[[CompanyContactDepartment]]</label></span><label class='header-field' data-property-name='CompanyDescription'></label></p>
<p><span style='font-size:large;'>Tel. <label class='header-field' data-property-name='CompanyContactPhone'>[[CompanyContactPhone]]</label></span><br />
<label class='header-field' data-property-name='CompanyContactNetAdress'><span style='font-size:large;'>[[CompanyContactNetAdress]]</span></label></p>
</td>
<td><br />
<br />
<br />
<p><br />
</p>
</td>
</tr>
</tbody></table>
<label class='header-field' data-property-name='BranchBankDescription'></label><table border='0' height='100' width='100%'><tbody><tr><td><br />
</td>
<td><p style='text-align:right;'><label class='header-field' data-property-name='BranchBankDescription'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><strong>[[BranchBankDescription]]</strong></span></label><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'></span></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Attn: </span></span><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label><label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='BranchContactLastName'>[[BranchContactLastName]]</label></span></span><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='header-field' data-property-name='BranchContactTitle'></label><label class='header-field' data-property-name='BranchContactLastName'></label></span></span><label class='header-field' data-property-name='BranchBankDescription'><strong></strong></label></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='header-field' data-property-name='BranchAddressLine1'>[[BranchAddressLine1]]</label></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='header-field' data-property-name='BranchAddressLine2'>[[BranchAddressLine2]]</label></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='header-field' data-property-name='BranchZip'>[[BranchZip]] </label><label class='header-field' data-property-name='BranchCountry'>[[BranchCountry]]</label></span></span></p>
</td>
</tr>
<tr><td><p><label class='header-field' data-property-name='BranchBankDescription'><strong><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'></span></strong></label></p>
<p style='text-align:right;'><br />
</p>
</td>
</tr>
</tbody></table>
<p><label class='header-field' data-property-name='CompanyCity'></label></p>
<p><br />
</p>",

                GeneralInfoTemplateContent = @"<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyCity'><span style='font-size:large;'>[[CompanyCity]], le </span></label><span style='font-size:large;'><label class='general-field' data-property-name='SystemDate'>[[SystemDate]]</label></span></span></span></p>
<p><label class='general-field' data-property-name='SystemDate'></label></p>
<p><label class='general-field' data-property-name='SystemDate'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;text-decoration:underline;'>Objet : Fonctionnement des comptes : </span></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'><strong>[[Accounts.AccIban]]</strong></label></span><label class='general-field' data-property-name='SystemDate'></label></p>
<p><label class='general-field' data-property-name='SystemDate'></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-property-name='SystemDate'>Madame, Monsieur, </label></span></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><span style='font-size:large;'><label class='general-field' data-property-name='SystemDate'>Je soussign&eacute;, </label><label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]], agissant en qualit&eacute; de mandataire de </label><label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList.CompanyPresidentFirstName]] [[CompanyPresidentList.CompanyPresidentLastName]], pr&eacute;sident de la &nbsp;</label><label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] autorise : </label></span></span></span></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyDescription'></label></span></span></span><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyDescription'><span style='text-decoration:underline;'>Liste des personnes : </span></label></span></span></span></p>
<p style='text-align:center;'><label class='general-field' data-is-group='data-is-group' data-property-name='DelegateesGrouped'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>[[DelegateesGrouped]]</span></label><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyDescription'></label></span></span></span></p>",

                DtTmpl = new LetterTemplateDetail
                {
                    TemplateContentGrouping = "LimitRange;Currency;Signature;OperationType;Delegatee",
                    DetailTemplateContent = @"<table border='1' style='width:100%;'><tbody><tr><td><label class='detail-field' data-property-name='Operations'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>[[Operations]]</span></label></td>
<td><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='detail-field' data-property-name='Signature'>[[Signature]]</label></span></td>
<td><label class='detail-field' data-property-name='LimitMax'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>[[LimitMax]]</span></label></td>
</tr>
</tbody></table>"},

                FooterTemplateContent = @"<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'></span></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>La pr&eacute;sente procuration pour l'ex&eacute;cution de laquelle les mandataires ne pourront pas se substituer un tiers prend effet &agrave; compter des sa signature et annule et remplace toutes autres procurations actuellement dans votre possession. </span></p>
<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Veuillez agr&eacute;er, Madame, Monsieur, l'assurance des mes sinc&egrave;res salutations. </span></p>
<p></p>
<p style='text-align:right;'><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;text-decoration:underline;'>[[Delegators.FirstName]] [[Delegators.LastName]] [[Delegators.EmployeePosition]]</span></label></p>",

                PageHeaderTemplateContent = @"<table border='0' height='40' width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageHeaderStartPage = 1,

                PageFooterTemplateContent = @"<table border='0' height=""20"" width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageFooterStartPage = 1,
                IsPredefined = true,
            };

            // Modèle 9
            LetterUserTemplate frCircularisationLetter = new LetterUserTemplate
            {
                Description = "Modèle : lettre de circularisation",

                HeaderTemplateContent = @"<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='header-field' data-property-name='CompanyInfo'>[[CompanyInfo]]</label></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='header-field' data-property-name='BranchInfo'>[[BranchInfo]]</label></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='header-field' data-property-name='BranchInfo'>Attn : </label><label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label><label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='CompanyContactName'>[[CompanyContactName]]</label></span></span>&nbsp;<label class='header-field' data-property-name='BranchInfo'></label><label class='header-field' data-property-name='CompanyInfo'></label></p>",

                GeneralInfoTemplateContent = @"<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyCity'>[[CompanyCity]], le </label><label class='general-field' data-property-name='SystemDate'>[[SystemDate]]</label></span></span></p>
<p><label class='general-field' data-property-name='SystemDate'></label></p>
<p><label class='general-field' data-property-name='SystemDate'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;text-decoration:underline;'>Objet : Demandes d'informations concernant les&nbsp;comptes : </span></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'><strong>[[Accounts.AccIban]]</strong></label></span><label class='general-field' data-property-name='SystemDate'></label></p>
<p><label class='general-field' data-property-name='SystemDate'></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-property-name='SystemDate'>Madame, Monsieur, </label></span></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='SystemDate'>Je soussign&eacute;, </label><label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]], agissant en qualit&eacute; de mandataire de </label><label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList.CompanyPresidentFirstName]] [[CompanyPresidentList.CompanyPresidentLastName]], pr&eacute;sident de la </label><label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] autorise &agrave; adresser &agrave; notre commissaire aux comptes, Soci&eacute;t&eacute; AAA, qui proc&egrave;de actuellement &agrave; l'examen de nos comptes, les renseignements suivants, apr&egrave;s cl&ocirc;ture de vos &eacute;critures au <span style='text-decoration:underline;'>31/12/2015 </span>: </label></span></span></p>
<span style='font-family:Times New Roman;font-size:medium;'></span><ul type='disc'><span style='font-family:Times New Roman;font-size:medium;'></span><li style='margin:0cm 0cm 8pt;color:#000000;line-height:normal;font-style:normal;font-weight:normal;tab-stops:list 36.0pt;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Le montant de notre ou de nos avoirs chez vous &agrave; cette date, pr&eacute;cisant la devise dans laquelle doivent s'op&eacute;rer les r&egrave;glements et si ces soldes sont libres de tout engagement ou soumis &agrave; des restrictions dont vous voudrez bien indiquer la nature.</span></li>
<span style='font-family:Times New Roman;font-size:medium;'></span><li style='margin:0cm 0cm 8pt;color:#000000;line-height:normal;font-style:normal;font-weight:normal;tab-stops:list 36.0pt;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Le d&eacute;tail des taux d'int&eacute;r&ecirc;ts applicables sur tous les comptes; et dates auxquelles ces int&eacute;r&ecirc;ts on &eacute;t&eacute; ont &eacute;t&eacute; d&eacute;bit&eacute;s ou cr&eacute;dit&eacute;s dans ces m&ecirc;mes comptes.&nbsp;</span></li>
<span style='font-family:Times New Roman;font-size:medium;'></span><li style='margin:0cm 0cm 8pt;color:#000000;line-height:normal;font-style:normal;font-weight:normal;tab-stops:list 36.0pt;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>le d&eacute;tail de tous pr&ecirc;ts ou avances que vous nous&nbsp;auriez consentis et qui ne seraient pas rembours&eacute;s &agrave; cette date, comprenant une description des garanties que vous avez re&ccedil;ues &eacute;ventuellement concernant ces pr&ecirc;ts et/ou des conditions relatives &agrave; nos transactions ou &agrave; notre situation financi&egrave;re, auxquelles nous serions soumis &agrave; l'occasion des ces pr&ecirc;ts ou avances.&nbsp;&nbsp;&nbsp;</span></li>
<span style='font-family:Times New Roman;font-size:medium;'></span><li style='margin:0cm 0cm 8pt;color:#000000;line-height:normal;font-style:normal;font-weight:normal;tab-stops:list 36.0pt;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>le d&eacute;tail de toutes affaires (y compris en cours ""CMCC"", cr&eacute;dit ""Loi Dailly"", effets en cours d'escomptes ou d'encaissements) au sujet desquelles notre responsabilit&eacute; &eacute;tait engag&eacute;e.</span></li>
<span style='font-family:Times New Roman;font-size:medium;'></span><li style='margin:0cm 0cm 8pt;color:#000000;line-height:normal;font-style:normal;font-weight:normal;tab-stops:list 36.0pt;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>le d&eacute;tail de tous titres d&eacute;tenus par vous pour notre compte soit en garde de d&eacute;p&ocirc;t, soit en garantie.</span></li>
<span style='font-family:Times New Roman;font-size:medium;'></span><li style='margin:0cm 0cm 8pt;color:#000000;line-height:normal;font-style:normal;font-weight:normal;tab-stops:list 36.0pt;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Toutes autres informations compl&eacute;mentaires concernant nos op&eacute;rations chez vous et susceptibles de se rapporter aux &eacute;l&eacute;ments ci-dessus ou &agrave; des transactions en cours d'ex&eacute;cution. </span></li>
<span style='font-family:Times New Roman;font-size:medium;'></span></ul>
<p style='margin:0cm 0cm 8pt;'><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyDescription'></label></span></span></p>",

                DtTmpl = new LetterTemplateDetail
                {
                    TemplateContentGrouping = "LimitRange;Currency;Delegatee",
                    DetailTemplateContent = @""},

                FooterTemplateContent = @"<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Nous vous serions oblig&eacute;s de bien vouloir adresser ces renseignements d&egrave;s que possible directement &agrave; l'adresse suivante : Soci&eacute;t&eacute; AAA, 2 rue colonel Foche, 75001 Paris avec un double de votre r&eacute;ponse &agrave; nous-m&ecirc;mes. </span></p>
<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Veuillez agr&eacute;er, Madame, Monsieur, l'assurance des mes sinc&egrave;res salutations. </span></p>
<p></p>
<p style='text-align:right;'><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;text-decoration:underline;'>[[Delegators.FirstName]] [[Delegators.LastName]] [[Delegators.EmployeePosition]]</span></label></p>",

                PageHeaderTemplateContent = @"<table border='0' height='40' width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageHeaderStartPage = 1,

                PageFooterTemplateContent = @"<table border='0' height=""20"" width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageFooterStartPage = 1,
                IsPredefined = true,
            };

            // Modèle 10
            LetterUserTemplate frAccountClosingLetter = new LetterUserTemplate
            {
                Description = "Modèle : lettre cloturer un compte",

                HeaderTemplateContent = @"<table border='0' height='100' width='100%'><tbody></tbody><colgroup><col valign='top' width='500' /><col valign='top' width='500' /></colgroup><tbody><tr><td></td>
<td></td>
</tr>
<tr><td><p><label class='header-field' data-property-name='CompanyDescription'><span style='font-size:large;'><strong>[[CompanyDescription]]</strong></span></label></p>
<p><span style='font-size:large;'><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></span></p>
<p><span style='font-size:large;'><label class='header-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label></span></p>
<p><span style='font-size:large;'><label class='header-field' data-property-name='CompanyZip'>[[CompanyZip]] </label><label class='header-field' data-property-name='BranchCountry'>[[BranchCountry]]</label></span><label class='header-field' data-property-name='CompanyZip'></label></p>
<p><span style='font-size:large;'>Contact: <label class='header-field' data-property-name='CompanyContactTitle'>[[CompanyContactTitle]]</label><label class='header-field' data-property-name='CompanyContactFirstName'>[[CompanyContactFirstName]] </label><label class='header-field' data-property-name='CompanyContactLastName'>[[CompanyContactLastName]]</label></span></p>
<p><span style='font-size:large;'><label class='header-field' data-property-name='CompanyContactDepartment'>[[CompanyContactDepartment]]</label></span><label class='header-field' data-property-name='CompanyDescription'></label></p>
<p><span style='font-size:large;'>Tel. <label class='header-field' data-property-name='CompanyContactPhone'>[[CompanyContactPhone]]</label></span><br />
<label class='header-field' data-property-name='CompanyContactNetAdress'><span style='font-size:large;'>[[CompanyContactNetAdress]]</span></label></p>
</td>
<td><br />
<br />
<br />
<p><br />
</p>
</td>
</tr>
</tbody></table>
<label class='header-field' data-property-name='BranchBankDescription'></label><table border='0' height='100' width='100%'><tbody><tr><td><br />
</td>
<td><p style='text-align:right;'><label class='header-field' data-property-name='BranchBankDescription'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><strong>[[BranchBankDescription]]</strong></span></label><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'></span></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Attn: </span></span><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label><label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='BranchContactLastName'>[[BranchContactLastName]]</label></span></span><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='header-field' data-property-name='BranchContactTitle'></label><label class='header-field' data-property-name='BranchContactLastName'></label></span></span><label class='header-field' data-property-name='BranchBankDescription'><strong></strong></label></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='header-field' data-property-name='BranchAddressLine1'>[[BranchAddressLine1]]</label></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='header-field' data-property-name='BranchAddressLine2'>[[BranchAddressLine2]]</label></span></p>
<p style='text-align:right;'><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='header-field' data-property-name='BranchZip'>[[BranchZip]] </label><label class='header-field' data-property-name='BranchCountry'>[[BranchCountry]]</label></span></span></p>
</td>
</tr>
<tr><td><p><label class='header-field' data-property-name='BranchBankDescription'><strong><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'></span></strong></label></p>
<p style='text-align:right;'><br />
</p>
</td>
</tr>
</tbody></table>
<p><label class='header-field' data-property-name='CompanyCity'></label></p>
<p><br />
</p>",

                GeneralInfoTemplateContent = @"<p></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='CompanyCity'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>[[CompanyCity]], le </span></label><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-property-name='SystemDate'>[[SystemDate]]</label></span></span></span></p>
<p><label class='general-field' data-property-name='SystemDate'></label></p>
<p><label class='general-field' data-property-name='SystemDate'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;text-decoration:underline;'>Objet :&nbsp;cl&ocirc;ture de compte&nbsp;: </span></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'><strong>[[Accounts.AccIban]]</strong></label></span><label class='general-field' data-property-name='SystemDate'></label></p>
<p><label class='general-field' data-property-name='SystemDate'></label></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'><label class='general-field' data-property-name='SystemDate'>Madame, Monsieur, </label></span></p>
<p><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><span style='font-size:large;'><span style='font-family:Arial,Helvetica,sans-serif;'><span style='font-size:large;'><label class='general-field' data-property-name='SystemDate'>Je soussign&eacute;, </label><label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]], agissant en qualit&eacute; de mandataire de </label><label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList.CompanyPresidentFirstName]] [[CompanyPresidentList.CompanyPresidentLastName]], pr&eacute;sident de la &nbsp;</label><label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] confirme&nbsp;</label></span></span></span></span></span><span style='font-family:Times New Roman;font-size:medium;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>par la pr&eacute;sente lettre&nbsp;ma demande de&nbsp;cl&ocirc;ture de&nbsp;mon compte bancaire domicili&eacute; dans votre agence bancaire.</span><br />
</span><span style='font-family:Times New Roman;font-size:medium;'> <br />
</span><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'> Num&eacute;ro de compte :&nbsp;<label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.AccIban]]</label></span><span style='font-family:Times New Roman;font-size:medium;'><br />
</span><span style='font-family:Times New Roman;font-size:medium;'> <br />
</span><span style='font-family:Times New Roman;font-size:medium;'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Merci d'effectuer le virement du solde de ce compte sur le compte bancaire suivant : IBAN. </span></span><span style='font-family:Times New Roman;font-size:medium;'><br />
</span><span style='font-family:Times New Roman;'><span style='font-size:medium;'><br />
</span><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'> Je souhaite que cette cl&ocirc;ture prenne effet sans d&eacute;lai, d&egrave;s r&eacute;ception de la pr&eacute;sente lettre.</span></span></p>",

                FooterTemplateContent = @"<p><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;'>Veuillez agr&eacute;er, Madame, Monsieur, l'assurance des mes sinc&egrave;res salutations. </span></p>
<p></p>
<p style='text-align:right;'><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'><span style='font-family:Arial,Helvetica,sans-serif;font-size:large;text-decoration:underline;'>[[Delegators.FirstName]] [[Delegators.LastName]] [[Delegators.EmployeePosition]]</span></label></p>",

                PageHeaderTemplateContent = @"<table border='0' height='40' width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageHeaderStartPage = 1,

                PageFooterTemplateContent = @"<table border='0' height=""20"" width='1000'><tbody></tbody>
                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>
                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                PageFooterStartPage = 1,
                IsPredefined = true,
            };

            // The order of this array is the order in which missing templates are written.
            var templates = new[] { groupedByDelegatees, groupedByAccounts, groupedByOperations, frGroupedByOperationAndSignature, frGroupedByDelegatee, frGroupedByDelegateeGroup, frAsTable, frCircularisationLetter, frAccountClosingLetter };

            // Each pass runs one existence query through Queryable, filtered by Description,
            // before deciding whether to save. For example, if the store already holds only
            // "Grouped by accounts", the loop saves the other eight templates and skips that one.
            // A second run then saves none. The match uses plain string equality on the whole
            // Description. The French Descriptions contain accented letters, so an existing row is
            // found only if its stored text has those same characters.
            foreach (var tmpl in templates)
            {
                 // Templates are matched on Description alone, so renaming a template's
                 // Description makes it look new and it will be inserted again beside the old row.
                 // Editing a template's HTML without changing its Description has no effect on a
                 // database that already holds it, because the existing row is left as it is. This
                 // check is what makes InitData safe to run more than once.
                 if (!vLetterUserTemplateRepository.Queryable.Any(x => x.Description == tmpl.Description))
                 vLetterUserTemplateRepository.Update(tmpl);
            }

        }
        /// <summary>
        /// This method registers every printed report of the module: five grouped authorization
        /// views, an employee list and an account list. Each report is stored through
        /// CrystalReportManager.ReportStore with its file store type.
        /// </summary>
        private static void PopulateReportsData()
        {
            // All seven report registrations run inside one transaction through
            // ISessionHelper.DoInTransaction, so they are meant to be committed together.
            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                // The Code here is "AccAuthReportByAccount" while the .rpt file and Description
                // are "AccAuthReportGrouped". Anything that looks this report up goes by the Code,
                // so keep that value as it is when changing the file name.
                CrystalReportManager.ReportStore<AccAuthBsdReport, AccAuthBsdReportFileStore>("AccAuthReportGrouped.rpt", new AccAuthBsdReport
                {
                    Code = "AccAuthReportByAccount",
                    Description = "AccAuthReportGrouped",
                    MainEntity = typeof(AccAuthRptModelMaster).FullName,
                });

                // Uses one string as the Code, the Description and the .rpt file stem, unlike the
                // first call, whose Code differs from its file name. MainEntity is stored as
                // typeof(...).FullName, which is the namespace-qualified class name. Renaming or
                // moving AccAuthRptModelMaster changes the string written here, and it would no
                // longer equal values stored on earlier runs.
                CrystalReportManager.ReportStore<AccAuthBsdReport, AccAuthBsdReportFileStore>("AccAuthReportByCompany.rpt", new AccAuthBsdReport
                {
                    Code = "AccAuthReportByCompany",
                    Description = "AccAuthReportByCompany",
                    MainEntity = typeof(AccAuthRptModelMaster).FullName,
                });

                // Differs from its neighbours only in the .rpt file name and the Code/Description
                // string. MainEntity and the generic pair AccAuthBsdReport /
                // AccAuthBsdReportFileStore are identical, so adding another grouped view means
                // repeating this same pattern with a new file name and Code.
                CrystalReportManager.ReportStore<AccAuthBsdReport, AccAuthBsdReportFileStore>("AccAuthReportByOperationType.rpt", new AccAuthBsdReport
                {
                    Code = "AccAuthReportByOperationType",
                    Description = "AccAuthReportByOperationType",
                    MainEntity = typeof(AccAuthRptModelMaster).FullName,
                });

                // All seven calls pass the same two type arguments. AccAuthBsdReport carries the
                // Code, Description and MainEntity metadata, and AccAuthBsdReportFileStore is the
                // file store type tied to the .rpt name given as the first argument. As in the
                // calls around it, the Code is a literal string, so any code that looks this
                // report up must use "AccAuthReportByDelegatee" exactly.
                CrystalReportManager.ReportStore<AccAuthBsdReport, AccAuthBsdReportFileStore>("AccAuthReportByDelegatee.rpt", new AccAuthBsdReport
                {
                    Code = "AccAuthReportByDelegatee",
                    Description = "AccAuthReportByDelegatee",
                    MainEntity = typeof(AccAuthRptModelMaster).FullName,
                });
                // Like the reports before it, this one uses the same string for Code, Description
                // and file stem.
                CrystalReportManager.ReportStore<AccAuthBsdReport, AccAuthBsdReportFileStore>("AccAuthReportByBankSignatureDelegation.rpt", new AccAuthBsdReport
                {
                    Code = "AccAuthReportByBankSignatureDelegation",
                    Description = "AccAuthReportByBankSignatureDelegation",
                    MainEntity = typeof(AccAuthRptModelMaster).FullName,
                });

                // The two list reports bind to their own models, EmployeesRptModel and
                // AccountRptModel. The five grouped reports above all share AccAuthRptModelMaster.
                CrystalReportManager.ReportStore<AccAuthBsdReport, AccAuthBsdReportFileStore>("ListOfEmployees.rpt", new AccAuthBsdReport
                {
                    Code = EmployeesRptModel.REPORT_CODE_TEMPLATE,
                    Description = "List Of Employees",
                    MainEntity = typeof(EmployeesRptModel).FullName,
                });

                // This is the last registration inside the transaction lambda. Its Code comes from
                // the constant AccountRptModel.REPORT_CODE_TEMPLATE instead of a literal, as the
                // employee list's Code does from EmployeesRptModel. The stored Code therefore
                // always equals whatever that constant holds, and changing the constant changes
                // the Code written on the next run.
                CrystalReportManager.ReportStore<AccAuthBsdReport, AccAuthBsdReportFileStore>("ListOfAccounts.rpt", new AccAuthBsdReport
                {
                    Code = AccountRptModel.REPORT_CODE_TEMPLATE,
                    Description = "List Of Accounts",
                    MainEntity = typeof(AccountRptModel).FullName,
                });
                
            });
        }
    }
}
