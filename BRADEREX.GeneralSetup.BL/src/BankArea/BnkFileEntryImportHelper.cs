/*
 * Checks bank statement files being imported against setup data and against earlier imported
 * statements, recording localized import errors and warnings on the link objects instead of
 * throwing. Each entry-level lookup (currency, transaction currency, statement type) trims and
 * upper-cases the file code, resolves it against setup entities, and on failure adds an
 * ImportError to the entry link and usually returns null. CheckBalancesControl runs once per
 * statement and compares it with the most recently modified imported statement of the same
 * account. GetAccountExtender resolves the statement's Account and hands it to the abstract
 * per-module overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tech.BL;

using System.Diagnostics.CodeAnalysis;
using MiroLin.Tech.BL.ExportImport;
using NHibernate.Linq;
using NHibernate.Criterion;
using NHibernate.Engine;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tools;
using System.Data.SqlTypes;
using MiroLin.BL.Localization;
using MiroLin.BL;



namespace BRADEREX.GeneralSetup.BL.BankArea
{
  #region ExportImport

  /// <summary>
  /// Bank-specific import helper; derived classes supply the link entity types and the account
  /// extender for their module, while this class does the shared validation.
  /// </summary>
  public abstract class BnkFileEntryImportHelper<TFileStatementLink, TFileEntryLink, TImportedEntry> : FileEntryImportHelper<BnkFileStatement, BnkFileStatementEntry, TFileStatementLink, TFileEntryLink, TImportedEntry>
    where TFileStatementLink : EntityExtender<BnkFileStatement, long>, IFileStatementLink, new()
    where TFileEntryLink : EntityExtender<BnkFileStatementEntry, long>, IFileEntryLink<TImportedEntry>, new()
    where TImportedEntry : EntityVersioned<long>
  {

    #region Fields

    /// <summary>
    /// Statement types keyed by the upper-cased composed code, kept for the life of this helper
    /// instance, so each distinct code costs at most one repository query, including codes that
    /// resolve to nothing.
    /// </summary>
    private readonly Dictionary<string, BnkStatementType> _bstCache = new Dictionary<string, BnkStatementType>();

    #endregion Fields



    #region Methods

    #region Protected

    /// <summary>
    /// Returns the account's extender for the module this helper serves, or null when the account
    /// is not set up there; the public overload turns null into an import error.
    /// </summary>
    protected abstract IEntityExtender GetAccountExtender(Account account);


    /// <summary>
    /// Returns the currency for an entry, falling back to the statement account's currency. A
    /// returned null means an error has already been added to fileEntryLnk.
    /// </summary>
    protected virtual Currency LookupCurrency(BnkFileStatementEntry fileEntry, TFileEntryLink fileEntryLnk, Currency accountCurrency)
    {
      #region Параметры

      if (fileEntry == null) throw new ArgumentNullException("fileEntry");
      if (fileEntryLnk == null) throw new ArgumentNullException("fileEntryLnk");

      #endregion Параметры

    
      Currency currency;
      LocalizationHelper.CalculatedLocalizedString resString;
      // Normalized so that, for example, " eur" becomes "EUR" before lookup and comparison.
      string code = fileEntry.Currency?.Trim().ToUpperInvariant();
      // Kept as a delegate, so each error below serializes its own copy of the property caption.
      Func<string> propertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(typeof(BnkFileStatementEntry), "Currency", false).Serialize;
  
      
      if (string.IsNullOrEmpty(code))
      {
        resString = (new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}.")).AddPropertyCaptionParam(typeof(BnkFileStatementEntry), "Currency").AddSRStringParam(typeof(SR), "IsUndefined");
        // With no code in the file and no account currency there is nothing to fall back on, so
        // this is an error rather than a warning.
        if (accountCurrency == null)
        {
          fileEntryLnk.AddError(new ImportError() { Level = ImportErrorLevel.Error, Description = resString.Serialize(), PropertyName = propertyName() });
          return null;
        }
          // Extends the "undefined" message to say that the account currency is used instead, and
          // reports it only as a warning.
          resString.AddNextString(new LocalizationHelper.CalculatedLocalizedString(null, " {0}->{1} '{2}' {3}.").AddPropertyCaptionParam(typeof(BnkFileStatementEntry), "ParentStatement").AddPropertyCaptionParam(typeof(BnkFileStatement), "AccountCurrency", false).AddSimpleStringParam(accountCurrency.Id).AddSRStringParam(typeof(SR), "IsUsedInstead"));
          fileEntryLnk.AddError(new ImportError() { Level = ImportErrorLevel.Warning, Description = resString.Serialize(), PropertyName = propertyName() });
        return accountCurrency;      
      }

      currency = GetCurrencyByCode(code);
  
      // On a failed lookup the error is added and execution falls through to return currency,
      // which is null here.
      if (currency == null)
      {
        resString = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "SetupEntityWithPropertyValueNotFound")).
          AddTypeCaptionParam(typeof(Currency)).
          AddPropertyCaptionParam(typeof(Currency), "Id", false).
          AddSimpleStringParam(code);
        fileEntryLnk.AddError(new ImportError() { Level = ImportErrorLevel.Error, Description = resString.Serialize(), PropertyName = propertyName() });
      }
      else if (accountCurrency != null && (String.Compare(currency.Id, accountCurrency.Id, StringComparison.InvariantCulture) != 0))
      {
        resString = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "Entity1PropertyValueDoesntMatchToEntity2PropertyValue")).
        AddPropertyCaptionParam(typeof(BnkFileStatementEntry), "Currency", true).
        AddSimpleStringParam(currency.Id).
        AddPropertyCaptionParam(typeof(Account), "Currency", true).
        AddSimpleStringParam(accountCurrency.Id);

        fileEntryLnk.AddError(new ImportError() { Level = ImportErrorLevel.Error, Description = resString.Serialize(), PropertyName = propertyName() });
        return null;
      }

      return currency;
    }


    /// <summary>
    /// Resolves the currency of the instructed amount in an entry's details, preferring the source
    /// currency and falling back to the instructed currency. Returns null after adding an error
    /// when neither is usable.
    /// </summary>
    protected virtual Currency LookupTrnCurrency(BnkFileStatementEntryDetails fileEntryDetails, TFileEntryLink fileEntryLnk, Currency entryCurrency = null)
    {
      #region Параметры

      if (fileEntryDetails == null)
        throw new ArgumentNullException("fileEntryDetails");

      if (fileEntryLnk == null)
        throw new ArgumentNullException("fileEntryLnk");

      #endregion Параметры

      var fileEntry = fileEntryDetails.Owner;
  
      Currency currency;
      string propertyName;
      string code = fileEntryDetails.InstructedAmountSourceCurrency?.Trim().ToUpperInvariant();
      string code2 = fileEntryDetails.InstructedAmountCurrency?.Trim().ToUpperInvariant();

      
  
      
  
      // Names the field that errors point to; it switches to the second field when that one
      // supplies the code.
      propertyName = "InstructedAmountSourceCurrency";
  
      if (string.IsNullOrEmpty(code))
      {
        if (string.IsNullOrEmpty(code2))
        {
          fileEntryLnk.AddError(new ImportError() { Level = ImportErrorLevel.Error,
          Description = (new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}, {2} {3}.")).
          AddPropertyCaptionParam(typeof(BnkFileStatementEntryDetails), "InstructedAmountSourceCurrency").
          AddSRStringParam(typeof(SR), "IsUndefined").
          AddPropertyCaptionParam(typeof(BnkFileStatementEntryDetails), "InstructedAmountCurrency", false).
          AddSRStringParam(typeof(SR), "IsUndefinedToo").
          Serialize(),
          PropertyName = (new LocalizationHelper.CalculatedLocalizedString()).AddPropertyCaptionParam(typeof(BnkFileStatementEntryDetails), propertyName).Serialize() 
          });
          return null;
        }
        code = code2;
        propertyName = "InstructedAmountCurrency";
      }
      else if (!string.IsNullOrEmpty(code2))           
      {          
        if (code != code2)
        {           
          var resStr = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "Entity1PropertyValueDoesntMatchToEntity2PropertyValue")).
            AddPropertyCaptionParam(typeof(BnkFileStatementEntryDetails), "InstructedAmountSourceCurrency", true).
            AddSimpleStringParam(code).
            AddPropertyCaptionParam(typeof(BnkFileStatementEntryDetails), "InstructedAmountCurrency", false).
            AddSimpleStringParam(code2);

          fileEntryLnk.AddError(new ImportError() { Level = ImportErrorLevel.Error,
            Description = resStr.Serialize(),
            PropertyName = (new LocalizationHelper.CalculatedLocalizedString()).AddPropertyCaptionParam(typeof(BnkFileStatementEntryDetails), propertyName).Serialize() });

          return null;
        }          
      }
  
      // Short-cut that avoids a currency lookup when the code equals the entry's own currency.
      // With no entryCurrency the left side is null and never equals the non-empty code.
      if ((entryCurrency != null ? entryCurrency.Id.ToUpperInvariant() : null) == code)
        return entryCurrency;
   
      currency = GetCurrencyByCode(code);

      if (currency == null)
      {
        fileEntryLnk.AddError(new ImportError() { Level = ImportErrorLevel.Error,
          Description = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "SetupEntityWithPropertyValueNotFound")).
            AddTypeCaptionParam(typeof(Currency)).
            AddPropertyCaptionParam(typeof(Currency), "Id", false).
            AddSimpleStringParam(code).
            Serialize(),
          PropertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(typeof(BnkFileStatementEntryDetails), propertyName).Serialize() });
      }

      return currency;
    }


    /// <summary>
    /// Callers must pass an already upper-cased code; the dictionary key is case-sensitive and the
    /// query compares against the upper-cased, trimmed stored Code.
    /// </summary>
    private BnkStatementType GetBnkStatementTypeByCode(string code)
    {
      // The ContainsKey check also keeps the Add below from throwing on a code that is already
      // cached.
      if (_bstCache.ContainsKey(code))
        return _bstCache[code];
  
      var statementType = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.FirstOrDefault(bst => bst.Code.Trim().ToUpperInvariant() == code);
      // We should add result to the cache even if result was null 
      _bstCache.Add(code, statementType);
      return statementType;
    }
  
  
    /// <summary>
    /// Finds the statement type for an entry, first by the composed transaction code and then by
    /// the local code. Messages from both attempts are chained into one error or warning text, and
    /// a direction conflict with the entry's credit indicator also yields an error and null.
    /// </summary>
    protected virtual BnkStatementType LookupBnkStatementType(BnkFileStatementEntry fileEntry, TFileEntryLink fileEntryLnk)
    {
      #region Parameters

      if (fileEntry == null) throw new ArgumentNullException("fileEntry");
      if (fileEntryLnk == null) throw new ArgumentNullException("fileEntryLnk");

      #endregion Parameters

      
      BnkStatementType bst = null;
      LocalizationHelper.CalculatedLocalizedString resString = null;
      var code = fileEntry.BankTransactionCode?.Trim();
      string propertyName;


      // An empty main code leaves bst null, so control goes straight to the local-code fallback
      // with this message already started.
      if (string.IsNullOrEmpty(code))
        resString = (new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}.")).AddPropertyCaptionParam(typeof(BnkFileStatementEntry), "BankTransactionCode").AddSRStringParam(typeof(SR), "IsUndefined");
      else
      {
        // Concatenates code, family and sub-family without separators, e.g. " ab", "CD", null
        // gives "ABCD". Missing family parts simply contribute nothing.
        code = (code + (fileEntry.BankTransactionFamilyCode ?? "").Trim() + (fileEntry.BankTransactionSubFamilyCode ?? "").Trim()).ToUpperInvariant();
  
        bst = GetBnkStatementTypeByCode(code);
  
        if (bst == null)
          resString = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "SetupEntityWithPropertyValueNotFound")).
          AddTypeCaptionParam(typeof(BnkStatementType)).
          AddPropertyCaptionParam(typeof(BnkStatementType), "Code", false).
          AddSimpleStringParam(code);
      }
  
      //Try local code:
      if (bst == null)
      {
        propertyName = (new LocalizationHelper.CalculatedLocalizedString()).AddPropertyCaptionParam(typeof(BnkFileStatementEntry), "BankTransactionCode", false).Serialize();
  
        // At this point resString always holds the message from the failed first attempt, so the
        // AddNextString calls below extend it.
        code = fileEntry.BankTransactionLocalCode?.Trim().ToUpperInvariant() ?? "";
        
        if (string.IsNullOrEmpty(code))
        {
          resString.AddNextString((new LocalizationHelper.CalculatedLocalizedString(null, " {0} {1}.")).AddPropertyCaptionParam(typeof(BnkFileStatementEntry), "BankTransactionLocalCode").AddSRStringParam(typeof(SR), "IsUndefinedToo"));
          fileEntryLnk.AddError(new ImportError() { Level = ImportErrorLevel.Error, Description = resString.Serialize(), PropertyName = propertyName });
          return null;
        }
  
  
        bst = GetBnkStatementTypeByCode(code);
  
        if (bst == null)
        {
          resString.AddSeparatorBeforeNextString(" ").AddNextString((new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "SetupEntityCorrespondingToPropertyValueNotFound")).
            AddTypeCaptionParam(typeof(BnkStatementType)).
            AddPropertyCaptionParam(typeof(BnkFileStatementEntry), "BankTransactionLocalCode", false).
            AddSimpleStringParam(code));
            fileEntryLnk.AddError(new ImportError() { Level = ImportErrorLevel.Error, Description = resString.Serialize(), PropertyName = propertyName });
          return null;
        }        
  
        // Success through the local code is still reported, as a warning that carries the whole
        // chain of messages.
        resString.AddSeparatorBeforeNextString(" ").AddNextString((new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "SetupEntityCorrespondingToPropertyValueIsUsedInstead")).
          AddTypeCaptionParam(typeof(BnkStatementType)).
          AddPropertyCaptionParam(typeof(BnkFileStatementEntry), "BankTransactionLocalCode", false).
          AddSimpleStringParam(code));
          fileEntryLnk.AddError(new ImportError() { Level = ImportErrorLevel.Warning, Description = resString.Serialize(), PropertyName = propertyName });
      } 
  
      // Only a conflicting combination fails: a known credit indicator together with a defined
      // direction that disagrees with it, e.g. CreditIndicator true with any direction other than
      // Credit. A null indicator or an Undefined direction accepts the type.
      if (fileEntry.CreditIndicator != null && bst.Direction != TrxDirection.Undefined && (fileEntry.CreditIndicator == true) != (bst.Direction == TrxDirection.Credit))
        resString = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "SetupEntityWithPropertyValueHasPropertyValueWhichDoesntMatchToEntity2PropertyValue")).
        AddTypeCaptionParam(typeof(BnkStatementType)).
        AddPropertyCaptionParam(typeof(BnkStatementType), "Code", false).
        AddSimpleStringParam(bst.Code).
        AddPropertyCaptionParam(typeof(BnkStatementType), "Direction", false).
        AddEnumCaptionParam(typeof(TrxDirection), bst.Direction.ToStringEnum()).
        AddPropertyCaptionParam(typeof(BnkFileStatementEntry), "CreditIndicator", true).
        AddSimpleStringParam(fileEntry.CreditIndicator.ToString());
      else
        return bst;
  
      fileEntryLnk.AddError(new ImportError()
      {
        Level = ImportErrorLevel.Error,
        Description = resString.Serialize(),
        PropertyName = (new LocalizationHelper.CalculatedLocalizedString()).AddPropertyCaptionParam(typeof(BnkFileStatementEntry), "CreditIndicator", false).Serialize()
      });
      return null;
    }
    
    /// <summary>
    /// Runs the continuity checks for one statement in a fixed order: dates against the last
    /// imported statement, earlier statements still pending, the entries' sum against the balance
    /// movement, then opening against the last closing balance. The first failure records the
    /// error, sets statementLink.State and returns; when overrideBalancesControl is set, that
    /// return value is true and the message is only a warning.
    /// </summary>
    public override bool CheckBalancesControl(BnkFileStatement fileStatement, IFileStatementLink statementLink, IReadOnlyList<EntityWithExtenders<BnkFileStatementEntry, long>> statementEntries, bool overrideBalancesControl)
    {
      #region Parameters

      if (fileStatement == null)
        throw new ArgumentNullException("fileStatement");

      if (statementLink == null)
        throw new ArgumentNullException("statementLink");

      #endregion Parameters

      bool isBalancesAmountsContinuityCheckEnabled = IsBalancesAmountsContinuityCheckEnabled;
      BalancesDatesContinuityCheck balancesDatesContinuityCheck = BalancesDatesContinuityCheckMethod;

      // Both checks are switched off by configuration, so every statement passes.
      if (!isBalancesAmountsContinuityCheckEnabled && balancesDatesContinuityCheck == BalancesDatesContinuityCheck.None)
        return true;

      /*
       1) сравнение дат
       2) сравнение остатков
       3) сверка остатка с суммой операций
       */

      var repo = IocContainer.Get<IRepository<TFileStatementLink, long>>();

      // Takes the statement behind the most recently modified imported (or override-imported) link
      // for the same account, not the one with the latest dates. Null means this is the first
      // import for the account and the comparisons against it are skipped.
      var importedFileStatementsForTheSameAccountBnkAcc = repo.Queryable.Where(lnk => (lnk.State == FileStatementImportState.Imported || lnk.State == FileStatementImportState.ImportedBalanceControlOverridden) && lnk.AccountRef == statementLink.AccountRef)
        .OrderByDescending(lnk => lnk.ModificationDateTime)
        .Select(lnk => lnk.Master).FirstOrDefault();

      // Overriding turns each failure into a warning and marks the statement as imported with
      // control overridden instead of rejected.
      ImportErrorLevel importErrorLevel = overrideBalancesControl ? ImportErrorLevel.Warning : ImportErrorLevel.Error;
      FileStatementImportState resultImportState = overrideBalancesControl ? FileStatementImportState.ImportedBalanceControlOverridden : FileStatementImportState.RejectedOnStatementLevel;

      if (importedFileStatementsForTheSameAccountBnkAcc != null)
      {
        if (balancesDatesContinuityCheck != BalancesDatesContinuityCheck.None)
        {
          bool cont = false;
          string message = string.Empty;
          // For example, a last closing date of the 31st with an opening date of the 31st passes
          // LaterOrEqual and EqualOnly but fails LaterOnly.
          switch (balancesDatesContinuityCheck)
          {
            case BalancesDatesContinuityCheck.LaterOrEqual:
              cont = (fileStatement.OpeningBalanceDateTime >= importedFileStatementsForTheSameAccountBnkAcc.ClosingBalanceDateTime);
              message = "BC_StatementOpeningBalanceDateLessThanLastImportedClosingDate";
              break;
            case BalancesDatesContinuityCheck.LaterOnly:
              cont = (fileStatement.OpeningBalanceDateTime > importedFileStatementsForTheSameAccountBnkAcc.ClosingBalanceDateTime);
              message = "BC_StatementOpeningBalanceDateNotLaterThanLastImportedClosingDate";
              break;
            case BalancesDatesContinuityCheck.EqualOnly:
              cont = (fileStatement.OpeningBalanceDateTime == importedFileStatementsForTheSameAccountBnkAcc.ClosingBalanceDateTime);
              message = "BC_StatementOpeningBalanceDateNotEqualToLastImportedClosingDate";
              break;            
          }
         
          if (!cont)
          {
            statementLink.AddError(new ImportError()
            {
              Level = importErrorLevel,
              Description = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR),
                message)).AddSimpleStringParam(importedFileStatementsForTheSameAccountBnkAcc.ClosingBalanceDateTime.ToString()).Serialize(), 
              PropertyName = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR),
                  "OpeningBalanceDateTime")).Serialize()
                  }); 
  
            statementLink.State = resultImportState;
            return overrideBalancesControl;
          }
        }
      }
  
      // Counts not-yet-imported statements of the same account whose opening date lies strictly
      // between the last imported closing date (or the SQL minimum date when there is none) and
      // this statement's opening date. Any such statement has to be imported first. The strict
      // bounds keep this statement's own link out of the count.
      int overlappingStatementsCount = repo.Queryable.Count(lnk => (lnk.State != FileStatementImportState.Imported && lnk.State != FileStatementImportState.ImportedBalanceControlOverridden) && lnk.AccountRef == statementLink.AccountRef && lnk.Master.OpeningBalanceDateTime > (importedFileStatementsForTheSameAccountBnkAcc != null ? importedFileStatementsForTheSameAccountBnkAcc.ClosingBalanceDateTime : SqlDateTime.MinValue.Value) && lnk.Master.OpeningBalanceDateTime < fileStatement.OpeningBalanceDateTime);
  
      if (overlappingStatementsCount > 0)
      {
        statementLink.AddError(new ImportError()
        {
          Level = importErrorLevel,
          Description = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "BC_ThereAreNbEarlierNotImportedStatements")).AddSimpleStringParam(overlappingStatementsCount.ToStringInvariant()).Serialize(),
          PropertyName = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "OpeningBalanceDateTime")).Serialize()
        }); 
        statementLink.State = resultImportState;
        return overrideBalancesControl;
      }
  
      if (isBalancesAmountsContinuityCheckEnabled)
      {
        // Signed sum of entries: credit counts +1, debit −1, an unknown indicator 0, and a
        // reversal flips the sign. Credit 100, debit 30 and a reversed credit 10 give 100 − 30 −
        // 10 = 60.
        decimal amounts =
          statementEntries.Sum(ewext => (ewext.Entity.Amount ?? 0M) * (ewext.Entity.CreditIndicator == true ? 1 : ewext.Entity.CreditIndicator == false ? -1 : 0) * (ewext.Entity.ReversalIndicator == true ? -1 : 1));
  
        // Signed balance movement: a closing credit of 160 minus an opening credit of 100 gives
        // 60, which matches the example sum above.
        decimal result = (fileStatement.ClosingBalanceAmount.Value * (fileStatement.ClosingBalanceCreditIndicator.Value ? 1 : -1))
          - (fileStatement.OpeningBalanceAmount.Value * (fileStatement.OpeningBalanceCreditIndicator.Value ? 1 : -1));

        if (result != amounts)
        {
          statementLink.AddError(new ImportError()
          {
            Level = importErrorLevel,
            Description = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR),
              "BC_DiscrepancyOpeningAndClosingBalanceDoesntMatchToSumEntriesAmounts")).AddSimpleStringParam(result.ToString()).AddSimpleStringParam(amounts.ToString()).Serialize(), 
              PropertyName = SR.OpeningBalanceAmount
              }); 
  
          statementLink.State = resultImportState;
          return overrideBalancesControl;
        }
      }
  
      if (importedFileStatementsForTheSameAccountBnkAcc != null)
      {
        // Passes when the amount check is disabled, when amount and credit indicator both equal
        // the last closing balance, or when both amounts are zero, in which case the indicators
        // are ignored.
        if (!isBalancesAmountsContinuityCheckEnabled
            || (importedFileStatementsForTheSameAccountBnkAcc.ClosingBalanceAmount == fileStatement.OpeningBalanceAmount
            && importedFileStatementsForTheSameAccountBnkAcc.ClosingBalanceCreditIndicator == fileStatement.OpeningBalanceCreditIndicator)
          || (importedFileStatementsForTheSameAccountBnkAcc.ClosingBalanceAmount == 0M && fileStatement.OpeningBalanceAmount == 0M))
          return true;
  
        // Supplies the symbol shown after the last closing amount in the message, chosen by that
        // balance's credit indicator.
        var dirConverter = IocContainer.Get<IDefaultDirectionConverter>();

        statementLink.AddError(new ImportError() { Level = importErrorLevel,
          Description = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "BC_OpeningBalanceDoesntMatchToLastClosingBalance")).
          AddSimpleStringParam(importedFileStatementsForTheSameAccountBnkAcc.ClosingBalanceAmount.ToString()).
          AddSRStringParam(typeof(SR), importedFileStatementsForTheSameAccountBnkAcc.ClosingBalanceCreditIndicator == true ? dirConverter.GetDirectionIncomeSymbol() : dirConverter.GetDirectionExpenseSymbol()).
          Serialize(),
          PropertyName = SR.OpeningBalanceAmount });
  
        statementLink.State = resultImportState;
        return overrideBalancesControl;
      }
  
      return true;
    }
  
    /// <summary>
    /// Resolves the statement's Account (looking it up when the caller passes null, which is also
    /// returned through the ref parameter) and returns the module's extender for it. Problems are
    /// returned in errors instead of being thrown.
    /// </summary>
    public override object GetAccountExtender(IFileStatement fileStatement, ref EntityVersioned<long> account, out IList<IImportError> errors)
    {
      Account acc;

      if (account == null)
      {
        (account, errors) = IocContainer.Get<IFileStatementImportHelper<BnkFileStatement>>().LookupAccount(fileStatement);
        acc = account as Account;
      }
      else
      {
        acc = account as Account;
        // A caller-supplied account starts with an empty error list, so the checks below have a
        // list to add to.
        errors = new List<IImportError>();
      }

      // The account was found but is not an Account, which the bank helper cannot use, so this is
      // fatal.
      if (account != null && acc == null)
        errors.Add(new ImportError() { Level = ImportErrorLevel.Fatal, Description = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "InvalidParentAccountEntityType", account.GetType().Name)).Serialize() });
      if (acc == null)
        return null;
  
      var extender = GetAccountExtender(acc);

      // A null extender means the account is not used in this helper's module; the error names the
      // account code and ModuleID, and null is still returned.
      if (extender == null)
        errors.Add(new ImportError() { Level = ImportErrorLevel.Error, Description = (new LocalizationHelper.CalculatedLocalizedString(typeof(SR), "SetupEntityWithPropertyValueIsNotUsedIn")).
        AddTypeCaptionParam(typeof(Account)).
        AddPropertyCaptionParam(typeof(Account), "Code", false).
        AddSimpleStringParam(acc.Code).
        AddEnumCaptionParam(typeof(ModuleID), ModuleID.ToStringEnum()).
        Serialize(), PropertyName = (new LocalizationHelper.CalculatedLocalizedString()).AddPropertyCaptionParam(typeof(BnkFileStatement), "AccountId", false).Serialize() });
  
      return extender;
    }
  
    #endregion Public 

    #endregion Methods
  }

  #endregion ExportImport

}
