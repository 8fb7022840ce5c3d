/*
 * Turns business entities into text for letter templates. ReportString holds one template in a
 * static Format set by InitFormat. Each ReportString<TEntity,TId> subclass copies entity fields
 * into public string properties in its constructor. On ToString it fills [[Type.Property]] and
 * [[Type.UDFs(code)]] tokens by reflection, then replaces bare [[Name]] tokens with all its
 * property values. Lists render as comma-separated text, line-broken text or an HTML table of
 * three cells per row through ListOutputHelper, and GroupHelper groups a sequence by field names
 * given as Dynamic LINQ strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Text.RegularExpressions;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.UDF; 
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools; 

namespace BRADEREX.AccAuthorization.BL.Letters
{
    public static class GroupHelper
    {
        /// <summary>
        /// Returns a dictionary from each group key, a dynamic object holding the named fields, to
        /// that group's items. For fields ["Code","Type"] the aggregate gives "Code,Type,", and
        /// trimming the trailing comma yields the GroupBy key "new (Code,Type)".
        /// </summary>
        public static IDictionary<dynamic, IEnumerable<T>> GetGoupedDB<T>(this IEnumerable<T> source,
            IEnumerable<string> fields, IEnumerable<string> orderByFields = null)
        {
            var keyValuePairs = new Dictionary<dynamic, IEnumerable<T>>();
            var groupProps = fields.Aggregate(string.Empty, (current, field) => current + field + ",");
            var groupByKey = "new (" + groupProps.TrimEndChar(',') + ")";
            // Projects each grouping to an object exposing Key and Items so the loop can read both
            // through dynamic; the resulting text is "new (it.Key as Key, it as Items)".
            var keyProps = string.Format(Cult.Inv(), "new ({0}.Key as Key, {0} as Items)", "it");

            // Dynamic LINQ string operators need an IQueryable, so the source is wrapped as a
            // read-only collection and then as a queryable.
            var beforeGroupingSource = source.AsReadOnlyCollection().AsQueryable();

            if (orderByFields != null)
            {
                // All fields are applied in one ordering, so the first field is the primary sort
                // key and later fields act as tiebreaks.
                var orderBy = string.Join(", ", orderByFields.Select(field => $"{field} asc"));
                // An empty orderByFields list joins to an empty string, so no ordering is applied
                // and the source order is kept.
                if (orderBy.Length > 0)
                {
                    beforeGroupingSource = beforeGroupingSource.OrderBy(orderBy);
                }
            }

            // ToList runs the grouping query once, before any key is added to the dictionary.
            foreach (var item in beforeGroupingSource.GroupBy(groupByKey, "it").Select(keyProps).Cast<dynamic>()
                .ToList())
            {
                IEnumerable<T> items = item.Items;
                // Dictionary.Add throws ArgumentException if the same key is added twice.
                keyValuePairs.Add(item.Key, items);
            }

            return keyValuePairs;
        }
    }


    public static class ListOutputHelper
    {
        /// <summary>
        /// Writes the items into an HTML table with three cells per row, each cell holding the text
        /// of getItemExpression's result. For 5 items: row 1 has cells 0 to 2, then
        /// "&lt;/tr&gt;&lt;tr&gt;" opens row 2 for cells 3 and 4, and the count check closes row 2.
        /// </summary>
        public static string OutputListAsTable<TItem>(
            IReadOnlyCollection<TItem> items,
            Func<TItem, object> getItemExpression)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            if (getItemExpression == null)
            {
                throw new ArgumentNullException("getItemExpression");
            }

            var sb = PooledStringBuilder.Get(512);
            var counter = 0;
            var columnCounter = 0;
            sb.Append("<table>");
            foreach (var item in items)
            {
                // counter counts cells already written, so a new row starts before cells 0, 3, 6
                // and so on. columnCounter counts rows, and the previous row is closed only from
                // the second row on.
                if (counter % 3 == 0)
                {
                    columnCounter++;

                    if (columnCounter > 1)
                    {
                        sb.Append("</tr>");
                    }

                    sb.Append("<tr>");
                }

                sb.Append("<td style ='padding-left: 35px'>").Append(getItemExpression.Invoke(item)).Append("</td>");

                counter++;

                // The last row is closed by comparing with items.Count, so the enumeration must
                // yield exactly Count items; an empty collection gives "<table></table>".
                if (counter == items.Count)
                {
                    sb.Append("</tr>");
                }
            }

            sb.Append("</table>");
            return sb.GetStringAndRelease();
        }
    }

    /// <summary>
    /// A list whose ToString renders its items according to the ListOutputType chosen at
    /// construction, List by default.
    /// </summary>
    public class LetterItemCollection<T> : List<T>
    {
        private readonly ListOutputType _outputType;

        public LetterItemCollection(ListOutputType outputType = ListOutputType.List)
        {
            _outputType = outputType;
        }

        public override string ToString()
        {
            // Table mode is checked before the empty check, so an empty table collection still
            // renders "<table></table>".
            if (_outputType == ListOutputType.Table)
            {
                return ListOutputHelper.OutputListAsTable(this, it => (object) it);
            }

            if (!this.Any())
            {
                return string.Empty;
            }

            var sb = PooledStringBuilder.Get(512);
            foreach (var item in this)
            {
                // In List mode the items 1, 2, 3 build "1, 2, 3, ", and the final trim gives "1,
                // 2, 3". Other modes end each item with "</br>" and a line break, which the trim
                // does not remove because the text ends with a newline.
                if (_outputType == ListOutputType.List)
                {
                    sb.Append(item.ToString()).Append(", ");
                }
                else
                {
                    sb.Append(item.ToString()).AppendLine("</br>");
                }
            }

            // TrimEnd also strips any commas or spaces that end the last item's own text.
            return sb.GetStringAndRelease().TrimEnd(',', ' ');
        }
    }

    /// <summary>
    /// Represents report based on string generation
    /// For instance model inherited from ReportString, which has properties <see cref="AccountString.AccIban"/> and <see cref="AccountString.SubAccounts" /> of type <see cref="string"/>
    /// then [[Account.AccIban]] in <see cref="ReportString.Format" /> is replaced by values of related properties of instance
    /// </summary>
    public class ReportString
    {
        public const string UDFS_PROP_NAME = "UDFs";

        protected ReportString()
        {
        }

        /// <summary>
        /// Format is static on the non-generic base, so every subclass and instance shares one
        /// template. InitFormat must run before any ToString that reads it, because Regex.Replace
        /// throws ArgumentNullException on a null input, and a later call changes the output of all
        /// instances.
        /// </summary>
        protected static string Format { get; private set; }

        public static void InitFormat(string format)
        {
            Format = format;
        }
    }

    public class ReportString<TEntity, TId> : ReportString where TEntity : class, IEntity<TId>
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Matches tokens such as [[Account.AccIban]] or [[Account.UDFs(X1)]]; group 2 holds the
        /// code inside the parentheses.
        /// </summary>
        private const string FIELD_PATTERN = @"\[{2}\w+.\w+(\((\w+)\))?\]{2}";
        /// <summary>
        /// Matches a bare token such as [[Account]] that has no dot.
        /// </summary>
        private const string FIELD_COMPLETE_PATTERN = @"\[{2}\w+\]{2}";

        /// <summary>
        /// A null entity leaves UDFs null. Otherwise UDFs are loaded only when a repository is
        /// registered and the entity type supports UDFs, by reloading the entity by Id together
        /// with its extenders.
        /// </summary>
        public ReportString(TEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            var repo = IocContainer.Get<IRepository<TEntity, TId>>();
            if (repo != null && EntityMetaDataManager.IsUDFSupported(typeof(TEntity)))
            {
                var enhancedEntity = repo.GetWithExtenders(entity.Id);
                if (enhancedEntity != null)
                {
                    UDFs = enhancedEntity.UDFs;
                }
            }
        }

        public ISet<IEntityUDFBase<TEntity, TId>> UDFs { get; protected set; }

        public override string ToString()
        {
            // The inner replace runs first, so dotted tokens are resolved before bare [[Name]]
            // tokens are expanded in its result.
            return Regex.Replace(
                Regex.Replace(
                    Format,
                    FIELD_PATTERN,
                    match =>
                    {
                        // Takes the text after the last dot and drops the closing brackets:
                        // "[[Account.AccIban]]" becomes "AccIban", and "[[Account.UDFs(X1)]]"
                        // becomes "UDFs(X1)".
                        var property = match.Value.Split('.').Last().Replace("]]", string.Empty);
                        var grp = match.Groups[2];
                        // Only a UDFs token that carries a code in parentheses takes the UDF path;
                        // a bare [[Account.UDFs]] falls through to the ordinary property lookup.
                        if (property.StartsWith(UDFS_PROP_NAME, StringComparison.InvariantCulture) && grp.Success)
                        {
                            var udfCode = grp.Value;
                            if (string.IsNullOrWhiteSpace(udfCode))
                            {
                                return string.Empty;
                            }
                            // Reads UDFs by reflection from the runtime type. The first UDF whose
                            // Code equals the token's code is formatted by
                            // LetterToBankModelByAccounts.GetUdfValue, and a null UDFs set gives
                            // an empty string.
                            var propertyUDF = GetType().GetPropertyOrRaise(UDFS_PROP_NAME).GetValue(this, null) as
                                IEnumerable<IEntityUDFBase>;

                            return propertyUDF == null
                                ? string.Empty
                                : LetterToBankModelByAccounts.GetUdfValue(
                                    propertyUDF.FirstOrDefault(udf => udf.Code == udfCode) as
                                        EntityUDF<TEntity, TId>);
                        }

                        var pInfo = GetType().GetProperty(property);
                        if (pInfo == null)
                        {
                            // A name that matches no property on the runtime type leaves the token
                            // in the text exactly as written.
                            return match.ToString();
                        }

                        // A null property value renders as an empty string.
                        return (pInfo.GetValue(this, null) ?? string.Empty).ToString();
                    }),
                FIELD_COMPLETE_PATTERN,
                c =>
                {
                    // Each [[Name]] token becomes the values of all public properties of the
                    // runtime type except UDFs, each followed by a space. Type.GetProperties does
                    // not guarantee any particular order.
                    var properties = GetType().GetProperties();
                    if (properties.Length == 0)
                    {
                        return string.Empty;
                    }

                    var sb = PooledStringBuilder.Get(512);
                    foreach (var property in properties)
                    {
                        if (property.Name == UDFS_PROP_NAME)
                        {
                            continue;
                        }

                        sb.Append(property.GetValue(this, null)).Append(' ');
                    }

                    return sb.GetStringAndRelease();
                });
        }
    }

    public class AccountString : ReportString<Account, long>
    {
        /// <summary>
        /// Because of account?.Master, the base constructor receives null and returns early for a
        /// null account, so the null check in the body is the one that throws
        /// ArgumentNullException.
        /// </summary>
        public AccountString(Account2Auth account) : base(account?.Master)
        {
            if (account == null)
            {
                throw new ArgumentNullException(nameof(account));
            }

            AccCode = account.Master.Code;
            AccDescription = account.Master.Description;

            // Identifiers of each kind are joined with ", "; an account with no identifier of a
            // kind gets an empty string.
            AccIban = string.Join(
                ", ",
                account.Master.Identifiers.Where(i => i.IdentifierType == AccountIDType.Iban).Select(i => i.Value));

            AccLocal = string.Join(
                ", ",
                account.Master.Identifiers.Where(i => i.IdentifierType == AccountIDType.Local).Select(i => i.Value));

            AccFree = string.Join(
                ", ",
                account.Master.Identifiers.Where(i => i.IdentifierType == AccountIDType.FreeForm).Select(i => i.Value));

            var branch = account.Master.Branch;

            BranchDescription = branch.Description;
            // Only the first main address and the first main identifier are used. When there is
            // none, the related properties stay null and render as empty text.
            var branchAddr = branch.Addresses.FirstOrDefault(addr => addr.Main);
            if (branchAddr != null)
            {
                BranchAddressLine1 = branchAddr.Addr.Line1;
                BranchAddressLine2 = branchAddr.Addr.Line2;
                BranchCity = branchAddr.Addr.City;
                BranchZip = branchAddr.Addr.Zip;
            }

            var branchIdnt = branch.Identifiers.FirstOrDefault(id => id.Main);
            if (branchIdnt != null)
            {
                BranchIdentifier = branchIdnt.Identifier.IdentifierCode;
                BranchIdetnifierCode = branchIdnt.Identifier.Type.Code;
            }

            var company = account.Master.AccOwner;

            CompanyDescription = company.Description;
            CompanyCode = company.Code;
        }

        public string AccCode { get; set; }
        public string AccDescription { get; set; }
        public string AccIban { get; set; }
        public string AccLocal { get; set; }
        public string AccFree { get; set; }

        /// <summary>
        /// SubAccounts is not assigned in the constructor, so it renders empty unless a caller sets
        /// it.
        /// </summary>
        public string SubAccounts { get; set; }

        public string BranchDescription { get; set; }
        public string BranchAddressLine1 { get; set; }
        public string BranchAddressLine2 { get; set; }
        public string BranchZip { get; set; }
        public string BranchCity { get; set; }
        public string BranchIdentifier { get; set; }
        public string BranchIdetnifierCode { get; set; }

        public string CompanyDescription { get; set; }
        public string CompanyCode { get; set; }
    }

    public class SignatureString : ReportString<SignatureType, short>
    {
        public SignatureString(SignatureType sign) : base(sign)
        {
            if (sign == null)
            {
                throw new ArgumentNullException(nameof(sign));
            }

            SignCode = sign.Code;
            SignDescription = sign.Description;
            SignNotes = sign.Notes;
            // A sign without a group gets an empty string rather than null.
            SignGroup = sign.Group == null ? string.Empty : sign.Group.Description;
        }

        public string SignCode { get; set; }
        public string SignDescription { get; set; }
        public string SignNotes { get; set; }
        public string SignGroup { get; set; }
    }

    public class EmployeeString : ReportString<Employee, int>
    {
        /// <summary>
        /// As in AccountString, the base gets null for a null emp and returns early, and the body
        /// then throws.
        /// </summary>
        public EmployeeString(Employee2Auth emp) : base(emp?.Master)
        {
            if (emp == null)
            {
                throw new ArgumentNullException(nameof(emp));
            }

            EmployeeCode = emp.Master.Code;
            FirstName = emp.Master.Contact.Person.First;
            LastName = emp.Master.Contact.Person.Last;
            EmployeePosition = emp.Master.Position.Code;
        }

        public string EmployeeCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmployeePosition { get; set; }
    }

    public class EmployeeGroupedString : ReportString<Employee, int>
    {
        /// <summary>
        /// Passes null to the base so no UDFs are loaded, and overrides ToString so the shared
        /// Format is never read.
        /// </summary>
        public EmployeeGroupedString(string employeeGroup, IEnumerable<Employee2Auth> employees) : base(null)
        {
            EmployeeGroup = employeeGroup;
            // Removes duplicates using Employee2Auth's equality, then sorts by last name; ToList
            // fixes the order and the count that the table relies on.
            Employees = employees.Distinct().OrderBy(emp => emp.Master.Contact.Person.Last).ToList();
        }

        private string EmployeeGroup { get; }
        private IReadOnlyCollection<Employee2Auth> Employees { get; }

        public override string ToString()
        {
            var sb = PooledStringBuilder.Get(512);

            sb.Append(EmployeeGroup).Append("</br>");
            // Produces the group name, "</br>", and then a three-per-row table of "Last First"
            // names.
            sb.Append(
                ListOutputHelper.OutputListAsTable(
                    Employees,
                    employee => employee.Master.Contact.Person.Last + " " +
                                employee.Master.Contact.Person.First + " \n"));

            return sb.GetStringAndRelease();
        }
    }

    public class AmountInWordsString
    {
        public AmountInWordsString(decimal amount, string currency, System.Globalization.CultureInfo cultureInfo)
        {
            Amount = amount;
            Currency = currency;
            CultureInfo = cultureInfo;
        }

        private decimal Amount { get; }
        private string Currency { get; }
        private System.Globalization.CultureInfo CultureInfo { get; }

        /// <summary>
        /// The amount is converted on every ToString call, using the stored currency and culture.
        /// </summary>
        public override string ToString()
        {
            return MiroLin.Tech.BL.Localization.AmountToWordsConverter.AmountToWords(Amount, Currency, CultureInfo);
        }
    }
}
