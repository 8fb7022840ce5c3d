/*
 * Resolves the database column names that outstanding-portlet queries use for transaction fields,
 * reading them from NHibernate mapping metadata rather than fixing them in code.
 * InitColumnsNamesByType must run first: it stores the concrete type's metadata in _mapData, then
 * fills the column-name fields, partly through InizializeCommonFields. Each lookup works in one of
 * two ways. It either matches a component type and property name, stepping into nested components,
 * or it takes a relation path from a lambda's text and looks it up in the metadata's Relations.
 * Metadata of BaseTransactionDI serves the general-info, properties and participant columns, and
 * the concrete type's metadata serves the account and interest columns.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping;
using MiroLin.BL;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;

namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    public class DiOutstandingDbFieldsManagment
    {
        /// <summary>
        /// Holds the upper-cased literal "CODE" and does not depend on any mapping.
        /// </summary>
        internal readonly string CODE = "Code".ToUpperInvariant();
        /// <summary>
        /// Column of Currency's DecimalsNumber property, read from the mapping each time an
        /// instance is constructed; First throws if the mapping has no such property.
        /// </summary>
        internal readonly string DECIMALSNUMBER =
            DiDataLoaderHelper.GetTableMetaData(typeof(Currency)).
            NhibMap.UnjoinedPropertyIterator.
            First(x => x.Name == "DecimalsNumber").
            ColumnIterator.First().Text;

        /// <summary>
        /// Mapping metadata of the transaction base type, read for the general info, properties,
        /// participants and renegotiation-date columns of every transaction type.
        /// </summary>
        internal readonly EntityMapMetaData _subClassMapData =
            DiDataLoaderHelper.GetTableMetaData(typeof(BaseTransactionDI));

        /// <summary>
        /// These column-name fields stay null until InitColumnsNamesByType fills them, and each
        /// later call overwrites them for the new type.
        /// </summary>
        internal string COMPANY;
        internal string CONTERPARTY;
        internal string INTERMIDIARY;
        internal string PORTFOLIO;
        internal string TRNCURRECY;
        internal string STARTDATE;
        internal string ENDDATE;
        internal string RATE;
        internal string GENERALSTATUS;
        internal string FOLDER;
        internal string RENOG_DATE;
        internal string TRNNUMBER;
        internal string BNKINITACC;
        internal string INTRCCMPINITACC;
        internal string INTRCCNTRPINITACC;
        internal string GNRLTYPE;
        internal string RATETYPE;
        internal string TRNAMOUNT;
        internal string PERIODICITY;
        internal string DESCRIPTION;
        internal string MARGIN;
        internal string TRNDATE;

        /// <summary>
        /// Metadata of the type last passed to InitColumnsNamesByType; the account, rate, rate
        /// type, margin and periodicity lookups read it.
        /// </summary>
        internal EntityMapMetaData _mapData;

        internal void InitColumnsNamesByType(Type type)
        {
            // This must be set before the lookups below, because the account relations and the
            // interest columns are read from _mapData.
            _mapData = DiDataLoaderHelper.GetTableMetaData(type);

            // StraightLoan and TermDeposit share the short-term setup and pass no transaction-date
            // property; every other type takes the term branch.
            if (type == typeof(StraightLoan) || type == typeof(TermDeposit))
            {
                if (type == typeof(StraightLoan))
                    InizializeCommonFields<StraightLoan, DITransactionProperties, ShortTermTransactionSetup>("StartDate", "EndDate", "TrnAmount");
                else
                    InizializeCommonFields<TermDeposit, DITransactionProperties, ShortTermTransactionSetup>("StartDate", "EndDate", "TrnAmount");

                // The lambda's type only supplies the path at compile time: the text
                // Accounts.BankAccounts.Initial is looked up in the actual type's metadata, so the
                // StraightLoan expression also serves TermDeposit.
                BNKINITACC = GetTableCollNameThroughRelationForEnt<StraightLoan>(x => x.Accounts.BankAccounts.Initial);
                INTRCCMPINITACC = GetTableCollNameThroughRelationForEnt<StraightLoan>(x => x.Accounts.IntercoAccountsCmp.Initial);
                INTRCCNTRPINITACC = GetTableCollNameThroughRelationForEnt<StraightLoan>(x => x.Accounts.IntercoAccountsCntrp.Initial);

                COMPANY = GetTableCollNameThroughRelationForSubEnt<StraightLoan>(x => x.Participants.Company);
                CONTERPARTY = GetTableCollNameThroughRelationForSubEnt<StraightLoan>(x => x.Participants.Counterparty);
                INTERMIDIARY = GetTableCollNameThroughRelationForSubEnt<StraightLoan>(x => x.Participants.Intermediary);
            }
            else
            {
                // Any type other than TermBorrowing, including one not expected here, is
                // initialised as TermLoan.
                if (type == typeof(TermBorrowing))
                    InizializeCommonFields<TermBorrowing, DITransactionProperties, TermBorrowingSetup>("StartDate", "EndDate", "TrnAmount", "TrnDate");
                else
                    InizializeCommonFields<TermLoan, DITransactionProperties, TermLoanSetup>("StartDate", "EndDate", "TrnAmount", "TrnDate");

                // As in the first branch, the TermBorrowing expression only yields the path text;
                // the metadata of the type actually passed is searched.
                BNKINITACC = GetTableCollNameThroughRelationForEnt<TermBorrowing>(x => x.Accounts.BankAccounts.Initial);
                INTRCCMPINITACC = GetTableCollNameThroughRelationForEnt<TermBorrowing>(x => x.Accounts.IntercoAccountsCmp.Initial);
                INTRCCNTRPINITACC = GetTableCollNameThroughRelationForEnt<TermBorrowing>(x => x.Accounts.IntercoAccountsCntrp.Initial);

                COMPANY = GetTableCollNameThroughRelationForSubEnt<TermBorrowing>(x => x.Participants.Company);
                CONTERPARTY = GetTableCollNameThroughRelationForSubEnt<TermBorrowing>(x => x.Participants.Counterparty);
                INTERMIDIARY = GetTableCollNameThroughRelationForSubEnt<TermBorrowing>(x => x.Participants.Intermediary);
            }
        }

        /// <summary>
        /// Fills the columns shared by both families; startDate, endDate, trnAmount and the
        /// optional trnDate name properties of the TProperties component. When trnDate is null or
        /// empty, TRNDATE keeps whatever value it already had.
        /// </summary>
        internal void InizializeCommonFields<TTrn, TProperties, TSetup>(string startDate, string endDate, string trnAmount, string trnDate = null) 
            where TTrn : BaseTermTransaction<TTrn, TSetup>
            where TProperties : BRADEREX.Cash.BL.Data.Transaction.TransactionProperties, new()
            where TSetup : TermTransactionSetup, new()
        {
            PORTFOLIO = GetTableCollNameThroughRelationForSubEnt<TTrn>(x => x.GeneralInfo.Portfolio);
            FOLDER = GetTableCollNameThroughRelationForSubEnt<TTrn>(x => x.GeneralInfo.Folder);
            GNRLTYPE = GetTableCollNameThroughRelationForSubEnt<TTrn>(x => x.GeneralInfo.Type);

            TRNCURRECY = GetTableCollNameThroughRelationForSubEnt<TTrn>(x => x.Properties.TrnCcy);
            TRNNUMBER = GetTableCollNameByPropName(_subClassMapData, typeof(DITransactionGeneralInfo), "TrnNumber");
            GENERALSTATUS = GetTableCollNameByPropName(_subClassMapData, typeof(DITransactionGeneralInfo), "Status");
            DESCRIPTION = GetTableCollNameByPropName(_subClassMapData, typeof(DITransactionGeneralInfo), "Description");
            STARTDATE = GetTableCollNameByPropName(_subClassMapData, typeof(TProperties), startDate);
            ENDDATE = GetTableCollNameByPropName(_subClassMapData, typeof(TProperties), endDate);
            TRNAMOUNT = GetTableCollNameByPropName(_subClassMapData, typeof(TProperties), trnAmount);
            if (!string.IsNullOrEmpty(trnDate))
                TRNDATE = GetTableCollNameByPropName(_subClassMapData, typeof(TProperties), trnDate);

            // The interest columns sit one component deeper: inside the TransactionInterests
            // component, then its Rates or MaturityDates sub-component, in the concrete type's
            // metadata.
            RATE = GetTableCollNameByPropName(_mapData, typeof(TransactionInterests), "FixedRate", "Rates");
            RATETYPE = GetTableCollNameByPropName(_mapData, typeof(TransactionInterests), "RateType", "Rates");
            PERIODICITY = GetTableCollNameByPropName(_mapData, typeof(TransactionInterests), "Periodicity", "MaturityDates");
            MARGIN = GetTableCollNameByPropName(_mapData, typeof(TransactionInterests), "Margin", "Rates");

            RENOG_DATE = GetSimplePropertyName(_subClassMapData, "RenegotiationDate");
        }

        /// <summary>
        /// Finds the first top-level mapped property whose type is componentType, then returns the
        /// first column of its child named propName. A missing property makes First throw, and only
        /// the first column of a multi-column property comes back.
        /// </summary>
        private static string GetTableCollNameByPropName(EntityMapMetaData metaData, Type componentType, string propName)
        {
            var firstNestingLevelComponent =
                GetFirstNestingLevelComponent(metaData, componentType);

            return firstNestingLevelComponent.PropertyIterator.First(x => x.Name == propName).
                ColumnIterator.First().Text;
        }

        /// <summary>
        /// Works like the overload above but first steps into the sub-component
        /// nestedComponentName, for example TransactionInterests, then Rates, then FixedRate.
        /// </summary>
        private static string GetTableCollNameByPropName(EntityMapMetaData mapData, Type componentType, string propName, string nestedComponentName)
        {
            var firstNestingLevelComponent = GetFirstNestingLevelComponent(mapData, componentType);

            return Get_N_NestingLevelComponent(firstNestingLevelComponent, nestedComponentName).
                PropertyIterator.First(x => x.Name == propName).ColumnIterator.First().Text;
        }

        /// <summary>
        /// The as cast yields null when the matched property is not a component, and the caller
        /// then fails when it reads from that null.
        /// </summary>
        private static Component GetFirstNestingLevelComponent(EntityMapMetaData metaData, Type componentType)
        {
            return metaData.NhibMap.UnjoinedPropertyIterator.
                First(x => x.Type.ReturnedClass == componentType).Value as Component;
        }

        /// <summary>
        /// Reads a property mapped directly on the entity rather than inside a component.
        /// </summary>
        private static string GetSimplePropertyName(EntityMapMetaData metaData, string propertyName)
        {
            return metaData.NhibMap.UnjoinedPropertyIterator.
                First(x => x.Name == propertyName).ColumnIterator.First().Text;
        }

        private static Component Get_N_NestingLevelComponent(Component component, string propName)
        {
            return component.PropertyIterator.First(x => x.Name == propName).Value as Component;
        }

        private string GetTableCollNameThroughRelationForEnt<T>(Expression<Func<T, object>> action)
        {
            return GetTableCollNameThroughRelation(action, _mapData);
        }

        private string GetTableCollNameThroughRelationForSubEnt<T>(Expression<Func<T, object>> action)
        {
            return GetTableCollNameThroughRelation(action, _subClassMapData);
        }

        /// <summary>
        /// The path text is used as the key into Relations, and that entry's DBColName is the
        /// result.
        /// </summary>
        private static string GetTableCollNameThroughRelation<T>(Expression<Func<T, object>> action, EntityMapMetaData mapMetaData)
        {
            var path = GetPathForRelation(action);
            return mapMetaData.Relations[path].DBColName;
        }

        /// <summary>
        /// Turns the lambda body into a dotted path by dropping everything up to and including the
        /// first dot, then applying TrimEndChar with ')' so a wrapping conversion leaves no closing
        /// parenthesis; for example, x.Participants.Company becomes Participants.Company.
        /// </summary>
        private static string GetPathForRelation<T>(Expression<Func<T, object>> action)
        {
            var path = action.Body.ToString();
            return path.Remove(0, path.IndexOf('.') + 1).TrimEndChar(')');
        }
    }
}
