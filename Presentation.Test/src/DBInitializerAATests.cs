/*
 * Seeds letter templates for UI test runs. When its UI-test hook runs, the initializer builds four
 * LetterUserTemplate objects. Each holds HTML fragments with [[...]] placeholders and a chain of
 * LetterTemplateDetail sections keyed by grouping names. All four go to the LetterUserTemplate
 * repository in a single Update call, made inside a callback handed to the session helper's
 * DoInTransaction. The data and example hooks are empty, so only InitDataUITest writes anything.
 * DependsOn names two other initializer types, and both services are fetched from IocContainer at
 * call time, so the container must be configured first.
 */
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.BL;
using MiroLin.Tech.BL.Modularity;
using System;
using System.Collections.Generic;

namespace Presentation.Test
{
    /// <summary>
    /// Implements IDBInitializer with no fields, so it carries no state between calls. Every call
    /// to InitDataUITest builds brand-new template objects rather than reusing earlier ones. The
    /// other two hooks are deliberately left as no-ops here, which means whatever runs this
    /// initializer gets data only through the UI-test hook. Adding seeding for normal or example
    /// runs means filling InitData or InitDataExample, not changing InitDataUITest.
    /// </summary>
    public class DBInitializerAATests : IDBInitializer
    {
        /// <summary>
        /// Names DBInitializerAA from the business-layer modularity namespace and
        /// DBInitializerGSTests as the types this initializer depends on. The expression-bodied
        /// getter allocates a new two-element array on every read, so callers cannot mutate a
        /// shared list. Adding a prerequisite means appending another typeof entry here. The array
        /// order is simply the order written; nothing in this class relies on it.
        /// </summary>
        public IEnumerable<Type> DependsOn => new Type[] { typeof(BRADEREX.AccAuthorization.BL.Modularity.DBInitializerAA),typeof(DBInitializerGSTests) };

        /// <summary>
        /// Receives the previous metadata version string but never reads it, so passing null, an
        /// empty string or any version has the same effect: nothing is written. Version-dependent
        /// upgrade seeding for these templates would have to be added in this body.
        /// </summary>
        public void InitData(string prevMetaDataVersion)
        {
        }

        /// <summary>
        /// Left empty, so example-data runs add no letter templates from this class. Only the
        /// UI-test hook below creates the four templates.
        /// </summary>
        public void InitDataExample()
        {
        }

        /// <summary>
        /// Produces its result purely as a side effect: it resolves two services, builds four fully
        /// populated templates inside the transaction callback, and passes them together to the
        /// repository's Update. Nothing here queries for templates that already exist with the same
        /// Description, so running the method twice submits the same four descriptions again.
        /// Whether that adds or replaces rows depends entirely on the repository's Update. The
        /// method returns nothing and has no parameters, so all template content is fixed in code.
        /// </summary>
        public void InitDataUITest()
        {
      
            // The session helper is resolved from the container before any work starts, so a
            // missing registration fails here, before a transaction is opened. It is used only
            // once, to wrap the whole build-and-save step in DoInTransaction.
            ISessionHelper sessionHelper = IocContainer.Get<ISessionHelper>();
            // Resolves the repository for LetterUserTemplate with an int key type. It is captured
            // by the lambda below and used for the single Update at the end. The repository is
            // fetched outside the transaction callback, so the same instance serves the write
            // inside it.
            IRepository<LetterUserTemplate, int> letterTmpl = IocContainer.Get<IRepository<LetterUserTemplate, int>>();

            // Everything the templates need is built inside this callback, and the only write is
            // the Update call at its end. Construction and saving therefore sit together in the
            // unit of work that DoInTransaction provides. If building any template threw, the
            // Update would never be reached and none of the four would be submitted. The lambda
            // closes over letterTmpl; it neither takes nor returns a value.
            sessionHelper.DoInTransaction(() =>
            {
                // The first template is the simplest, a delegation letter. Its detail chain is two
                // levels deep: grouping "OperationType" renders [[Operations]], and its nested
                // Detail groups by "Signature" and renders [[Signature]]. The verbatim @ strings
                // use single-quoted HTML attributes so they need no escaping. Labels carry class
                // header-field, general-field, detail-field or footer-field, a data-property-name,
                // and data-is-group where the value is a collection, such as
                // [[Accounts.AccLocal]]. The page footer is a plain string with \r\n and escaped
                // \"100\", and is the only one of the four that fills in company and
                // [[DelegateesGrouped]] fields. Both start pages are 1.
                LetterUserTemplate letterUserTemplate =new LetterUserTemplate
                {
                    Description = "SGHOLDING LET",
                    HeaderTemplateContent =
                    @"

<table border='0' height='200' width='1000'><tbody></tbody><colgroup><col valign='top' width='500' /><col valign='top' width='500' /></colgroup><tbody><tr><td><p><span>Lettre avec A/R N°1A 063&nbsp;086&nbsp;6720 4</span></p>
<p><label class='header-field' data-property-name='CompanyLogo'></label></p>

</td>
<td></td>
</tr>
<tr><td><p><label class='header-field' data-property-name='CompanyDescription'><strong>[[CompanyDescription]]</strong></label></p>
<p><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></p>
<p><label class='header-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label></p>
<p><label class='header-field' data-property-name='CompanyZip'>[[CompanyZip]] </label><label class='header-field' data-property-name='CompanyCity'>[[CompanyCity]]</label><label class='header-field' data-property-name='CompanyAddressLine1'></label></p>
<p>Contact: <label class='header-field' data-property-name='CompanyContactTitle'>[[CompanyContactTitle]]</label><label class='header-field' data-property-name='CompanyContactSuffix'>[[CompanyContactSuffix]]</label><label class='header-field' data-property-name='CompanyContactLastName'>[[CompanyContactLastName]]</label> </p>
<p><label class='header-field' data-property-name='CompanyContactDepartment'>[[CompanyContactDepartment]]</label><label class='header-field' data-property-name='CompanyDescription'></label></p>
<p>Tel. <label class='header-field' data-property-name='CompanyContactPhone'>[[CompanyContactPhone]]</label><br />
<label class='header-field' data-property-name='CompanyContactNetAdress'>[[CompanyContactNetAdress]]</label></p>
</td>
<td><br />
<br />
<br />
<p><br />
</p>
</td>
</tr>
</tbody></table>
<table border='0' height='230' width='946'><tbody><tr><td><br />
</td>
<td></td>
</tr>
<tr><td><p><label class='header-field' data-property-name='CompanyDescription'><strong>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; <br />
</strong></label></p>
<br />
<p><br />
</p>
<p><label class='header-field' data-property-name='CompanyCity'></label></p>
<p><label class='header-field' data-property-name='CompanyCity'></label></p>
<p><br />
</p>
</td>
<td><p><label class='header-field' data-property-name='BranchBankDescription'><strong>[[BranchBankDescription]]</strong></label></p>
<p>Attn: <label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label><label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='BranchContactLastName'>[[BranchContactLastName]]</label><label class='header-field' data-property-name='BranchBankDescription'><strong></strong></label></p>
<p><label class='header-field' data-property-name='BranchAddressLine1'>[[BranchAddressLine1]]</label></p>
<p><label class='header-field' data-property-name='BranchAddressLine2'>[[BranchAddressLine2]]</label></p>
<p><label class='header-field' data-property-name='BranchZip'>[[BranchZip]]</label><label class='header-field' data-property-name='BranchCity'>[[BranchCity]]</label><br />
</p>
</td>
</tr>
</tbody></table>
<p><label class='header-field' data-property-name='CompanyCity'></label></p>
<p><br />
</p>

",
                    GeneralInfoTemplateContent =

                      @"

<p><label class='general-field' data-property-name='CompanyCity'>Paris la Défense, le </label><label class='general-field' data-property-name='SystemDate'>[[SystemDate]]</label></p>
<p></p>
<p><label class='header-field' data-property-name='CompanyLogo'><br type='_moz' /><strong><span style='text-decoration:underline;'>N° de compte principale&nbsp;</span> :&nbsp; </strong></label><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.AccLocal]]</label></p>
<p><strong><span style='text-decoration:underline;'>N° de compte&nbsp;titres associé&nbsp;:</span></strong><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.SubAccounts]]</label><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'></label></p>
<p><label class='general-field' data-is-group='data-is-group' data-property-name='Accounts'></label></p>
<br type='_moz' /><p><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'></label></p>
<p></p>
<br />
<p><label class='header-field' data-property-name='BranchContactTitle'>Monsieur, </label></p>
<p><label class='header-field' data-property-name='BranchContactTitle'></label>Je&nbsp;soussigné, <label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList]]</label>, Président du Conseil d'Administration de la société&nbsp;&nbsp; de la Société <label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] par décision du Conseil d'Administration, et ayant à ce titre les pouvoirs les plus étendus avec faculté de substituer partiellement, délègue à :</label></p>
<p></p>
<p><span style='text-decoration:underline;'>liste des personnes:</span></p>
<p><label class='general-field' data-property-name='DelegateesGrouped'>[[DelegateesGrouped]]</label></p>
<p><label class='general-field' data-property-name='DelegateesGrouped'></label></p>
<p><label class='general-field' data-property-name='DelegateesGrouped'></label></p>
<p><label class='general-field' data-property-name='DelegateesGrouped'><span style='text-decoration:underline;'>Avec la signature conjointe d'un autre Fondé de Pouvoirs, tous pouvoirs pour signer</span> :</label></p>
<p><label class='general-field' data-property-name='DelegateesGrouped'></label></p>
<br />

                                                ",
                    DtTmpl = new LetterTemplateDetail
                    {TemplateContentGrouping = "OperationType",
                       DetailTemplateContent= @"

                        <p style='margin-left:50px;'><label class='detail-field' data-property-name='Operations'><strong>[[Operations]]</strong></label>&nbsp;</p>
                        <p style='margin-left:50px;'></p>

",
                Detail= new LetterTemplateDetail
                {TemplateContentGrouping="Signature",
                DetailTemplateContent=@"


                            <p style='margin-left:30px;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Signature'>[[Signature]]</label></p>
                            <p style='margin-left:30px;'><span style='text-decoration:underline;'></span></p>
                            <p></p>


"
                }, },
                    FooterTemplateContent = @"
<p style='margin-left:50px;'><span style='text-decoration:underline;'><strong>Attention</strong></span> : <strong>Seul des achats/ventes des bons à moyen terme négociable ( BMTN) sont pour le compte titre </strong></p>
<p style='margin-left:50px;'><strong>Ordres de transfert électronique pour des opérations internes au Groupe en Euro </strong>: </p>
<p style='margin-left:50px;'>Les ordres de transferts électroniques pour des virements de trésorerie en Euro pourront être réalisés par la signature électronique d’un détenteur d’un certificat personnel Swift. Les noms des signataires électroniques figurent dans l’Annexe 5.2.2&nbsp;: FILEACT SERVICES du contrat SwiftNet en vigueur entre la société et votre établissement.</p>
<p style='margin-left:50px;'><strong>ATTN&nbsp;</strong>: Toute modification du contrat SwiftNet pour permettre des paiements de tiers nécessite l’approbation du mandataire d’Exemplia Holding SA.</p>
<p></p>
<p>Vous voudrez bien , pour la bonne forme, accuser réception de la présente à l'attention de&nbsp; Monsieur&nbsp; <label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]],&nbsp;[[Delegators.EmployeePosition]]</label> à l’adresse figurant dans l’en tête de cette lettre.</p>
<p></p>
<p>Dans cette attente, nous vous prions d’agréer, Monsieur, l’expression de nos salutations distinguées.</p>
<p><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]],&nbsp;[[Delegators.EmployeePosition]] </label></p>
",


                    PageHeaderTemplateContent =
                      "<table border='0' height='40' width='1000'><tbody></tbody>\r\n                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>\r\n                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                    PageHeaderStartPage = 1,

                    PageFooterTemplateContent =
                      "<table border='0' height=\"100\" width='1000'><tbody></tbody>\r\n                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>\r\n                                                <tbody><tr>\r\n                <td width='30%'><p style='margin-bottom:0px;padding-right:0px;padding-left:0px;'><label class='header-field' data-property-name='CompanyDescription'>\r\n                        <strong>[[CompanyDescription]]</strong></label> </p>\r\n                    <p style='margin-bottom:0px;padding-right:0px;padding-left:0px;'><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></p>\r\n                </td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr>\r\n            <tr><td width='30%'></td><td width='40%' style='text-align:center;'><p style='margin-bottom:0px;padding-right:0px;padding-left:0px;'>\r\n                    <label class='footer-field' data-is-group='data-is-group' data-property-name='DelegateesGrouped'>[[DelegateesGrouped]]</label></p></td>\r\n                <td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                    PageFooterStartPage = 1
                };
                // The second template reuses the same header layout, minus the first template's
                // reference paragraph. Its general section adds [[CompanyCapital]] and
                // [[CompanyIdentifierCode]], plus president sub-fields such as
                // [[CompanyPresidentList.CompanyPresidentFirstName]]. Its detail chain is the
                // deepest of the four, three levels. The outer level groups by
                // "LimitRange;Currency", a semicolon-separated list of two keys, and prints
                // account, [[Operations]], [[LimitMin]], [[LimitMax]], [[CurrencyCode]] and the
                // amounts in words. Under it comes "Signature", then "EmployeeGroup" printing
                // [[EmployeeGroup]]. The page footer is an empty three-column table of height 20.
                LetterUserTemplate letterUserTemplate1 = new LetterUserTemplate
                {
                    Description = "Sc 02 SOC GENERALE (LIST A et LIST B)",
                    HeaderTemplateContent =
                          @"

                                <table border='0' height='200' width='1000'><tbody></tbody><colgroup><col valign='top' width='500' /><col valign='top' width='500' /></colgroup><tbody><tr><td>
                                </td>
                                <td></td>
                                </tr>
                                <tr><td><p><label class='header-field' data-property-name='CompanyDescription'><strong>[[CompanyDescription]]</strong></label></p>
                                <p><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></p>
                                <p><label class='header-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label></p>
                                <p><label class='header-field' data-property-name='CompanyZip'>[[CompanyZip]] </label><label class='header-field' data-property-name='CompanyCity'>[[CompanyCity]]</label><label class='header-field' data-property-name='CompanyAddressLine1'></label></p>
                                <p>Contact: <label class='header-field' data-property-name='CompanyContactTitle'>[[CompanyContactTitle]]</label><label class='header-field' data-property-name='CompanyContactSuffix'>[[CompanyContactSuffix]]</label><label class='header-field' data-property-name='CompanyContactLastName'>[[CompanyContactLastName]]</label> </p>
                                <p><label class='header-field' data-property-name='CompanyContactDepartment'>[[CompanyContactDepartment]]</label><label class='header-field' data-property-name='CompanyDescription'></label></p>
                                <p>Tel. <label class='header-field' data-property-name='CompanyContactPhone'>[[CompanyContactPhone]]</label><br />
                                <label class='header-field' data-property-name='CompanyContactNetAdress'>[[CompanyContactNetAdress]]</label></p>
                                </td>
                                <td><br />
                                <br />

                                <br />
                                <p><br />
                                </p>
                                </td>
                                </tr>
                                </tbody></table>
                                <table border='0' height='230' width='946'><tbody><tr><td><br />
                                </td>
                                <td></td>
                                </tr>
                                <tr><td><p><label class='header-field' data-property-name='CompanyDescription'><strong>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; <br />
                                </strong></label></p>
                                <br />
                                <p><br />
                                </p>
                                <p><label class='header-field' data-property-name='CompanyCity'></label></p>
                                <p><label class='header-field' data-property-name='CompanyCity'></label></p>
                                <p><br />
                                </p>
                                </td>
                                <td><p><label class='header-field' data-property-name='BranchBankDescription'><strong>[[BranchBankDescription]]</strong></label></p>
                                <p>Attn: <label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label><label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='BranchContactLastName'>[[BranchContactLastName]]</label><label class='header-field' data-property-name='BranchBankDescription'><strong></strong></label></p>
                                <p><label class='header-field' data-property-name='BranchAddressLine1'>[[BranchAddressLine1]]</label></p>
                                <p><label class='header-field' data-property-name='BranchAddressLine2'>[[BranchAddressLine2]]</label></p>
                                <p><label class='header-field' data-property-name='BranchZip'>[[BranchZip]]</label><label class='header-field' data-property-name='BranchCity'>[[BranchCity]]</label><br />
                                </p>
                                </td>
                                </tr>
                                </tbody></table>
                                <p><label class='header-field' data-property-name='CompanyCity'></label></p>
                                <p><br />
                                </p>

                                ",
                    GeneralInfoTemplateContent =

                        @"


                        <p><label class='general-field' data-property-name='CompanyCity'>[[CompanyCity]], le </label><label class='general-field' data-property-name='SystemDate'>[[SystemDate]]</label></p>
                        <p></p>
                        <tr><td><p><span style='color:#000000;font-size:small;'><strong>Objet: Fonctionnement des comptes TELMERIO S.C.S.: Compte №</strong></span><label class='header-field' data-property-name='CompanyLogo'><br type='_moz' /></label></p>
                        <br type='_moz' /></td>
                        <td><p><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.AccLocal]]</label></p></td>
                        </tr>
                        </p>
                        <br />

                                             <p><label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label>,</p><br />
                                             <p>Nous soussignés, <label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]] et </label>, agissant en qualité de mandataires du Gérant, <label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList.CompanyPresidentFirstName]] [[CompanyPresidentList.CompanyPresidentLastName]], [[CompanyPresidentList.CompanyPresidentPosition]]</label> de la Société <label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] </label></p>
                                             <p>au capital de&nbsp;<label class='general-field' data-property-name='CompanyCapital'>[[CompanyCapital]]</label> et ayant pour numéro unique d’identification&nbsp;<label class='general-field' data-property-name='CompanyIdentifierCode'>[[CompanyIdentifierCode]]</label> et ayant son siège social au <label class='general-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label>;&nbsp; <label class='general-field' data-property-name='CompanyZip'>[[CompanyZip]]</label><label class='general-field' data-property-name='CompanyCity'> [[CompanyCity]]</label>, autorisons&nbsp;: </p>
                                             <p><span style='text-decoration:underline;'>liste des personnes:</span></p>
                                             <p><label class='general-field' data-property-name='DelegateesGrouped'>[[DelegateesGrouped]]</label></p>

                                             <br />

",
                    DtTmpl = new LetterTemplateDetail
                    {TemplateContentGrouping = "LimitRange;Currency",
                      DetailTemplateContent = @"<p style='margin-left:30px;'><span style='text-decoration:underline;' > Pour les comptes:</span></p><p style='margin-left:30px;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.AccLocal]]</label></p>
                        <p style='margin-left:50px;'> <label class='detail-field' data-property-name='Operations'><strong>[[Operations]]</strong></label> pour le montant de <label class='detail-field' data-property-name='LimitMin'><strong>[[LimitMin]] </strong></label> jusqu'à <label class='detail-field' data-property-name='LimitMax'><strong>[[LimitMax]] </strong></label><label class='detail-field' data-property-name='CurrencyCode'><strong>[[CurrencyCode]]</strong></label></p>
                        <p style='margin-left:50px;'> ( de <label class='detail-field' data-property-name='LimitMinInWords'><strong>[[LimitMinInWords]] </strong></label> jusqu'à <label class='detail-field' data-property-name='LimitMaxInWords'><strong>[[LimitMaxInWords]]</strong></label>)</p>"
                    ,
                Detail = new LetterTemplateDetail
                {TemplateContentGrouping = "Signature",
                 DetailTemplateContent = "<p style='margin-left:30px;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Signature'>[[Signature]]</label><p style='margin-left:30px;'><span style='text-decoration:underline;' ></span></p></p>",
                Detail=new LetterTemplateDetail
                {TemplateContentGrouping="EmployeeGroup",
                DetailTemplateContent="<p style='margin-left:50px;'> <label class='detail-field' data-property-name='EmployeeGroup'><strong>[[EmployeeGroup]] </strong></label></p><br />"
                } }
                    },
                    FooterTemplateContent =
                        @"<p></p><p></p><p>Pour la bonne forme, veuillez nous signaler par écrit le bon déroulement de notre demande à l’attention de  <label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]],&nbsp;[[Delegators.EmployeePosition]]</label> à l’adresse qui figure ci-dessus.</p><p></p>
                                          <p>Nous vous prions d’agréer, <label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label>, l’expression de nos salutations distinguées.</p>
                                          <p><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]],&nbsp;[[Delegators.EmployeePosition]] </label></p>",

                    PageHeaderTemplateContent =
                      "<table border='0' height='40' width='1000'><tbody></tbody>\r\n                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>\r\n                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                    PageHeaderStartPage = 1,

                    PageFooterTemplateContent =
                      "<table border='0' height=\"20\" width='1000'><tbody></tbody>\r\n                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>\r\n                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                    PageFooterStartPage = 1
                };
                // The third template shares the second's header and general text, but drops the
                // delegatee list paragraph from the general section. Its outer detail groups by
                // four keys written as "LimitRange;Currency;Signature;OperationType". It renders
                // [[Signature]], the account branch and number fields, [[Operation]], the limit
                // range with currency, the amounts in words, and a cheque-limit sentence that
                // repeats [[LimitMax]] and [[CurrencyCode]]. The nested Detail groups by "Account"
                // and lists [[Accounts.AccLocal]] [[Accounts.AccDescription]] and delegatee names.
                // Its footer pulls [[Accounts.BranchDescription]] from a header-field label.
                LetterUserTemplate letterUserTemplate2 = new LetterUserTemplate
                {
                    Description = "Sc 06 BNP PRV (108821-24)",
                    HeaderTemplateContent =
                          @"

                                <table border='0' height='200' width='1000'><tbody></tbody><colgroup><col valign='top' width='500' /><col valign='top' width='500' /></colgroup><tbody><tr><td>
                                </td>
                                <td></td>
                                </tr>
                                <tr><td><p><label class='header-field' data-property-name='CompanyDescription'><strong>[[CompanyDescription]]</strong></label></p>
                                <p><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></p>
                                <p><label class='header-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label></p>
                                <p><label class='header-field' data-property-name='CompanyZip'>[[CompanyZip]] </label><label class='header-field' data-property-name='CompanyCity'>[[CompanyCity]]</label><label class='header-field' data-property-name='CompanyAddressLine1'></label></p>
                                <p>Contact: <label class='header-field' data-property-name='CompanyContactTitle'>[[CompanyContactTitle]]</label><label class='header-field' data-property-name='CompanyContactSuffix'>[[CompanyContactSuffix]]</label><label class='header-field' data-property-name='CompanyContactLastName'>[[CompanyContactLastName]]</label> </p>
                                <p><label class='header-field' data-property-name='CompanyContactDepartment'>[[CompanyContactDepartment]]</label><label class='header-field' data-property-name='CompanyDescription'></label></p>
                                <p>Tel. <label class='header-field' data-property-name='CompanyContactPhone'>[[CompanyContactPhone]]</label><br />
                                <label class='header-field' data-property-name='CompanyContactNetAdress'>[[CompanyContactNetAdress]]</label></p>
                                </td>
                                <td><br />
                                <br />

                                <br />
                                <p><br />
                                </p>
                                </td>
                                </tr>
                                </tbody></table>
                                <table border='0' height='230' width='946'><tbody><tr><td><br />
                                </td>
                                <td></td>
                                </tr>
                                <tr><td><p><label class='header-field' data-property-name='CompanyDescription'><strong>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; <br />
                                </strong></label></p>
                                <br />
                                <p><br />
                                </p>
                                <p><label class='header-field' data-property-name='CompanyCity'></label></p>
                                <p><label class='header-field' data-property-name='CompanyCity'></label></p>
                                <p><br />
                                </p>
                                </td>
                                <td><p><label class='header-field' data-property-name='BranchBankDescription'><strong>[[BranchBankDescription]]</strong></label></p>
                                <p>Attn: <label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label><label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='BranchContactLastName'>[[BranchContactLastName]]</label><label class='header-field' data-property-name='BranchBankDescription'><strong></strong></label></p>
                                <p><label class='header-field' data-property-name='BranchAddressLine1'>[[BranchAddressLine1]]</label></p>
                                <p><label class='header-field' data-property-name='BranchAddressLine2'>[[BranchAddressLine2]]</label></p>
                                <p><label class='header-field' data-property-name='BranchZip'>[[BranchZip]]</label><label class='header-field' data-property-name='BranchCity'>[[BranchCity]]</label><br />
                                </p>
                                </td>
                                </tr>
                                </tbody></table>
                                <p><label class='header-field' data-property-name='CompanyCity'></label></p>
                                <p><br />
                                </p>

                                ",
                    GeneralInfoTemplateContent =

                        @"


                        <p><label class='general-field' data-property-name='CompanyCity'>[[CompanyCity]], le </label><label class='general-field' data-property-name='SystemDate'>[[SystemDate]]</label></p>
                        <p></p>
                        <tr><td><p><span style='color:#000000;font-size:small;'><strong>Objet: Fonctionnement des comptes TELMERIO S.C.S.: Compte №</strong></span><label class='header-field' data-property-name='CompanyLogo'><br type='_moz' /></label></p>
                        <br type='_moz' /></td>
                        <td><p><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.AccLocal]]</label></p></td>
                        </tr>
                        </p>
                        <br />

                                             <p><label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label>,</p><br />
                                             <p>Nous soussignés, <label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]] et </label>, agissant en qualité de mandataires du Gérant, <label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList.CompanyPresidentFirstName]] [[CompanyPresidentList.CompanyPresidentLastName]], [[CompanyPresidentList.CompanyPresidentPosition]]</label> de la Société <label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] </label></p>
                                             <p>au capital de&nbsp;<label class='general-field' data-property-name='CompanyCapital'>[[CompanyCapital]]</label> et ayant pour numéro unique d’identification&nbsp;<label class='general-field' data-property-name='CompanyIdentifierCode'>[[CompanyIdentifierCode]]</label> et ayant son siège social au <label class='general-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label>;&nbsp; <label class='general-field' data-property-name='CompanyZip'>[[CompanyZip]]</label><label class='general-field' data-property-name='CompanyCity'> [[CompanyCity]]</label>, autorisons&nbsp;: </p>

                                             <br />

                                                ",
                    DtTmpl = new LetterTemplateDetail
                    {TemplateContentGrouping = "LimitRange;Currency;Signature;OperationType",
                DetailTemplateContent=@"

<label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'></label><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'></label><p style='margin-left:30px;'><label class='detail-field' data-property-name='Signature'><strong>[[Signature]]</strong></label> dont les spécimens de signature et les copies des pièces d’identité sont ci-joints, à effectuer sur les comptes de ladite société ouverts à la <label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.BranchDescription]]</label>- <label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.BranchAddressLine1]]</label><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'></label>sous les numéros <label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'><strong>[[Accounts.AccLocal]]</strong></label><strong></strong><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'></label></p>
<p style='margin-left:50px;'>à <label class='detail-field' data-property-name='Operation'><strong>[[Operation]]</strong></label> pour le montant de <label class='detail-field' data-property-name='LimitMin'><strong>[[LimitMin]]</strong></label><label class='detail-field' data-property-name='LimitMin'><strong></strong></label> jusqu'à <label class='detail-field' data-property-name='LimitMax'><strong>[[LimitMax]]</strong></label><label class='detail-field' data-property-name='LimitMax'><strong></strong></label><label class='detail-field' data-property-name='CurrencyCode'><strong>&nbsp; [[CurrencyCode]]</strong></label></p>
<p style='margin-left:50px;'>( de <label class='detail-field' data-property-name='LimitMinInWords'>[[LimitMinInWords]] </label> jusqu'à <label class='detail-field' data-property-name='LimitMaxInWords'>[[LimitMaxInWords]]</label>)</p>
<p style='margin-left:50px;'>&nbsp;(Pour tout chèque d’un montant supérieur à <label class='detail-field' data-property-name='LimitMax'><strong>[[LimitMax]]</strong></label><label class='detail-field' data-property-name='CurrencyCode'><strong>&nbsp; [[CurrencyCode]]</strong></label>, notre accord préalable doit être obtenu).</p>
<p style='margin-left:30px;'></p>


",
                Detail = new LetterTemplateDetail
                {TemplateContentGrouping="Account",
                DetailTemplateContent=@"

<p><strong>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; <span style='text-decoration:underline;'>Pour les comptes:</span></strong></p>
<p><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; [[Accounts.AccLocal]] [[Accounts.AccDescription]]</label><strong><span style='text-decoration:underline;'></span></strong></p>
<p><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; [[Delegatees.FirstName]] [[Delegatees.LastName]]</label><strong><span style='text-decoration:underline;'></span></strong></p>
<p></p>
<p style='margin-left:30px;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'></label></p>
<p style='margin-left:30px;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'></label></p>



"
                } },
                    FooterTemplateContent =
                        @"<p></p><p>La présente procuration pour l’exécution de laquelle les mandataires ne pourront pas se substituer un tiers prend effet à compter de sa signature et demeure valable jusqu’à réception par la <label class='header-field' data-property-name='Accounts'> [[Accounts.BranchDescription]]</label>, de la notification écrite et datée de sa révocation expresse.</p>
                                            <p>Pour la bonne forme, veuillez nous signaler par écrit le bon déroulement de notre demande à l’attention de  <label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]],&nbsp;[[Delegators.EmployeePosition]]</label> à l’adresse qui figure ci-dessus.</p><p></p>
                                          <p>Nous vous prions d’agréer, <label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label>, l’expression de nos salutations distinguées.</p>
                                          <p><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]],&nbsp;[[Delegators.EmployeePosition]] </label></p>",

                    PageHeaderTemplateContent =
                      "<table border='0' height='40' width='1000'><tbody></tbody>\r\n                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>\r\n                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                    PageHeaderStartPage = 1,

                    PageFooterTemplateContent =
                      "<table border='0' height=\"20\" width='1000'><tbody></tbody>\r\n                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>\r\n                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                    PageFooterStartPage = 1
                };
                // The fourth template has a single detail level with no nested Detail. That level
                // groups by five keys,
                // "EmployeeGroup;LimitRange;Currency;Signature;OperationType", so grouping on
                // employee group sits in the same list rather than in a child section as in the
                // second template. Its detail prints delegatee last and first names, then
                // [[Signature]], the branch description and both address lines, the account
                // number, [[Operation]] and the limit range with currency and words. The footer
                // differs from the third only in its closing legal sentence; the page header and
                // page footer strings are the same.
                LetterUserTemplate letterUserTemplate3 = new LetterUserTemplate
                {
                    Description = "Sc 03 BNP Gien (10726750)",
                    HeaderTemplateContent =
                          @"

                                <table border='0' height='200' width='1000'><tbody></tbody><colgroup><col valign='top' width='500' /><col valign='top' width='500' /></colgroup><tbody><tr><td>
                                </td>
                                <td></td>
                                </tr>
                                <tr><td><p><label class='header-field' data-property-name='CompanyDescription'><strong>[[CompanyDescription]]</strong></label></p>
                                <p><label class='header-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label></p>
                                <p><label class='header-field' data-property-name='CompanyAddressLine2'>[[CompanyAddressLine2]]</label></p>
                                <p><label class='header-field' data-property-name='CompanyZip'>[[CompanyZip]] </label><label class='header-field' data-property-name='CompanyCity'>[[CompanyCity]]</label><label class='header-field' data-property-name='CompanyAddressLine1'></label></p>
                                <p>Contact: <label class='header-field' data-property-name='CompanyContactTitle'>[[CompanyContactTitle]]</label><label class='header-field' data-property-name='CompanyContactSuffix'>[[CompanyContactSuffix]]</label><label class='header-field' data-property-name='CompanyContactLastName'>[[CompanyContactLastName]]</label> </p>
                                <p><label class='header-field' data-property-name='CompanyContactDepartment'>[[CompanyContactDepartment]]</label><label class='header-field' data-property-name='CompanyDescription'></label></p>
                                <p>Tel. <label class='header-field' data-property-name='CompanyContactPhone'>[[CompanyContactPhone]]</label><br />
                                <label class='header-field' data-property-name='CompanyContactNetAdress'>[[CompanyContactNetAdress]]</label></p>
                                </td>
                                <td><br />
                                <br />

                                <br />
                                <p><br />
                                </p>
                                </td>
                                </tr>
                                </tbody></table>
                                <table border='0' height='230' width='946'><tbody><tr><td><br />
                                </td>
                                <td></td>
                                </tr>
                                <tr><td><p><label class='header-field' data-property-name='CompanyDescription'><strong>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; <br />
                                </strong></label></p>
                                <br />
                                <p><br />
                                </p>
                                <p><label class='header-field' data-property-name='CompanyCity'></label></p>
                                <p><label class='header-field' data-property-name='CompanyCity'></label></p>
                                <p><br />
                                </p>
                                </td>
                                <td><p><label class='header-field' data-property-name='BranchBankDescription'><strong>[[BranchBankDescription]]</strong></label></p>
                                <p>Attn: <label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label><label class='header-field' data-property-name='BranchContactFirstName'>[[BranchContactFirstName]] </label><label class='header-field' data-property-name='BranchContactLastName'>[[BranchContactLastName]]</label><label class='header-field' data-property-name='BranchBankDescription'><strong></strong></label></p>
                                <p><label class='header-field' data-property-name='BranchAddressLine1'>[[BranchAddressLine1]]</label></p>
                                <p><label class='header-field' data-property-name='BranchAddressLine2'>[[BranchAddressLine2]]</label></p>
                                <p><label class='header-field' data-property-name='BranchZip'>[[BranchZip]]</label><label class='header-field' data-property-name='BranchCity'>[[BranchCity]]</label><br />
                                </p>
                                </td>
                                </tr>
                                </tbody></table>
                                <p><label class='header-field' data-property-name='CompanyCity'></label></p>
                                <p><br />
                                </p>

                                ",
                    GeneralInfoTemplateContent =

                      @"

                        <p><label class='general-field' data-property-name='CompanyCity'>[[CompanyCity]], le </label><label class='general-field' data-property-name='SystemDate'>[[SystemDate]]</label></p>
                        <p></p>
                        <tr><td><p><span style='color:#000000;font-size:small;'><strong>Objet: Fonctionnement des comptes TELMERIO S.C.S.: Compte №</strong></span><label class='header-field' data-property-name='CompanyLogo'><br type='_moz' /></label></p>
                        <br type='_moz' /></td>
                        <td><p><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.AccLocal]]</label></p></td>
                        </tr>
                        </p>
                        <br />

                                             <p><label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label>,</p><br />
                                             <p>Nous soussignés, <label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]] et </label>, agissant en qualité de mandataires du Gérant, <label class='general-field' data-is-group='data-is-group' data-property-name='CompanyPresidentList'>[[CompanyPresidentList.CompanyPresidentFirstName]] [[CompanyPresidentList.CompanyPresidentLastName]], [[CompanyPresidentList.CompanyPresidentPosition]]</label> de la Société <label class='general-field' data-property-name='CompanyDescription'>[[CompanyDescription]] </label></p>
                                             <p>au capital de&nbsp;<label class='general-field' data-property-name='CompanyCapital'>[[CompanyCapital]]</label> et ayant pour numéro unique d’identification&nbsp;<label class='general-field' data-property-name='CompanyIdentifierCode'>[[CompanyIdentifierCode]]</label> et ayant son siège social au <label class='general-field' data-property-name='CompanyAddressLine1'>[[CompanyAddressLine1]]</label>;&nbsp; <label class='general-field' data-property-name='CompanyZip'>[[CompanyZip]]</label><label class='general-field' data-property-name='CompanyCity'> [[CompanyCity]]</label>, autorisons&nbsp;: </p>

                                             <br />

                                                ",
                    DtTmpl = new LetterTemplateDetail
                    {TemplateContentGrouping = "EmployeeGroup;LimitRange;Currency;Signature;OperationType",
                DetailTemplateContent=@"

<label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'></label><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'></label><p style='margin-left:30px;'><label class='detail-field' data-property-name='Signature'><strong></strong></label></p>
<p style='margin-left:30px;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'></label><p><label class='detail-field' data-is-group='data-is-grou' data-property-name='Delegatees'>[[Delegatees.LastName]] [[Delegatees.FirstName]]</label><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'></label><label class='detail-field' data-is-group='data-is-group' data-property-name='Delegatees'></label><label class='detail-field' data-property-name='Signature'><strong></strong></label></p>
<p style='margin-left:50px;'><label class='detail-field' data-property-name='Signature'><strong>[[Signature]]</strong></label> dont les signatures sont apposées sur la liste ci-jointe, à effectuer sur le compte de ladite société ouverte à la <label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.BranchDescription]]</label>- <label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.BranchAddressLine1]]</label>-&nbsp;<label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'>[[Accounts.BranchAddressLine2]]</label> sous le<strong> </strong>numéro <label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'><strong>[[Accounts.AccLocal]] </strong></label>à<strong> </strong><label class='detail-field' data-property-name='Operation'><strong>[[Operation]]</strong></label><strong> pour le montant de </strong><label class='detail-field' data-property-name='LimitMin'><strong>[[LimitMin]]</strong></label><label class='detail-field' data-property-name='LimitMin'><strong></strong></label><strong> jusqu'à </strong><label class='detail-field' data-property-name='LimitMax'><strong>[[LimitMax]]</strong></label><label class='detail-field' data-property-name='LimitMax'><strong></strong></label><label class='detail-field' data-property-name='CurrencyCode'><strong>&nbsp; [[CurrencyCode]] inclus</strong><strong><br />
</strong></label></p>
<p style='margin-left:50px;'><strong>( de </strong><label class='detail-field' data-property-name='LimitMinInWords'><strong>[[LimitMinInWords]] </strong></label><strong> jusqu'à </strong><label class='detail-field' data-property-name='LimitMaxInWords'><strong>[[LimitMaxInWords]]</strong></label><strong>)</strong></p>
<p style='margin-left:50px;'><br />
</p>
<p style='margin-left:30px;'></p>
<p style='margin-left:30px;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'><br />
</label><br />
</p>
<p style='margin-left:30px;'><label class='detail-field' data-is-group='data-is-group' data-property-name='Accounts'><br />
</label></p>
<br />


"
                },
                    FooterTemplateContent =
                        @"<p></p><p>La présente procuration pour l’exécution de laquelle les mandataires ne pourront pas se substituer un tiers prend effet à compter de sa signature et annule et remplace toutes autres procurations actuellement dans votre possession.</p>
                                            <p>Pour la bonne forme, veuillez nous signaler par écrit le bon déroulement de notre demande à l’attention de  <label class='general-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]],&nbsp;[[Delegators.EmployeePosition]]</label> à l’adresse qui figure ci-dessus.</p><p></p>
                                          <p>Nous vous prions d’agréer, <label class='header-field' data-property-name='BranchContactTitle'>[[BranchContactTitle]] </label>, l’expression de nos salutations distinguées.</p>
                                          <p><label class='footer-field' data-is-group='data-is-group' data-property-name='Delegators'>[[Delegators.FirstName]] [[Delegators.LastName]],&nbsp;[[Delegators.EmployeePosition]] </label></p>",

                    PageHeaderTemplateContent =
                      "<table border='0' height='40' width='1000'><tbody></tbody>\r\n                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>\r\n                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                    PageHeaderStartPage = 1,

                    PageFooterTemplateContent =
                      "<table border='0' height=\"20\" width='1000'><tbody></tbody>\r\n                                                <colgroup><col valign='top' width='300' /><col valign='top' width='400' /><col valign='top' width='300' /></colgroup>\r\n                                                <tbody><tr><td width='30%'></td><td width='40%' style='text-align:center;'></td><td width='30%' style='text-align:right;'></td></tr></tbody></table>",
                    PageFooterStartPage = 1
                };
                // All four templates are passed together as one array, in declaration order, to a
                // single Update call. This is the only write in the method; the local variables
                // exist only to feed this array. A new template must be added both as a local
                // object above and as an element here, or it is built but never saved.
                letterTmpl.Update(new[] { letterUserTemplate, letterUserTemplate1, letterUserTemplate2, letterUserTemplate3 });
            });
        }
    }
}
