/*
 * Builds the HTML text of a letter to a bank from an authorisation letter and a user template.
 * GetReportString first calls Init, which picks the company and branch and fills a
 * LetterGeneralInfo with distinct accounts, operations, delegatees, grouped delegatees and
 * delegators. Each template section is parsed, and every label carrying data-property-name is
 * filled by reflection from the section's data object. Detail sections are built by
 * ProcessDetails: delegations are grouped by the template's grouping fields, and each group
 * becomes a LetterDetailInfo whose group values are passed down to nested detail templates. The
 * fields _company, _branch and _generalInfo are set by Init and read by every later step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using HtmlAgilityPack;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.BL.UDF;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.AccAuthorization.BL.Letters
{
  /// <summary>
  /// An instance is tied to one letter; the company, branch and general info fields are filled by
  /// Init on each GetReportString call.
  /// </summary>
  public class LetterToBankModelByAccounts
  {
    private readonly AccAuthLetter _letter;
    private Company2Auth _company;
    private BankBranch _branch;
    private LetterGeneralInfo _generalInfo;

    /// <summary>
    /// Format string in which {0} becomes the alternation of the UDF prefixes; the doubled braces
    /// turn into literal quantifiers, so the pattern matches text such as [[BranchUDF(CODE1)]],
    /// with group 1 the prefix and group 2 the code.
    /// </summary>
    private const string UDF_FIELD_PATTERN = @"\[{{2}}({0})\((\w+)\)\]{{2}}";
    /// <summary>
    /// Prefixes that mark a property name as a user-defined field; IsUdfField matches them with
    /// StartsWith, and ParseCode joins them with '|' into the regex.
    /// </summary>
    private static readonly string[] _udfPrefixes = new[]
    {
      "CompanyUDF",
      "BranchUDF",
      "BranchContactUDF",
    };

    public LetterToBankModelByAccounts(AccAuthLetter letter)
    {
      _letter = letter;
    }

    /// <summary>
    /// When both authorisation lists are empty it returns early and the fields stay unset, so
    /// ProcessSection gets a null general info and leaves the header labels untouched.
    /// </summary>
    private void Init()
    {
      if (_letter.Authorisations.Count == 0 && _letter.CncAuthorisations.Count == 0)
      {
        //building report is not possible, report will not be shown
        return;
      }

      // Only the regular authorisations feed the general info lists, even when the first
      // delegation below comes from the cancellation list.
      var delegations = _letter.Authorisations;

      // First() cannot throw here, because the guard above ensures at least one of the two lists
      // has an item.
      AccAuth firstDelegation = _letter.Authorisations.FirstOrDefault() ?? _letter.CncAuthorisations.First();
      // The company comes from the owner of the first delegation's account, unless the letter's
      // rule names a company, which then takes precedence.
      int userCompanyId = firstDelegation.Account.Master.AccOwner.Id;
      if (_letter.ByRule?.Company != null)
        userCompanyId = _letter.ByRule.Company.Id;
      var companyRepository = IocContainer.Get<IRepository<Company2Auth, int>>();

      _company = companyRepository.Get(userCompanyId);
      if (_company == null)
      {
        // The message names the account owner even when the missing company id came from the rule.
        throw new FunctionalHoleException(string.Format(Cult.Inv(), SR.TemplateLetterNotShown, firstDelegation.Account.Master.AccOwner.Description));
      }

      // The branch follows the same order: the first account's branch, replaced by the rule's
      // branch if one is set.
      _branch = firstDelegation.Account.Master.Branch;
      if (_letter.ByRule?.Branch != null)
        _branch = _letter.ByRule.Branch;

      _generalInfo = new LetterGeneralInfo(
          company: _company,
          branch: _branch,
          letterNumber: _letter.Number,
          letterDescr: _letter.Description,
          letterCreationDate: _letter.CreationDate);

      //accounts + removing duplicates
      delegations.Select(delegation => delegation.Account).Distinct().ToList().ForEach(acc => _generalInfo.Accounts.Add(new AccountString(acc)));
      //operations + removing duplicates
      delegations.Select(delegation => delegation.OperationType).Distinct().ToList().ForEach(operation => _generalInfo.Operations.Add(operation.Description));
      //delegatees + removing duplicates
      var delegatees = delegations.Select(delegation => delegation.Delegatee).Distinct().ToList();
      // The distinct delegatee list is also used by the grouping step that follows: a named group
      // keeps only its employees that are delegatees here, while delegations without a group form
      // one entry with an empty description listing their delegatees without removing repeats.
      delegatees.ForEach(acc => _generalInfo.Delegatees.Add(new EmployeeString(acc)));

      //grouped delegatees
      delegations
        .Select(delegation => delegation.EmpGroup)
        .Distinct().ToList()
        .ForEach(gr => _generalInfo.DelegateesGrouped.Add(
          gr != null
            ? new EmployeeGroupedString(gr.Description,
                gr.Employees.Where(empl => delegatees.Exists(d => d.Id == empl.Id)))
            : new EmployeeGroupedString(string.Empty, delegations.Where(d => d.EmpGroup == null).Select(d => d.Delegatee))));

      //delegators
      var del = new List<Employee2Auth>();
      // Delegators of all delegations are gathered into one list first so that Distinct can drop
      // an employee who delegates on several authorisations.
      delegations.ForEach(delegation => delegation.Delegators.ToList().ForEach(del.Add));
      del.Distinct().ForEach(d =>
      {
        var empl = new EmployeeString(d);
        _generalInfo.Delegators.Add(empl);
      });
    }

    /// <summary>
    /// Group keys are dynamic, so reading a member the key lacks throws RuntimeBinderException;
    /// that case yields an empty string, and any other exception still propagates.
    /// </summary>
    private static string AssignValue(Func<string> source)
    {
      string value = string.Empty;
      try
      {
        //dynamic tring to access not existing member throws RuntimeBinderException 
        value = source();
      }
      catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) { /*nothing to do*/ }
      return value;
    }

    /// <summary>
    /// With no grouping fields no detail rows are produced. Otherwise GroupHelper groups the
    /// delegations, and each group key is a dynamic object whose members are read only after
    /// IsPropertyExist confirms them.
    /// </summary>
    private IEnumerable<LetterDetailInfo> GetDetailInfo(IEnumerable<AccAuth> delegations, IList<string> groupFields,
        IDictionary<LetterTemplateDetailGroupFields, string> groupFieldValues, CultureInfo cultureInfo)
    {
      var res = new List<LetterDetailInfo>();

      if (groupFields.Count == 0)
        return res;

      //grouping
      var groupped = groupFields.Contains("LimitMin") && groupFields.Contains("LimitMax")
          ? GroupHelper.GetGoupedDB(delegations.AsEnumerable(), groupFields, new List<string>() { "LimitMin", "LimitMax" })
          : GroupHelper.GetGoupedDB(delegations.AsEnumerable(), groupFields);

      foreach (var grp in groupped)
      {
        // Projects each delegation to the members the row needs, so the distinct lists below are
        // taken over those values.
        var tempCollection = grp.Value.Select(accAuth => new
        {
          Delegatee = accAuth.Delegatee,
          Account = accAuth.Account,
          OperationType = accAuth.OperationType,
          SignatureType = accAuth.Signature,
          EmpGroup = accAuth.EmpGroup
        }).ToList();
        // Delegatees are deduplicated and ordered by the last name of their contact person, which
        // fixes the order they appear in within the row.
        var delegates = tempCollection.Select(deleg => deleg.Delegatee).Distinct().OrderBy(d => d.Master.Contact.Person.Last).ToList();
        var accounts = tempCollection.Select(deleg => deleg.Account).Distinct().ToList();
        var operations = tempCollection.Select(deleg => deleg.OperationType).Distinct().ToList();
        var signTypes = tempCollection.Select(deleg => deleg.SignatureType).Distinct().ToList();

        // AccAuthDataset keeps the group's own delegations so a nested detail template can regroup
        // just this subset.
        var detInfo = new LetterDetailInfo(_company, _branch, _letter.Number, _letter.Description, _letter.CreationDate)
        {
          AccAuthDataset = grp.Value.Select(x => x).ToList()
        };

        // Values from the parent level are copied in so that a field this group leaves empty can
        // fall back to the parent's value in AssignGroupFieldValue.
        if (groupFieldValues != null)
        {
          foreach (var fieldValue in groupFieldValues.Where(fieldValue => !detInfo.GroupFieldValues.ContainsKey(fieldValue.Key)))
          {
            detInfo.GroupFieldValues.Add(fieldValue.Key, fieldValue.Value);
          }
        }

        // we use dynamic types to save code and bypass NRE obstacles                    
        if (IsPropertyExist(grp.Key, "LimitMax"))
        {
          // A null LimitMax shows the no-limit text; otherwise it is formatted with two decimals
          // in the given culture, e.g. 1234.5 in en-US gives "1,234.50".
          detInfo.LimitMax = AssignGroupFieldValue(detInfo.GroupFieldValues, LetterTemplateDetailGroupFields.LimitMax, () => AssignValue(() =>
                grp.Key.LimitMax == null
                    ? SR.Report_NoLimit
                    : string.Format(cultureInfo, "{0:N2}", grp.Key.LimitMax)));
        }
        if (IsPropertyExist(grp.Key, "LimitMin"))
        {
          // A LimitMin of zero is written as a plain "0" instead of "0.00".
          detInfo.LimitMin = AssignGroupFieldValue(detInfo.GroupFieldValues, LetterTemplateDetailGroupFields.LimitMin, () => AssignValue(() =>
                grp.Key.LimitMin == 0
                    ? "0"
                    : string.Format(cultureInfo, "{0:N2}", grp.Key.LimitMin)));
        }
        if (IsPropertyExist(grp.Key, "Currency"))
        {
          // A null currency yields an empty string, which makes AssignGroupFieldValue fall back to
          // an inherited currency code.
          detInfo.CurrencyCode = AssignGroupFieldValue(detInfo.GroupFieldValues, LetterTemplateDetailGroupFields.Currency, () => AssignValue(() =>
                grp.Key.Currency == null
                    ? string.Empty
                    : grp.Key.Currency.Id));
        }

        //LimitMaxInWords + LimitMinInWords
        if (!string.IsNullOrWhiteSpace(detInfo.LimitMax))
        {
          // Words are produced only when the limit text is non-empty; the amount comes from the
          // key, or 0 when the key lacks LimitMax, and the currency is the code resolved just
          // above.
          detInfo.LimitMaxInWords = AssignGroupFieldValue(detInfo.GroupFieldValues, LetterTemplateDetailGroupFields.LimitMaxInWords, () => AssignValue(() =>
                new AmountInWordsString((IsPropertyExist(grp.Key, "LimitMax") ? grp.Key.LimitMax : (decimal)0), detInfo.CurrencyCode, cultureInfo).ToString()));
        }
        if (!string.IsNullOrWhiteSpace(detInfo.LimitMin))
        {
          // Same as for LimitMax, using LimitMin and 0 when the key has no such member.
          detInfo.LimitMinInWords = AssignGroupFieldValue(detInfo.GroupFieldValues, LetterTemplateDetailGroupFields.LimitMinInWords, () => AssignValue(() =>
                new AmountInWordsString((IsPropertyExist(grp.Key, "LimitMin") ? grp.Key.LimitMin : 0), detInfo.CurrencyCode, cultureInfo).ToString()));
        }

        //Signature + SignatureGroup
        if (IsPropertyExist(grp.Key, "Signature"))
        {
          detInfo.Signature = AssignGroupFieldValue(detInfo.GroupFieldValues, LetterTemplateDetailGroupFields.Signature, () => AssignValue(() => grp.Key.Signature.Description));
        }
        // Group and the members below are checked for null first, so a missing value leaves the
        // row's field unset instead of reaching AssignGroupFieldValue.
        if (IsPropertyExist(grp.Key, "Group") && (grp.Key.Group != null))
        {
          detInfo.SignatureGroup = AssignGroupFieldValue(detInfo.GroupFieldValues, LetterTemplateDetailGroupFields.SignatureGroup, () => AssignValue(() => grp.Key.Group.Description));
        }

        //EmployeeGroup
        if (IsPropertyExist(grp.Key, "EmpGroup") && (grp.Key.EmpGroup != null))
        {
          detInfo.EmployeeGroup = AssignGroupFieldValue(detInfo.GroupFieldValues, LetterTemplateDetailGroupFields.EmployeeGroup, () => AssignValue(() => grp.Key.EmpGroup.Description));
        }

        //Operation
        if (IsPropertyExist(grp.Key, "OperationType") && (grp.Key.OperationType != null))
        {
          detInfo.Operation = AssignGroupFieldValue(detInfo.GroupFieldValues, LetterTemplateDetailGroupFields.OperationType, () => AssignValue(() => grp.Key.OperationType.Description));
        }
        //Branch
        if (IsPropertyExist(grp.Key, "Branch"))
        {
          // Branch and Company codes come only from the group key, not from the letter's chosen
          // branch and company.
          detInfo.BranchCode = AssignGroupFieldValue(detInfo.GroupFieldValues, LetterTemplateDetailGroupFields.Branch, () => AssignValue(() => grp.Key.Branch.Code));
        }
        //Company
        if (IsPropertyExist(grp.Key, "Company"))
        {
          detInfo.CompanyCode = AssignGroupFieldValue(detInfo.GroupFieldValues, LetterTemplateDetailGroupFields.Company, () => AssignValue(() => grp.Key.Company.Code));
        }

        //building
        foreach (Employee2Auth by in delegates)
        {
          detInfo.Delegatees.Add(new EmployeeString(by));
        }
        foreach (Account2Auth el in accounts)
        {
          detInfo.Accounts.Add(new AccountString(el));
        }
        foreach (AccountOperationType id in operations)
        {
          detInfo.Operations.Add(id.Description);
        }

        // Sub-operations are listed only for the operation whose description equals the row's
        // grouped operation; when the row is not grouped by operation there is normally no match
        // and the list stays empty.
        var operation = operations.Where(op => op.Description == detInfo.Operation).FirstOrDefault();
        if (operation != null)
        {
          foreach (var subType in operation.SubTypes)
          {
            detInfo.SubOperations.Add(subType.Description);
          }
        }

        foreach (SignatureType it in signTypes)
        {
          detInfo.Signatures.Add(new SignatureString(it));
        }

        res.Add(detInfo);
      }
      return res;
    }

    /// <summary>
    /// A non-empty value is stored under its key so nested levels inherit it; an empty value is
    /// replaced by the stored one if present. For example, a parent row grouped by currency stores
    /// its code, and a child whose key has a null currency returns that same code.
    /// </summary>
    private static string AssignGroupFieldValue(Dictionary<LetterTemplateDetailGroupFields, string> groupFieldValues, LetterTemplateDetailGroupFields fieldKey, Func<string> getFieldValue)
    {
      string fieldVal = getFieldValue();

      if (!string.IsNullOrEmpty(fieldVal))
      {
        groupFieldValues[fieldKey] = fieldVal;
      }
      else if (groupFieldValues.ContainsKey(fieldKey))
      {
        fieldVal = groupFieldValues[fieldKey];
      }

      return fieldVal;
    }

    /// <summary>
    /// Rows are appended to the same container in depth-first order: a parent row, then all rows of
    /// its nested detail, then the next parent row. Each recursion passes the row's own delegations
    /// and group values.
    /// </summary>
    private void ProcessDetails(IEnumerable<AccAuth> delegations, LetterTemplateDetail detail, HtmlDocument resultDocument,
        HtmlNode el, CultureInfo cultureInfo, IDictionary<LetterTemplateDetailGroupFields, string> groupFieldValues = null)
    {
      if (detail == null)
        return;

      foreach (var det in GetDetailInfo(delegations, detail.DetailGroupingFields, groupFieldValues, cultureInfo))
      {
        HtmlNode detailReportStringNode = GetStandardReportSectionNode(resultDocument, det, detail.DetailTemplateContent);
        el.AppendChild(detailReportStringNode);
        if (detail.Detail != null)
        {
          ProcessDetails(det.AccAuthDataset, detail.Detail, resultDocument, el,
              cultureInfo, det.GroupFieldValues);
        }
      }
    }

    /// <summary>
    /// Sections are appended in a fixed order: page header, header, general info, details for the
    /// authorisations, details for the cancellations, footer, page footer. Init runs first because
    /// every section reads the fields it sets.
    /// </summary>
    public string GetReportString(LetterUserTemplate template, CultureInfo cultureInfo)
    {
      if (template == null)
        throw new ArgumentNullException(nameof(template));

      Init();

      var resultDocument = new HtmlDocument();
      var report = resultDocument.CreateElement("div");

      HtmlNode headerReportStringNode = GetStandardReportSectionNode(resultDocument, _generalInfo, template.HeaderTemplateContent);

      HtmlNode pageHeaderReportContentNode = GetStandardReportSectionNode(resultDocument, _generalInfo, template.PageHeaderTemplateContent);
      // The page header content is wrapped in a pageheader element whose data-start-page carries
      // the template's start page, written with invariant culture.
      var pageHeaderReportStringNode = HtmlNode.CreateNode("<pageheader data-start-page='" + template.PageHeaderStartPage.ToStringInvariant() + "'></pageheader>");
      pageHeaderReportStringNode.AppendChild(pageHeaderReportContentNode);
      report.AppendChild(pageHeaderReportStringNode);

      HtmlNode generalInfoReportStringNode = GetStandardReportSectionNode(resultDocument, _generalInfo, template.GeneralInfoTemplateContent);

      HtmlNode footerReportStringNode = GetStandardReportSectionNode(resultDocument, _generalInfo, template.FooterTemplateContent);

      report.AppendChild(headerReportStringNode);
      report.AppendChild(generalInfoReportStringNode);
      ProcessDetails(_letter.Authorisations, template.DtTmpl, resultDocument, report, cultureInfo);
      ProcessDetails(_letter.CncAuthorisations, template.DtCnc, resultDocument, report, cultureInfo);
      report.AppendChild(footerReportStringNode);

      HtmlNode pageFooterReportContentNode = GetStandardReportSectionNode(resultDocument, _generalInfo, template.PageFooterTemplateContent);
      // The page footer gets the same wrapper as the page header, with its own start page.
      var pageFooterReportStringNode = HtmlNode.CreateNode("<pagefooter data-start-page='" + template.PageFooterStartPage.ToStringInvariant() + "'></pagefooter>");
      pageFooterReportStringNode.AppendChild(pageFooterReportContentNode);
      report.AppendChild(pageFooterReportStringNode);

      resultDocument.DocumentNode.AppendChild(report);

      return resultDocument.DocumentNode.InnerHtml;
    }

    /// <summary>
    /// Each section becomes its own div. Empty paragraphs get a non-breaking space so they keep
    /// their height, and the template text is HTML-decoded before parsing; a null template gives an
    /// empty div.
    /// </summary>
    private HtmlNode GetStandardReportSectionNode(HtmlDocument resultDocument, LetterPart letterPart, string templateContent)
    {
      var templateDocument = new HtmlDocument();

      templateContent = (templateContent ?? string.Empty).Replace("<p></p>", "<p>&nbsp;</p>");
      templateDocument.Load(new StringReader(HttpUtility.HtmlDecode(templateContent)));

      ProcessSection(templateDocument, letterPart);

      HtmlNode sectionNode = resultDocument.CreateElement("div");
      sectionNode.InnerHtml = templateDocument.DocumentNode.HasChildNodes ? templateDocument.DocumentNode.InnerHtml : string.Empty;

      return sectionNode;
    }

    /// <summary>
    /// Throws on null; otherwise true when the name starts with any UDF prefix.
    /// </summary>
    public static bool IsUdfField(string fieldName)
    {
      if (fieldName == null)
        throw new ArgumentNullException(nameof(fieldName));

      return _udfPrefixes.Any(fieldName.StartsWith);
    }

    /// <summary>
    /// A missing UDF gives a readable message instead of an empty value. Dictionary-backed UDFs
    /// show the chosen entry, dates use the user's short date pattern, numbers use the pattern
    /// described below, and other types use Value as text.
    /// </summary>
    public static string GetUdfValue<TEntity, TId>(EntityUDF<TEntity, TId> entityUdf)
        where TEntity : class, IEntity<TId>
    {
      if (entityUdf == null)
        return $"No such UDF exists for {typeof(TEntity).Name} entity";
      if (entityUdf.Def.UDFTp.ByDictionary)
        return entityUdf.ValueDict?.Value ?? string.Empty;
      switch (entityUdf.DataType)
      {
        case UDFDataType.DateTime:
          return entityUdf.ValueDate?.ToString("d", PerUsageOperationCache.CurrentUserCultureInfo) ?? string.Empty;
        case UDFDataType.Number:
          // The numeric format is built from the user's culture decimal digit count and rendered
          // with that culture. For example, two digits give the form 0,0.00 with that culture's separators.
          return entityUdf.ValueNum?.ToString($"0,0.{string.Empty.PadRight(PerUsageOperationCache.CurrentUserCultureInfo.NumberFormat.NumberDecimalDigits, '0')}", PerUsageOperationCache.CurrentUserCultureInfo) ?? string.Empty;
        default:
          return (entityUdf.Value ?? string.Empty).ToString();
      }
    }

    /// <summary>
    /// Takes the first UDF whose code matches; a null collection gives an empty string, while no
    /// match gives the message from the overload above.
    /// </summary>
    private static string GetUdfValue<TEntity, TId>(IEnumerable<EntityUDF<TEntity, TId>> udfs, string udfCode)
        where TEntity : class, IEntity<TId>
    {
      if (udfs == null)
        return string.Empty;
      return GetUdfValue(udfs.FirstOrDefault(u => u.Code == udfCode));
    }

    private static string GetUdfValue(LetterPart letter, string fieldName, string udfCode)
    {
      if (string.IsNullOrWhiteSpace(udfCode))
        return string.Empty;

      switch (fieldName)
      {
        case "CompanyUDF":
          // Company UDFs are cast to the Company entity type and gathered into a set before the
          // lookup.
          return GetUdfValue(letter.CompanyUDF.Cast<EntityUDF<Company, int>>().ToHashSet(), udfCode);
        case "BranchUDF":
          return GetUdfValue(letter.BranchUDF, udfCode);
        case "BranchContactUDF":
          return GetUdfValue(letter.BranchContactUDF, udfCode);
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Extracts the code from the label text, e.g. "[[CompanyUDF(ABC)]]" gives "ABC". It returns
    /// null when nothing matches, and the regex is rebuilt on every call.
    /// </summary>
    private static string ParseCode(string udfPath)
    {
      string udfPattern = string.Join("|", _udfPrefixes);
      var regEx = new Regex(string.Format(Cult.Inv(), UDF_FIELD_PATTERN, udfPattern));
      System.Text.RegularExpressions.Match match = regEx.Match(udfPath);
      if (match.Length > 0)
        if (match.Groups.Count > 2)
          if (match.Groups[2].Success)
            return match.Groups[2].Captures[0].Value;
      return null;
    }

    /// <summary>
    /// Only label elements with data-property-name are processed. The property is looked up on the
    /// data object first and on this class second; names found on neither are skipped.
    /// </summary>
    private void ProcessSection(HtmlDocument document, object dataSource)
    {
      IEnumerable<HtmlNode> labels = document.DocumentNode.Descendants("label");
      var removeNodes = new List<HtmlNode>();
      foreach (HtmlNode labelNode in labels)
      {
        if (!labelNode.Attributes.Contains("data-property-name"))
          continue;

        string propertyName = labelNode.Attributes["data-property-name"].Value;
        // With no general info (a letter without authorisations) a label is left as it is.
        if (string.IsNullOrEmpty(propertyName) || dataSource == null)
          continue;

        PropertyInfo propertyInfo = dataSource.GetType().GetProperty(propertyName) ?? GetType().GetProperty(propertyName);

        if (propertyInfo == null)
          continue;

        // In a plain field the label's inner HTML must contain this [[Name]] token, which is
        // replaced by the value.
        var parameterUsageStr = $"[[{propertyName}]]";
        string format = labelNode.InnerHtml;

        // For UDF fields the whole label content becomes the encoded UDF value, or an empty string
        // when the data is not a LetterPart or no code can be parsed.
        if (IsUdfField(propertyName))
        {
          string fieldValue = null;
          string udfCode = ParseCode(labelNode.InnerHtml);
          if(dataSource is LetterPart letter)
          {
            if (udfCode != null)
            {
              fieldValue = GetUdfValue(letter, propertyName, udfCode);
            }
          }
          labelNode.InnerHtml = HttpUtility.HtmlEncode(fieldValue ?? string.Empty);
        }
        else
        {
          // A group label uses its whole inner HTML as the token, so the containment check below
          // passes and the entire content is replaced by the value.
          if (!string.IsNullOrWhiteSpace(format) && labelNode.Attributes.Contains("data-is-group"))
          {
            parameterUsageStr = format;
            ReportString.InitFormat(format);
          }
          // A label without content or without its token is queued for removal. Its inner HTML is
          // wrapped in a span ending with a non-breaking space first, because the removal below
          // keeps the label's children in place.
          if (string.IsNullOrWhiteSpace(format) || !format.Contains(parameterUsageStr))
          {
            // remove the field (should remove when the field is an element which can occur for several times)
            removeNodes.Add(labelNode);
            labelNode.InnerHtml = "<span>" + labelNode.InnerHtml + "&nbsp;</span>";
          }
          else
          {
            object propValue = dataSource.GetType().GetPropertyOrRaise(propertyName).GetValue(dataSource, null);
            // String values are HTML-encoded before insertion, other values use ToString, and a
            // null value empties the label.
            labelNode.InnerHtml = propValue != null
                ? format.Replace(parameterUsageStr, propValue is string text ? HttpUtility.HtmlEncode(text) : propValue.ToString())
                : string.Empty;
          }
        }
      }
      // Removal runs after the loop because changing the tree while enumerating Descendants would
      // break the enumeration.
      for (int i = 0; i < removeNodes.Count; i++)
      {
        var node = removeNodes[i];
        var parent = node.ParentNode ?? document.DocumentNode;
        // Passing true keeps the label's children, so only the label element itself disappears.
        parent.RemoveChild(node,true);
      }
    }

    /// <summary>
    /// Dictionary-like dynamic objects are checked by key; anything else is checked by reflection
    /// on its runtime type, such as an anonymous type.
    /// </summary>
    private static bool IsPropertyExist(dynamic settings, string name)
    {
      if (settings is IDictionary<string, object> dict)
        return dict.ContainsKey(name);

      return settings.GetType().GetProperty(name) != null;
    }
  }
}
