/*
 * Turns entity-set queries of the OData client into typed single-entity queries, either by adding
 * an entity key to a set's path or by adding a derived-type segment to an existing single-entity
 * path. Each ByKey pair has a dictionary form, where the caller supplies key properties by name,
 * and a shorthand form that puts one value under the name "Id" and then takes the same steps. Both
 * forms give the dictionary and the query's context to Serializer.GetKeyString, pass the resulting
 * key text to GetKeyPath on the set query, and wrap that path with the same context in the
 * matching ...Single type. The cast methods call CastTo on a base-typed single query and wrap its
 * path the same way. The class keeps no state: each result carries the source query's context, so
 * it stays bound to that context's service root and settings.
 */
using Microsoft.OData.Client;
using System;
using System.Collections.Generic;
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL
{
    #region ExtensionMethods

    /// <summary>
    /// Static holder of the extension methods. The overloads differ only in the entity type they
    /// extend and in the parameter type of the shorthand form, which is Int64, Int32, Int16 or
    /// String depending on the entity. Because the shorthand parameter types differ, the compiler's
    /// argument conversion rules decide which calls compile, as the notes on individual overloads
    /// show.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Dictionary form for AccountBase. The dictionary goes to the serializer unchanged. With
        /// one entry, GetKeyString writes only the formatted value and ignores the name, so {"Foo",
        /// 42L} and {"Id", 42L} give the same key text. With several entries it writes Name=value
        /// pairs separated by commas, so those names must match the key properties the service
        /// defines.
        /// </summary>
        public static AccountBaseSingle ByKey(this DataServiceQuery<AccountBase> source, Dictionary<string, object> keys)
        {
            // The key text is formatted with the context's settings, and GetKeyPath attaches it to
            // the set's path as a key segment, by default in parentheses. For example, {"Id", 42L}
            // gives a path ending in the set name followed by (42). Passing source.Context keeps
            // the new query on the same context as the set query.
            return new AccountBaseSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Shorthand for an Int64 key. An int argument such as 42 widens to long without a cast,
        /// and the call then gives exactly the same path as the dictionary form with {"Id", 42L}.
        /// </summary>
        public static AccountBaseSingle ByKey(this DataServiceQuery<AccountBase> source, Int64 id)
        {
            // With a single entry the serializer writes only the value, so the "Id" label does not
            // appear in the path. It is kept so that the dictionary matches the shape the
            // dictionary overload expects.
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            // Same serializer and path steps as the dictionary overload. These methods only
            // compose a path and send nothing to the service themselves.
            return new AccountBaseSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for AccountBaseCompany, a type that also appears as the target of a cast
        /// from AccountBase below. This overload addresses it directly through its own set query
        /// instead.
        /// </summary>
        public static AccountBaseCompanySingle ByKey(this DataServiceQuery<AccountBaseCompany> source, Dictionary<string, object> keys)
        {
            return new AccountBaseCompanySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for AccountBaseCompany. For id 7 the key text is 7 and the path ends in
        /// (7) after the set query's path.
        /// </summary>
        public static AccountBaseCompanySingle ByKey(this DataServiceQuery<AccountBaseCompany> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new AccountBaseCompanySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Narrows a single AccountBase query to AccountBaseCompany. CastTo adds the derived type's
        /// qualified name as a further path segment, so a path ending in (7) becomes one ending in
        /// (7)/ followed by that type name.
        /// </summary>
        public static AccountBaseCompanySingle CastToAccountBaseCompany(this DataServiceQuerySingle<AccountBase> source)
        {
                     // Building the cast query does not contact the service. Whether the addressed
                     // entity really is an AccountBaseCompany therefore shows only when the
                     // returned query is executed.
                     DataServiceQuerySingle<AccountBaseCompany> castedSingle = source.CastTo<AccountBaseCompany>();
            // GetPath(null) returns the cast query's path with no extra segment. The context is
            // taken from the original source, so the wrapper shares it with the query it was
            // derived from.
            return new AccountBaseCompanySingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for AccountGroup. A dictionary with two entries such as {"A", 1} and
        /// {"B", 2} would produce the key text A=1,B=2.
        /// </summary>
        public static AccountGroupSingle ByKey(this DataServiceQuery<AccountGroup> source, Dictionary<string, object> keys)
        {
            return new AccountGroupSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for AccountGroup. Long values beyond the int range, such as 5000000000,
        /// can be passed here directly.
        /// </summary>
        public static AccountGroupSingle ByKey(this DataServiceQuery<AccountGroup> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new AccountGroupSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for BankBranchAccount. It is reached either through its own set query
        /// here, or from an AccountBase single query through CastToBankBranchAccount.
        /// </summary>
        public static BankBranchAccountSingle ByKey(this DataServiceQuery<BankBranchAccount> source, Dictionary<string, object> keys)
        {
            return new BankBranchAccountSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for BankBranchAccount. It yields a path of the form set(id) with the
        /// value written as a plain number.
        /// </summary>
        public static BankBranchAccountSingle ByKey(this DataServiceQuery<BankBranchAccount> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BankBranchAccountSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Cast from a single AccountBase query to BankBranchAccount. The key stays in the path and
        /// only the type segment is added after it, so the result still addresses the same entity
        /// id.
        /// </summary>
        public static BankBranchAccountSingle CastToBankBranchAccount(this DataServiceQuerySingle<AccountBase> source)
        {
                     // CastTo is generic over the target type, so the type segment written into
                     // the path comes from BankBranchAccount, not from the source's AccountBase
                     // type.
                     DataServiceQuerySingle<BankBranchAccount> castedSingle = source.CastTo<BankBranchAccount>();
            return new BankBranchAccountSingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for BankGroup. The values in the dictionary are objects, so no
        /// compile-time check ties them to the Int32 key type.
        /// </summary>
        public static BankGroupSingle ByKey(this DataServiceQuery<BankGroup> source, Dictionary<string, object> keys)
        {
            return new BankGroupSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for BankGroup. A long variable does not convert implicitly to int, so
        /// such a call fails to compile instead of truncating the value. A constant such as 12
        /// gives a path ending in (12).
        /// </summary>
        public static BankGroupSingle ByKey(this DataServiceQuery<BankGroup> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BankGroupSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for Account. Account has two cast routes below, from AccountBaseCompany
        /// and from AccountBase.
        /// </summary>
        public static AccountSingle ByKey(this DataServiceQuery<Account> source, Dictionary<string, object> keys)
        {
            return new AccountSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for Account. For id 1001 the path ends in (1001).
        /// </summary>
        public static AccountSingle ByKey(this DataServiceQuery<Account> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new AccountSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Cast to Account from an AccountBaseCompany single query, which may itself come from
        /// CastToAccountBaseCompany. If the source path already holds a type segment, the Account
        /// segment is added after it.
        /// </summary>
        public static AccountSingle CastToAccount(this DataServiceQuerySingle<AccountBaseCompany> source)
        {
                     // The result of CastTo is used only for its path. The wrapper created on the
                     // next line is what the caller uses for further composition.
                     DataServiceQuerySingle<Account> castedSingle = source.CastTo<Account>();
            return new AccountSingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Cast to Account straight from an AccountBase single query. With the one-step route the
        /// path holds only the Account type segment after the key, not the intermediate
        /// AccountBaseCompany segment.
        /// </summary>
        public static AccountSingle CastToAccount(this DataServiceQuerySingle<AccountBase> source)
        {
                     DataServiceQuerySingle<Account> castedSingle = source.CastTo<Account>();
            return new AccountSingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for AccountFormat, whose shorthand key is Int16.
        /// </summary>
        public static AccountFormatSingle ByKey(this DataServiceQuery<AccountFormat> source, Dictionary<string, object> keys)
        {
            return new AccountFormatSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int16 shorthand for AccountFormat. A constant such as 3 converts to short implicitly. An
        /// int variable needs an explicit cast, and an unchecked cast of 40000 would wrap to -25536
        /// before reaching the path.
        /// </summary>
        public static AccountFormatSingle ByKey(this DataServiceQuery<AccountFormat> source, Int16 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new AccountFormatSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for CompanyGroup. Key values are formatted by their runtime type, so an
        /// Int32 stored as object is written as a plain number.
        /// </summary>
        public static CompanyGroupSingle ByKey(this DataServiceQuery<CompanyGroup> source, Dictionary<string, object> keys)
        {
            return new CompanyGroupSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for CompanyGroup. It accepts values from -2147483648 to 2147483647, and
        /// negative ids are written with their minus sign.
        /// </summary>
        public static CompanyGroupSingle ByKey(this DataServiceQuery<CompanyGroup> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new CompanyGroupSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for PartyBase. PartyBase is the source type of several casts below
        /// (CounterParty, Bank, BankBranch, Company, TPartyAB, PartyBase_4Of... and TParty).
        /// </summary>
        public static PartyBaseSingle ByKey(this DataServiceQuery<PartyBase> source, Dictionary<string, object> keys)
        {
            return new PartyBaseSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for PartyBase. The resulting PartyBaseSingle exposes PartyBase as the
        /// query's type, which is the receiver type the cast methods below extend.
        /// </summary>
        public static PartyBaseSingle ByKey(this DataServiceQuery<PartyBase> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new PartyBaseSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for CounterParty, addressed through its own set.
        /// </summary>
        public static CounterPartySingle ByKey(this DataServiceQuery<CounterParty> source, Dictionary<string, object> keys)
        {
            return new CounterPartySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for CounterParty. It composes the same way as the PartyBase shorthand
        /// but against the CounterParty set's path.
        /// </summary>
        public static CounterPartySingle ByKey(this DataServiceQuery<CounterParty> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new CounterPartySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Cast from a single PartyBase query to CounterParty. The result is a CounterPartySingle,
        /// so any further composition works on the derived type.
        /// </summary>
        public static CounterPartySingle CastToCounterParty(this DataServiceQuerySingle<PartyBase> source)
        {
                     DataServiceQuerySingle<CounterParty> castedSingle = source.CastTo<CounterParty>();
            return new CounterPartySingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for BankAccount.
        /// </summary>
        public static BankAccountSingle ByKey(this DataServiceQuery<BankAccount> source, Dictionary<string, object> keys)
        {
            return new BankAccountSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for BankAccount. An int constant widens to long without a cast.
        /// </summary>
        public static BankAccountSingle ByKey(this DataServiceQuery<BankAccount> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BankAccountSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Cast from a single AccountBase query to BankAccount. As with the other casts, only a
        /// type segment is added and the key segment stays unchanged.
        /// </summary>
        public static BankAccountSingle CastToBankAccount(this DataServiceQuerySingle<AccountBase> source)
        {
                     DataServiceQuerySingle<BankAccount> castedSingle = source.CastTo<BankAccount>();
            return new BankAccountSingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for CounterPartyAccount.
        /// </summary>
        public static CounterPartyAccountSingle ByKey(this DataServiceQuery<CounterPartyAccount> source, Dictionary<string, object> keys)
        {
            return new CounterPartyAccountSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for CounterPartyAccount.
        /// </summary>
        public static CounterPartyAccountSingle ByKey(this DataServiceQuery<CounterPartyAccount> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new CounterPartyAccountSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Cast from a single AccountBase query to CounterPartyAccount. This is one of six casts in
        /// this class that take an AccountBase single query as their receiver.
        /// </summary>
        public static CounterPartyAccountSingle CastToCounterPartyAccount(this DataServiceQuerySingle<AccountBase> source)
        {
                     DataServiceQuerySingle<CounterPartyAccount> castedSingle = source.CastTo<CounterPartyAccount>();
            return new CounterPartyAccountSingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for AddressType, whose shorthand key is Int16.
        /// </summary>
        public static AddressTypeSingle ByKey(this DataServiceQuery<AddressType> source, Dictionary<string, object> keys)
        {
            return new AddressTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int16 shorthand for AddressType. Values above 32767 cannot be passed without an
        /// explicit, possibly wrapping, cast.
        /// </summary>
        public static AddressTypeSingle ByKey(this DataServiceQuery<AddressType> source, Int16 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new AddressTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for Bank.
        /// </summary>
        public static BankSingle ByKey(this DataServiceQuery<Bank> source, Dictionary<string, object> keys)
        {
            return new BankSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for Bank. For id 5 the path ends in (5).
        /// </summary>
        public static BankSingle ByKey(this DataServiceQuery<Bank> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BankSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Cast from a single PartyBase query to Bank. It does not go through TPartyAB or another
        /// intermediate type, so only one type segment is added.
        /// </summary>
        public static BankSingle CastToBank(this DataServiceQuerySingle<PartyBase> source)
        {
                     DataServiceQuerySingle<Bank> castedSingle = source.CastTo<Bank>();
            return new BankSingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for BankBranch.
        /// </summary>
        public static BankBranchSingle ByKey(this DataServiceQuery<BankBranch> source, Dictionary<string, object> keys)
        {
            return new BankBranchSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for BankBranch.
        /// </summary>
        public static BankBranchSingle ByKey(this DataServiceQuery<BankBranch> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BankBranchSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Cast from a single PartyBase query to BankBranch. The source's context is reused, so the
        /// cast query has the same context as the PartyBase query.
        /// </summary>
        public static BankBranchSingle CastToBankBranch(this DataServiceQuerySingle<PartyBase> source)
        {
                     DataServiceQuerySingle<BankBranch> castedSingle = source.CastTo<BankBranch>();
            return new BankBranchSingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for BankBranchContact.
        /// </summary>
        public static BankBranchContactSingle ByKey(this DataServiceQuery<BankBranchContact> source, Dictionary<string, object> keys)
        {
            return new BankBranchContactSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for BankBranchContact.
        /// </summary>
        public static BankBranchContactSingle ByKey(this DataServiceQuery<BankBranchContact> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BankBranchContactSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for BnkStatementType.
        /// </summary>
        public static BnkStatementTypeSingle ByKey(this DataServiceQuery<BnkStatementType> source, Dictionary<string, object> keys)
        {
            return new BnkStatementTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int16 shorthand for BnkStatementType. A constant such as 2 converts to short implicitly
        /// and gives a path ending in (2).
        /// </summary>
        public static BnkStatementTypeSingle ByKey(this DataServiceQuery<BnkStatementType> source, Int16 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BnkStatementTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for BranchCalendar.
        /// </summary>
        public static BranchCalendarSingle ByKey(this DataServiceQuery<BranchCalendar> source, Dictionary<string, object> keys)
        {
            return new BranchCalendarSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for BranchCalendar.
        /// </summary>
        public static BranchCalendarSingle ByKey(this DataServiceQuery<BranchCalendar> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BranchCalendarSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for Calendar.
        /// </summary>
        public static CalendarSingle ByKey(this DataServiceQuery<Calendar> source, Dictionary<string, object> keys)
        {
            return new CalendarSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for Calendar. It forms its path the same way as the BranchCalendar
        /// overload, but against the Calendar set.
        /// </summary>
        public static CalendarSingle ByKey(this DataServiceQuery<Calendar> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new CalendarSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for BudgetCategory.
        /// </summary>
        public static BudgetCategorySingle ByKey(this DataServiceQuery<BudgetCategory> source, Dictionary<string, object> keys)
        {
            return new BudgetCategorySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for BudgetCategory.
        /// </summary>
        public static BudgetCategorySingle ByKey(this DataServiceQuery<BudgetCategory> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BudgetCategorySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for BudgetCode.
        /// </summary>
        public static BudgetCodeSingle ByKey(this DataServiceQuery<BudgetCode> source, Dictionary<string, object> keys)
        {
            return new BudgetCodeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for BudgetCode.
        /// </summary>
        public static BudgetCodeSingle ByKey(this DataServiceQuery<BudgetCode> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BudgetCodeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for CountryRegion.
        /// </summary>
        public static CountryRegionSingle ByKey(this DataServiceQuery<CountryRegion> source, Dictionary<string, object> keys)
        {
            return new CountryRegionSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int16 shorthand for CountryRegion.
        /// </summary>
        public static CountryRegionSingle ByKey(this DataServiceQuery<CountryRegion> source, Int16 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new CountryRegionSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for EntityEnumerator.
        /// </summary>
        public static EntityEnumeratorSingle ByKey(this DataServiceQuery<EntityEnumerator> source, Dictionary<string, object> keys)
        {
            return new EntityEnumeratorSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for EntityEnumerator.
        /// </summary>
        public static EntityEnumeratorSingle ByKey(this DataServiceQuery<EntityEnumerator> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new EntityEnumeratorSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for Folder, whose shorthand key is a string.
        /// </summary>
        public static FolderSingle ByKey(this DataServiceQuery<Folder> source, Dictionary<string, object> keys)
        {
            return new FolderSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// String shorthand for Folder. The serializer writes a string key as a quoted OData
        /// literal, so id "X1" gives a path ending in ('X1') rather than a bare value.
        /// </summary>
        public static FolderSingle ByKey(this DataServiceQuery<Folder> source, String id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new FolderSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for ImportReject2SBy.
        /// </summary>
        public static ImportReject2SBySingle ByKey(this DataServiceQuery<ImportReject2SBy> source, Dictionary<string, object> keys)
        {
            return new ImportReject2SBySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for ImportReject2SBy.
        /// </summary>
        public static ImportReject2SBySingle ByKey(this DataServiceQuery<ImportReject2SBy> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new ImportReject2SBySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for IndexRate.
        /// </summary>
        public static IndexRateSingle ByKey(this DataServiceQuery<IndexRate> source, Dictionary<string, object> keys)
        {
            return new IndexRateSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for IndexRate.
        /// </summary>
        public static IndexRateSingle ByKey(this DataServiceQuery<IndexRate> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new IndexRateSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for InterestRate.
        /// </summary>
        public static InterestRateSingle ByKey(this DataServiceQuery<InterestRate> source, Dictionary<string, object> keys)
        {
            return new InterestRateSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for InterestRate. Its key is Int64, while the IndexRate key above is
        /// Int32, so a long variable compiles here but not there.
        /// </summary>
        public static InterestRateSingle ByKey(this DataServiceQuery<InterestRate> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new InterestRateSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for Portfolio, whose shorthand key is a string.
        /// </summary>
        public static PortfolioSingle ByKey(this DataServiceQuery<Portfolio> source, Dictionary<string, object> keys)
        {
            return new PortfolioSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// String shorthand for Portfolio. As with Folder, the value is written as a quoted
        /// literal, so "P7" becomes ('P7') in the path.
        /// </summary>
        public static PortfolioSingle ByKey(this DataServiceQuery<Portfolio> source, String id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new PortfolioSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for QuotationPlaceIdentificationRule.
        /// </summary>
        public static QuotationPlaceIdentificationRuleSingle ByKey(this DataServiceQuery<QuotationPlaceIdentificationRule> source, Dictionary<string, object> keys)
        {
            return new QuotationPlaceIdentificationRuleSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for QuotationPlaceIdentificationRule.
        /// </summary>
        public static QuotationPlaceIdentificationRuleSingle ByKey(this DataServiceQuery<QuotationPlaceIdentificationRule> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new QuotationPlaceIdentificationRuleSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for CurrencyRateQuote.
        /// </summary>
        public static CurrencyRateQuoteSingle ByKey(this DataServiceQuery<CurrencyRateQuote> source, Dictionary<string, object> keys)
        {
            return new CurrencyRateQuoteSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for CurrencyRateQuote.
        /// </summary>
        public static CurrencyRateQuoteSingle ByKey(this DataServiceQuery<CurrencyRateQuote> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new CurrencyRateQuoteSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for GlAccount.
        /// </summary>
        public static GlAccountSingle ByKey(this DataServiceQuery<GlAccount> source, Dictionary<string, object> keys)
        {
            return new GlAccountSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for GlAccount.
        /// </summary>
        public static GlAccountSingle ByKey(this DataServiceQuery<GlAccount> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new GlAccountSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for GlType.
        /// </summary>
        public static GlTypeSingle ByKey(this DataServiceQuery<GlType> source, Dictionary<string, object> keys)
        {
            return new GlTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int16 shorthand for GlType.
        /// </summary>
        public static GlTypeSingle ByKey(this DataServiceQuery<GlType> source, Int16 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new GlTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for Company.
        /// </summary>
        public static CompanySingle ByKey(this DataServiceQuery<Company> source, Dictionary<string, object> keys)
        {
            return new CompanySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for Company. It addresses the Company set directly, whereas
        /// CastToCompany reaches the same type from a PartyBase single query.
        /// </summary>
        public static CompanySingle ByKey(this DataServiceQuery<Company> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new CompanySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Cast from a single PartyBase query to Company. Starting from ByKey on the PartyBase set
        /// with 9, the path ends in (9) followed by the Company type segment.
        /// </summary>
        public static CompanySingle CastToCompany(this DataServiceQuerySingle<PartyBase> source)
        {
                     DataServiceQuerySingle<Company> castedSingle = source.CastTo<Company>();
            return new CompanySingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for Country, whose shorthand key is a string.
        /// </summary>
        public static CountrySingle ByKey(this DataServiceQuery<Country> source, Dictionary<string, object> keys)
        {
            return new CountrySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// String shorthand for Country. The id is quoted in the key text, so "AB" becomes ('AB').
        /// </summary>
        public static CountrySingle ByKey(this DataServiceQuery<Country> source, String id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new CountrySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for Currency, whose shorthand key is a string.
        /// </summary>
        public static CurrencySingle ByKey(this DataServiceQuery<Currency> source, Dictionary<string, object> keys)
        {
            return new CurrencySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// String shorthand for Currency. The value is placed into the dictionary as an object and
        /// quoted by the serializer like the other string keys.
        /// </summary>
        public static CurrencySingle ByKey(this DataServiceQuery<Currency> source, String id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new CurrencySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for CurrencyRate.
        /// </summary>
        public static CurrencyRateSingle ByKey(this DataServiceQuery<CurrencyRate> source, Dictionary<string, object> keys)
        {
            return new CurrencyRateSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for CurrencyRate.
        /// </summary>
        public static CurrencyRateSingle ByKey(this DataServiceQuery<CurrencyRate> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new CurrencyRateSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for Employee.
        /// </summary>
        public static EmployeeSingle ByKey(this DataServiceQuery<Employee> source, Dictionary<string, object> keys)
        {
            return new EmployeeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for Employee. The related EmployeeFileStore further down uses an Int64
        /// key instead.
        /// </summary>
        public static EmployeeSingle ByKey(this DataServiceQuery<Employee> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new EmployeeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for IdentifierType.
        /// </summary>
        public static IdentifierTypeSingle ByKey(this DataServiceQuery<IdentifierType> source, Dictionary<string, object> keys)
        {
            return new IdentifierTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int16 shorthand for IdentifierType.
        /// </summary>
        public static IdentifierTypeSingle ByKey(this DataServiceQuery<IdentifierType> source, Int16 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new IdentifierTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for NetAddressType.
        /// </summary>
        public static NetAddressTypeSingle ByKey(this DataServiceQuery<NetAddressType> source, Dictionary<string, object> keys)
        {
            return new NetAddressTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int16 shorthand for NetAddressType.
        /// </summary>
        public static NetAddressTypeSingle ByKey(this DataServiceQuery<NetAddressType> source, Int16 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new NetAddressTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for PeriodType.
        /// </summary>
        public static PeriodTypeSingle ByKey(this DataServiceQuery<PeriodType> source, Dictionary<string, object> keys)
        {
            return new PeriodTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int16 shorthand for PeriodType.
        /// </summary>
        public static PeriodTypeSingle ByKey(this DataServiceQuery<PeriodType> source, Int16 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new PeriodTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for PhoneType.
        /// </summary>
        public static PhoneTypeSingle ByKey(this DataServiceQuery<PhoneType> source, Dictionary<string, object> keys)
        {
            return new PhoneTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int16 shorthand for PhoneType.
        /// </summary>
        public static PhoneTypeSingle ByKey(this DataServiceQuery<PhoneType> source, Int16 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new PhoneTypeSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for QuotationPlace.
        /// </summary>
        public static QuotationPlaceSingle ByKey(this DataServiceQuery<QuotationPlace> source, Dictionary<string, object> keys)
        {
            return new QuotationPlaceSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for QuotationPlace.
        /// </summary>
        public static QuotationPlaceSingle ByKey(this DataServiceQuery<QuotationPlace> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new QuotationPlaceSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for OrganizationIdentifierB.
        /// </summary>
        public static OrganizationIdentifierBSingle ByKey(this DataServiceQuery<OrganizationIdentifierB> source, Dictionary<string, object> keys)
        {
            return new OrganizationIdentifierBSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for OrganizationIdentifierB.
        /// </summary>
        public static OrganizationIdentifierBSingle ByKey(this DataServiceQuery<OrganizationIdentifierB> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new OrganizationIdentifierBSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for OrganizationAddressB.
        /// </summary>
        public static OrganizationAddressBSingle ByKey(this DataServiceQuery<OrganizationAddressB> source, Dictionary<string, object> keys)
        {
            return new OrganizationAddressBSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for OrganizationAddressB.
        /// </summary>
        public static OrganizationAddressBSingle ByKey(this DataServiceQuery<OrganizationAddressB> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new OrganizationAddressBSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for NetAddressB.
        /// </summary>
        public static NetAddressBSingle ByKey(this DataServiceQuery<NetAddressB> source, Dictionary<string, object> keys)
        {
            return new NetAddressBSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for NetAddressB. It uses a wider key type than the Int32
        /// OrganizationAddressB and OrganizationIdentifierB overloads above.
        /// </summary>
        public static NetAddressBSingle ByKey(this DataServiceQuery<NetAddressB> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new NetAddressBSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for BankAccountIdentifierC.
        /// </summary>
        public static BankAccountIdentifierCSingle ByKey(this DataServiceQuery<BankAccountIdentifierC> source, Dictionary<string, object> keys)
        {
            return new BankAccountIdentifierCSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for BankAccountIdentifierC.
        /// </summary>
        public static BankAccountIdentifierCSingle ByKey(this DataServiceQuery<BankAccountIdentifierC> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BankAccountIdentifierCSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for AccountBase_1OfTPartyAB. The name is used exactly as it stands in
        /// the model.
        /// </summary>
        public static AccountBase_1OfTPartyABSingle ByKey(this DataServiceQuery<AccountBase_1OfTPartyAB> source, Dictionary<string, object> keys)
        {
            return new AccountBase_1OfTPartyABSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for AccountBase_1OfTPartyAB.
        /// </summary>
        public static AccountBase_1OfTPartyABSingle ByKey(this DataServiceQuery<AccountBase_1OfTPartyAB> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new AccountBase_1OfTPartyABSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Cast from a single AccountBase query to AccountBase_1OfTPartyAB. Like the other casts,
        /// it adds one type segment and keeps the source's context.
        /// </summary>
        public static AccountBase_1OfTPartyABSingle CastToAccountBase_1OfTPartyAB(this DataServiceQuerySingle<AccountBase> source)
        {
                     DataServiceQuerySingle<AccountBase_1OfTPartyAB> castedSingle = source.CastTo<AccountBase_1OfTPartyAB>();
            return new AccountBase_1OfTPartyABSingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for TPartyAB.
        /// </summary>
        public static TPartyABSingle ByKey(this DataServiceQuery<TPartyAB> source, Dictionary<string, object> keys)
        {
            return new TPartyABSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for TPartyAB.
        /// </summary>
        public static TPartyABSingle ByKey(this DataServiceQuery<TPartyAB> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new TPartyABSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Cast from a single PartyBase query to TPartyAB.
        /// </summary>
        public static TPartyABSingle CastToTPartyAB(this DataServiceQuerySingle<PartyBase> source)
        {
                     DataServiceQuerySingle<TPartyAB> castedSingle = source.CastTo<TPartyAB>();
            return new TPartyABSingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for BankAccountIdentifierCP.
        /// </summary>
        public static BankAccountIdentifierCPSingle ByKey(this DataServiceQuery<BankAccountIdentifierCP> source, Dictionary<string, object> keys)
        {
            return new BankAccountIdentifierCPSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for BankAccountIdentifierCP.
        /// </summary>
        public static BankAccountIdentifierCPSingle ByKey(this DataServiceQuery<BankAccountIdentifierCP> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BankAccountIdentifierCPSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for AccountCPApprovalStep.
        /// </summary>
        public static AccountCPApprovalStepSingle ByKey(this DataServiceQuery<AccountCPApprovalStep> source, Dictionary<string, object> keys)
        {
            return new AccountCPApprovalStepSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for AccountCPApprovalStep.
        /// </summary>
        public static AccountCPApprovalStepSingle ByKey(this DataServiceQuery<AccountCPApprovalStep> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new AccountCPApprovalStepSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for OrganizationIdentifierCP.
        /// </summary>
        public static OrganizationIdentifierCPSingle ByKey(this DataServiceQuery<OrganizationIdentifierCP> source, Dictionary<string, object> keys)
        {
            return new OrganizationIdentifierCPSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for OrganizationIdentifierCP.
        /// </summary>
        public static OrganizationIdentifierCPSingle ByKey(this DataServiceQuery<OrganizationIdentifierCP> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new OrganizationIdentifierCPSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for OrganizationAddressCP.
        /// </summary>
        public static OrganizationAddressCPSingle ByKey(this DataServiceQuery<OrganizationAddressCP> source, Dictionary<string, object> keys)
        {
            return new OrganizationAddressCPSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for OrganizationAddressCP.
        /// </summary>
        public static OrganizationAddressCPSingle ByKey(this DataServiceQuery<OrganizationAddressCP> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new OrganizationAddressCPSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for NetAddressCP.
        /// </summary>
        public static NetAddressCPSingle ByKey(this DataServiceQuery<NetAddressCP> source, Dictionary<string, object> keys)
        {
            return new NetAddressCPSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for NetAddressCP.
        /// </summary>
        public static NetAddressCPSingle ByKey(this DataServiceQuery<NetAddressCP> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new NetAddressCPSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for BankAccountIdentifierBB.
        /// </summary>
        public static BankAccountIdentifierBBSingle ByKey(this DataServiceQuery<BankAccountIdentifierBB> source, Dictionary<string, object> keys)
        {
            return new BankAccountIdentifierBBSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for BankAccountIdentifierBB.
        /// </summary>
        public static BankAccountIdentifierBBSingle ByKey(this DataServiceQuery<BankAccountIdentifierBB> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BankAccountIdentifierBBSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for AccountBBApprovalStep.
        /// </summary>
        public static AccountBBApprovalStepSingle ByKey(this DataServiceQuery<AccountBBApprovalStep> source, Dictionary<string, object> keys)
        {
            return new AccountBBApprovalStepSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for AccountBBApprovalStep.
        /// </summary>
        public static AccountBBApprovalStepSingle ByKey(this DataServiceQuery<AccountBBApprovalStep> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new AccountBBApprovalStepSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for BankAccountIdentifierB.
        /// </summary>
        public static BankAccountIdentifierBSingle ByKey(this DataServiceQuery<BankAccountIdentifierB> source, Dictionary<string, object> keys)
        {
            return new BankAccountIdentifierBSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for BankAccountIdentifierB.
        /// </summary>
        public static BankAccountIdentifierBSingle ByKey(this DataServiceQuery<BankAccountIdentifierB> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new BankAccountIdentifierBSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for AccountBApprovalStep.
        /// </summary>
        public static AccountBApprovalStepSingle ByKey(this DataServiceQuery<AccountBApprovalStep> source, Dictionary<string, object> keys)
        {
            return new AccountBApprovalStepSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for AccountBApprovalStep.
        /// </summary>
        public static AccountBApprovalStepSingle ByKey(this DataServiceQuery<AccountBApprovalStep> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new AccountBApprovalStepSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for SpecialDay.
        /// </summary>
        public static SpecialDaySingle ByKey(this DataServiceQuery<SpecialDay> source, Dictionary<string, object> keys)
        {
            return new SpecialDaySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for SpecialDay.
        /// </summary>
        public static SpecialDaySingle ByKey(this DataServiceQuery<SpecialDay> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new SpecialDaySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for
        /// PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddress. This type
        /// is both a cast target from PartyBase and a cast source for TParty.
        /// </summary>
        public static PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddressSingle ByKey(this DataServiceQuery<PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddress> source, Dictionary<string, object> keys)
        {
            return new PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddressSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for the same long-named type, composed like the other Int32 overloads.
        /// </summary>
        public static PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddressSingle ByKey(this DataServiceQuery<PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddress> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddressSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Cast from a single PartyBase query to
        /// PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddress. Its result
        /// can be passed on to the first CastToTParty overload, which adds a second type segment.
        /// </summary>
        public static PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddressSingle CastToPartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddress(this DataServiceQuerySingle<PartyBase> source)
        {
                     DataServiceQuerySingle<PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddress> castedSingle = source.CastTo<PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddress>();
            return new PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddressSingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for TOrganizationIdentifier.
        /// </summary>
        public static TOrganizationIdentifierSingle ByKey(this DataServiceQuery<TOrganizationIdentifier> source, Dictionary<string, object> keys)
        {
            return new TOrganizationIdentifierSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for TOrganizationIdentifier.
        /// </summary>
        public static TOrganizationIdentifierSingle ByKey(this DataServiceQuery<TOrganizationIdentifier> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new TOrganizationIdentifierSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for TParty.
        /// </summary>
        public static TPartySingle ByKey(this DataServiceQuery<TParty> source, Dictionary<string, object> keys)
        {
            return new TPartySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for TParty.
        /// </summary>
        public static TPartySingle ByKey(this DataServiceQuery<TParty> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new TPartySingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Cast to TParty from the PartyBase_4Of... single query. Chained after
        /// CastToPartyBase_4Of..., the path ends in the key, then that type's segment, then the
        /// TParty segment.
        /// </summary>
        public static TPartySingle CastToTParty(this DataServiceQuerySingle<PartyBase_4OfTParty_TOrganizationIdentifier_TOrganizationAddress_TNetAddress> source)
        {
                     DataServiceQuerySingle<TParty> castedSingle = source.CastTo<TParty>();
            return new TPartySingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Cast to TParty straight from a PartyBase single query. The path then holds only the
        /// TParty segment after the key, and the overload is chosen by the receiver's static type.
        /// </summary>
        public static TPartySingle CastToTParty(this DataServiceQuerySingle<PartyBase> source)
        {
                     DataServiceQuerySingle<TParty> castedSingle = source.CastTo<TParty>();
            return new TPartySingle(source.Context, castedSingle.GetPath(null));
        }
        /// <summary>
        /// Dictionary form for TOrganizationAddress.
        /// </summary>
        public static TOrganizationAddressSingle ByKey(this DataServiceQuery<TOrganizationAddress> source, Dictionary<string, object> keys)
        {
            return new TOrganizationAddressSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int32 shorthand for TOrganizationAddress.
        /// </summary>
        public static TOrganizationAddressSingle ByKey(this DataServiceQuery<TOrganizationAddress> source, Int32 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new TOrganizationAddressSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for TNetAddress.
        /// </summary>
        public static TNetAddressSingle ByKey(this DataServiceQuery<TNetAddress> source, Dictionary<string, object> keys)
        {
            return new TNetAddressSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for TNetAddress. Its key is Int64, while TOrganizationAddress and
        /// TOrganizationIdentifier above use Int32.
        /// </summary>
        public static TNetAddressSingle ByKey(this DataServiceQuery<TNetAddress> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new TNetAddressSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for EmployeeFileStore.
        /// </summary>
        public static EmployeeFileStoreSingle ByKey(this DataServiceQuery<EmployeeFileStore> source, Dictionary<string, object> keys)
        {
            return new EmployeeFileStoreSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for EmployeeFileStore.
        /// </summary>
        public static EmployeeFileStoreSingle ByKey(this DataServiceQuery<EmployeeFileStore> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new EmployeeFileStoreSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for ContactPhoneE.
        /// </summary>
        public static ContactPhoneESingle ByKey(this DataServiceQuery<ContactPhoneE> source, Dictionary<string, object> keys)
        {
            return new ContactPhoneESingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for ContactPhoneE.
        /// </summary>
        public static ContactPhoneESingle ByKey(this DataServiceQuery<ContactPhoneE> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new ContactPhoneESingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for NetAddressE.
        /// </summary>
        public static NetAddressESingle ByKey(this DataServiceQuery<NetAddressE> source, Dictionary<string, object> keys)
        {
            return new NetAddressESingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for NetAddressE.
        /// </summary>
        public static NetAddressESingle ByKey(this DataServiceQuery<NetAddressE> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new NetAddressESingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for ContactPhoneBBC.
        /// </summary>
        public static ContactPhoneBBCSingle ByKey(this DataServiceQuery<ContactPhoneBBC> source, Dictionary<string, object> keys)
        {
            return new ContactPhoneBBCSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for ContactPhoneBBC.
        /// </summary>
        public static ContactPhoneBBCSingle ByKey(this DataServiceQuery<ContactPhoneBBC> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new ContactPhoneBBCSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for NetAddressBBC.
        /// </summary>
        public static NetAddressBBCSingle ByKey(this DataServiceQuery<NetAddressBBC> source, Dictionary<string, object> keys)
        {
            return new NetAddressBBCSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for NetAddressBBC.
        /// </summary>
        public static NetAddressBBCSingle ByKey(this DataServiceQuery<NetAddressBBC> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new NetAddressBBCSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for NetAddressBB.
        /// </summary>
        public static NetAddressBBSingle ByKey(this DataServiceQuery<NetAddressBB> source, Dictionary<string, object> keys)
        {
            return new NetAddressBBSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for NetAddressBB.
        /// </summary>
        public static NetAddressBBSingle ByKey(this DataServiceQuery<NetAddressBB> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new NetAddressBBSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for NetAddressC.
        /// </summary>
        public static NetAddressCSingle ByKey(this DataServiceQuery<NetAddressC> source, Dictionary<string, object> keys)
        {
            return new NetAddressCSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for NetAddressC.
        /// </summary>
        public static NetAddressCSingle ByKey(this DataServiceQuery<NetAddressC> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new NetAddressCSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for ContactPhoneCC.
        /// </summary>
        public static ContactPhoneCCSingle ByKey(this DataServiceQuery<ContactPhoneCC> source, Dictionary<string, object> keys)
        {
            return new ContactPhoneCCSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for ContactPhoneCC.
        /// </summary>
        public static ContactPhoneCCSingle ByKey(this DataServiceQuery<ContactPhoneCC> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new ContactPhoneCCSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Dictionary form for NetAddressCC, the last entity type handled in this class.
        /// </summary>
        public static NetAddressCCSingle ByKey(this DataServiceQuery<NetAddressCC> source, Dictionary<string, object> keys)
        {
            return new NetAddressCCSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// Int64 shorthand for NetAddressCC. For id 3 it builds a path ending in (3) on this set,
        /// with the same context as the source query.
        /// </summary>
        public static NetAddressCCSingle ByKey(this DataServiceQuery<NetAddressCC> source, Int64 id)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>
            {
                {"Id", id}
            };
            return new NetAddressCCSingle(source.Context, source.GetKeyPath(Serializer.GetKeyString(source.Context, keys)));
        }
    }
    #endregion
}
