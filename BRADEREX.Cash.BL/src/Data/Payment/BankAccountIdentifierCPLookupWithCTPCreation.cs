/*
 * Resolves an imported account identifier string to a BankAccountIdentifierCP and creates the
 * CounterPartyAccount, and if needed the CounterParty, when no identifier matches.
 * GetResultingValue reads the identifier from UsedEntityFields[0] and the other inputs by position
 * in GeneratedFields. It finds a match either by check-digit or branch comparison or through
 * GetIdentifier, then builds new entities or brings the found account and its owner in line with
 * the input. Changes are saved in one transaction with XEye validators switched off, and rolled
 * back on any non-warning error. GetProcessedValue wraps the base flow and afterwards detaches a
 * payment's beneficiary from the session.
 */
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tech.BL;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Settings;
using MiroLin.BL;
using MiroLin.BL.ImportExport;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using BRADEREX.Cash.BL.Setup.Accounts;

#nullable enable

namespace BRADEREX.Cash.BL.Data.Payment
{
  /// <summary>
  /// Lookup that gets ParseParams, GetAllIdentifiers and GetIdentifier from
  /// BankAccountIdentifierBaseLookup and adds the creation and updating of the owning account and
  /// CounterParty.
  /// </summary>
  [DisplayEntityName("BankAccountIdentifierCPLookupWithCTPCreation", typeof(MiroLin.Tech.BL.SR))]
  public class BankAccountIdentifierCPLookupWithCTPCreation : BankAccountIdentifierBaseLookup<BankAccountIdentifierCP, CounterPartyAccount>
  {
    #region Константы

    /// <summary>
    /// Код для создаваемых новых счетов контрагентов
    /// </summary>
    private const string DEF_CP_ACC_CODE_STR = "A";
    /// <summary>
    /// Код для создаваемых новых контрагентов
    /// </summary>
    private const string DEF_CP_CTP_CODE_STR = "AC";
    /// <summary>
    /// Код валюты для создаваемых новых счетов контрагентов
    /// </summary>
    private const string DEF_CP_ACC_CURR_STR = "EUR";

    #endregion

    #region Настройки

    #endregion

    #region Объявления

    #endregion

    #region Свойства

    public override string Description => MiroLin.Tech.BL.SR.BankAccountIdentifierCPLookupWithCTPCreation;

    /// <summary>
    /// Возвращает возможные параметры для данного лукапа
    /// </summary>
    /// <returns>Словарь со списком возможных параметров, где Ключ - имя параметра, а Значение - описание параметра</returns>
    public override IDictionary<string, LookupParam> GetParameters() => AccountIdLookupConsts.Parameters;

    /// <summary>
    /// Static, so the array is built once per type by whichever instance first reads
    /// GeneratedFields, and the GenSuffix inside it, which holds that instance's Name, is kept for
    /// every later instance.
    /// </summary>
    protected static new LookupGeneratedField[]? _fieldsGenerated;

    /// <summary>
    /// Suffix added to each generated field path so that its field name carries this lookup's Name.
    /// </summary>
    private string GenSuffix => $"LOOKUP_GENERATED_FIELD=={Name}";

    /// <summary>
    /// Order is a contract: GetResultingValue reads entries 0 to 8 by index (currency, code,
    /// NonResident, description, country, notes, branch code, branch country, account description).
    /// Inserting or reordering entries shifts those reads. The address entries go through the
    /// beneficiary's address list and are marked multiple.
    /// </summary>
    public override IReadOnlyList<LookupGeneratedField> GeneratedFields => _fieldsGenerated ??= new[] {
      new LookupGeneratedField(new PropertyPathInfo((Expression<Func<Currency, string>>)(e => e.Id), GenSuffix), "", true, isMultiple: false),
      // Ctp
      new LookupGeneratedField(
        new PropertyPathInfo((Expression<Func<CounterParty, string>>)(e => e.Code), GenSuffix),
        "", true, isMultiple: false),
      new LookupGeneratedField(
        new PropertyPathInfo((Expression<Func<CounterParty, bool>>)(e => e.NonResident), GenSuffix),
        "", true, isMultiple: false),
      new LookupGeneratedField(
        new PropertyPathInfo((Expression<Func<CounterParty, string?>>)(e => e.Description), GenSuffix),
        "", true, isMultiple: false),
      new LookupGeneratedField(
        new PropertyPathInfo((Expression<Func<CounterParty, string>>)(e => e.Country.Id), GenSuffix),
        "", true, isMultiple: false),
      new LookupGeneratedField(
        new PropertyPathInfo((Expression<Func<CounterParty, string?>>)(e => e.Notes), GenSuffix),
        "", true, isMultiple: false),
      // CPA
      new LookupGeneratedField(
        new PropertyPathInfo((Expression<Func<CounterPartyAccount, string?>>)(e => e.BranchCode), GenSuffix),
        "", true, isMultiple: false),
      new LookupGeneratedField(
        new PropertyPathInfo((Expression<Func<CounterPartyAccount, string>>)(e => e.BranchCountry.Id), GenSuffix),
        "", true, isMultiple: false),
      new LookupGeneratedField(
        new PropertyPathInfo((Expression<Func<CounterPartyAccount, string?>>)(e => e.Description), GenSuffix),
        "", true, isMultiple: false),
      // Reg address
      new LookupGeneratedField(
        PropertyPathInfo.Create<PaymentTransfer, long, OrganizationAddressCP, int>(
          e => e.Participants!.BenPrty!.Addresses, e => e.Main,
          GenSuffix),
        "", true, isMultiple: true),
      new LookupGeneratedField(
        PropertyPathInfo.Create<PaymentTransfer, long, OrganizationAddressCP, int>(
          e => e.Participants!.BenPrty!.Addresses, e => e.Addr!.Country.Id,
          GenSuffix),
        "", true, isMultiple: true),
      new LookupGeneratedField(
        PropertyPathInfo.Create<PaymentTransfer, long, OrganizationAddressCP, int>(
          e => e.Participants!.BenPrty!.Addresses, e => e.Addr!.Zip,
          GenSuffix),
        "", true, isMultiple: true),
      new LookupGeneratedField(
        PropertyPathInfo.Create<PaymentTransfer, long, OrganizationAddressCP, int>(
          e => e.Participants!.BenPrty!.Addresses, e => e.Addr!.Province,
          GenSuffix),
        "", true, isMultiple: true),
      new LookupGeneratedField(
        PropertyPathInfo.Create<PaymentTransfer, long, OrganizationAddressCP, int>(
          e => e.Participants!.BenPrty!.Addresses, e => e.Addr!.City,
          GenSuffix),
        "", true, isMultiple: true),
      new LookupGeneratedField(
        PropertyPathInfo.Create<PaymentTransfer, long, OrganizationAddressCP, int>(
          e => e.Participants!.BenPrty!.Addresses, e => e.Addr!.Street,
          GenSuffix),
        "", true, isMultiple: true),
      new LookupGeneratedField(
        PropertyPathInfo.Create<PaymentTransfer, long, OrganizationAddressCP, int>(
          e => e.Participants!.BenPrty!.Addresses, e => e.Addr!.Building,
          GenSuffix),
        "", true, isMultiple: true),
      new LookupGeneratedField(
        PropertyPathInfo.Create<PaymentTransfer, long, OrganizationAddressCP, int>(
          e => e.Participants!.BenPrty!.Addresses, e => e.Addr!.Appartment,
          GenSuffix),
        "", true, isMultiple: true),
      new LookupGeneratedField(
        PropertyPathInfo.Create<PaymentTransfer, long, OrganizationAddressCP, int>(
          e => e.Participants!.BenPrty!.Addresses, e => e.Addr!.Line1,
          GenSuffix),
        "", true, isMultiple: true),
      new LookupGeneratedField(
        PropertyPathInfo.Create<PaymentTransfer, long, OrganizationAddressCP, int>(
          e => e.Participants!.BenPrty!.Addresses, e => e.Addr!.Line2,
          GenSuffix),
        "", true, isMultiple: true),
      new LookupGeneratedField(
        PropertyPathInfo.Create<PaymentTransfer, long, OrganizationAddressCP, int>(
          e => e.Participants!.BenPrty!.Addresses, e => e.Addr!.PhoneNumber,
          GenSuffix),
        "", true, isMultiple: true),
    };

    #endregion

    #region Методы

    /// <summary>
    /// Получает из словаря значения свойств (fieldValues) и числового параметра (param) параметры для лукапа,
    /// а затем получает результат лукапа
    /// </summary>
    /// <returns>Возвращает найденное по лукапу значение</returns>
    protected override BankAccountIdentifierCP? GetResultingValue(
      IDictionary<string, object?> fieldValues,
      IDictionary<string, object?> paramValues,
      PropertyPathInfo? lookupEntityPathInfo,
      object? importedMaster,
      out IList<IImportError> errors)
    {
      // Only fieldValues is checked; paramValues and importedMaster may be null.
      if (fieldValues is null) { throw new ArgumentNullException(nameof(fieldValues)); }
      // Repositories and the session helper are resolved from the container on each call.
      var        cpRep      = IocContainer.Get<IRepository<CounterParty, int>>();
      var        countRep   = IocContainer.Get<IRepository<Country, string>>();
      var        accRep     = IocContainer.Get<IRepository<CounterPartyAccount, long>>();
      var ses       = IocContainer.Get<ISessionHelper>();
      var lstErr = new List<IImportError>();
      // Shared with the local functions CreateCP and CorrectCounterPartyFields, which set and edit
      // it.
      CounterParty? cpRes = null;

      // Set only when a new account is created; later it selects the Update overload that saves
      // the entity together with its extenders.
      EntityWithExtenders<CounterPartyAccount, long>? extCreated = null;

      // k starts at 0 and each ++k pre-increments, so the reads below take GeneratedFields 0
      // through 8 in declaration order; a missing key leaves the out value null.
      var k = 0;
      fieldValues.TryGetValue(UsedEntityFields[0].Name!, out object? accIdVal);
      fieldValues.TryGetValue(GeneratedFields[k].Name!, out object? currObj);
      fieldValues.TryGetValue(GeneratedFields[++k].Name!, out object? cpCodeObj);
      fieldValues.TryGetValue(GeneratedFields[++k].Name!, out object? cpNrObj);
      fieldValues.TryGetValue(GeneratedFields[++k].Name!, out object? cpDescrObj);
      fieldValues.TryGetValue(GeneratedFields[++k].Name!, out object? countryObj);
      fieldValues.TryGetValue(GeneratedFields[++k].Name!, out object? cpNotesObj);
      fieldValues.TryGetValue(GeneratedFields[++k].Name!, out object? cpaBranchCodeObj);
      fieldValues.TryGetValue(GeneratedFields[++k].Name!, out object? cpaBranchCountryObj);
      fieldValues.TryGetValue(GeneratedFields[++k].Name!, out object? cpaDescrObj);



      // The identifier must be a non-empty string; otherwise the call throws before any lookup or
      // save.
      if (!(accIdVal is string accIdValStr) || string.IsNullOrEmpty(accIdValStr))
        throw new ArgumentException($"{nameof(accIdVal)}");
      var currStr = currObj as string;
      var cpCode = cpCodeObj as string;
      // The unboxing cast requires the NonResident value to be present as a bool; a null or
      // non-bool value throws here.
      var cpNr = (bool)cpNrObj!;
      var countryStr = countryObj as string;
      // With no country given, the first two characters of the identifier serve as the country Id,
      // e.g. "DE89…" looks up "DE"; an identifier shorter than two characters makes Substring
      // throw. Country is loaded on every path because CorrectCounterPartyFields and the
      // branch-country fallback use it.
      var country = countRep.Get(string.IsNullOrEmpty(countryStr) ? accIdValStr.Substring(0,2) : countryStr, EagerLoadingMode.None); // все равно понадобится
      var cpaBranchCodeStr = cpaBranchCodeObj as string;
      var cpaBranchCountryStr = cpaBranchCountryObj as string;
      // Branch country is loaded only when given; when null, the derived country is used instead
      // where a branch country is set.
      var cpaBranchCountry = string.IsNullOrEmpty(cpaBranchCountryStr) ? null : countRep.Get(cpaBranchCountryStr, EagerLoadingMode.None);

      // Types whose XEye validators are disabled during saving; PaymentTransfer is added below
      // when the master is a payment.
      var extFields = new List<Type> { typeof(CounterParty), typeof(CounterPartyAccount) };

      OrganizationAddressCP? addr = null;
      // Only the out context is used; it receives the property paths registered below.
      FileImportContextHelper.IsImportContextActiveData(out EntityValidationXEYeContext? ctx);
      IEnumerable<BankAccountIdentifierCP>? existingIds = null;

      BankAccountIdentifierCP? resIdCpa = null;
      // For a payment, the beneficiary and credited-account paths are registered on the import
      // context and the beneficiary's main address becomes the address applied to the
      // CounterParty.
      if (importedMaster is PaymentTransfer pt)
      {
        extFields.Add(typeof(PaymentTransfer));

        ctx!.AddProp(pt, PropertyPathInfo.Create<PaymentTransfer, CounterParty>(p => p.Participants.BenPrty));
        ctx.AddProp(pt, PropertyPathInfo.Create<PaymentTransfer, AccountCounterParty2Cash>(p => p.Participants.AccToCr));
        addr = pt.Participants?.BenPrty?.Addresses?.FirstOrDefault(a => a.Main);
      }
      else if (importedMaster is CounterPartyAccount cpaAuto)
      {
        // For an imported account, its owner path is registered, its identifiers are kept for
        // copying into a newly created account, and the owner's main address is taken.
        ctx!.AddProp(cpaAuto, PropertyPathInfo.Create<CounterPartyAccount, CounterParty>(p => p.AccOwner));
        existingIds = cpaAuto.Identifiers?.ToList();
        addr = cpaAuto.AccOwner?.Addresses?.FirstOrDefault(a => a.Main);
      }

      var ctpNeedsUpdate = false;
      var cpaNeedsUpdate = false;
      // The setting is read once; it deactivates only newly created CounterParty and account
      // records.
      var newCtpDisabled = IocContainer.Get<DeactivateCTPOnImportSettings>().Value;
      var ctpNeedsDeactivation = false;
      var cpaNotActiveCD = false;

      // Splits the parameters into the three identifier-kind flags and the check-digit and branch
      // policies.
      base.ParseParams(
        paramValues,
        out var lookForIban,
        out var lookForLocal, out var lookForFreeForm,
        out var checkDigCheck,
        out var branchChk
      );

      // When either policy is Match, candidates are fetched with both policies Ignore and filtered
      // here, so a value that exists but fails the checks can be reported instead of silently
      // missed.
      if (checkDigCheck == AccountIdLookupConsts.AccountIdFieldLookupPolicy.Match
          || branchChk == AccountIdLookupConsts.AccountIdFieldLookupPolicy.Match)
      {
        var foundCandidates = GetAllIdentifiers(
          accIdValStr,
          null,
          lookForIban,
          lookForLocal,
          lookForFreeForm,
          AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore,
          AccountIdLookupConsts.AccountIdFieldLookupPolicy.Ignore);

        foreach (var found in foundCandidates)
        {
          var match = true;
          // The mask comes from the found account's format, so the input is split into fields in
          // the same layout as the candidate.
          var forMask = new AccountFormatModel(found.Owner.Format);
          // A throwaway identifier holding the input value with the candidate's type, compared
          // field by field with the candidate by the helper for each policy set to Match.
          var cand = new BankAccountIdentifierCP
          {
            IdentifierType = found.IdentifierType, // из оригинала нужен тип идентификатора, чтобы заполнить тип проверяемого и найти маску
          };
          cand.SetValue(accIdValStr, forMask.GetFieldsMaskForIdType(found.IdentifierType));

          if (checkDigCheck == AccountIdLookupConsts.AccountIdFieldLookupPolicy.Match)
            match &= EqualsCD_Match(found, cand);
          if (branchChk == AccountIdLookupConsts.AccountIdFieldLookupPolicy.Match)
            match &= EqualsNCD_Match(found, cand);
          // The first candidate passing every enabled check wins; later candidates are not
          // examined.
          if (match)
          {
            resIdCpa = found;
            break;
          }
        }
        // если проверяем контекст, а нашли что-то без проверки контекста (выше оставили границу отбора, чтобы это могло быть), но не отфильтровали по котексту - выдаем ошибку
        if (foundCandidates.Count > 0 && (resIdCpa is null))
          lstErr.Add(new ImportError { Level = ImportErrorLevel.Error, PropertyName = UsedEntityFields[0].Name,
              Description = string.Format(CultureInfo.CurrentCulture, SR.RejectDescrFoundAccountIDsMismatchCheckDigits,
              string.Join(", ", foundCandidates.Select(i => i.Value))) });
      }
      else
      {
        // Without Match policies, a direct lookup by value and currency with the raw parameters.
        resIdCpa = GetIdentifier(accIdValStr, currStr, paramValues: paramValues);
      }

      // The only error possible at this point is the check-digit mismatch; it skips creation,
      // updates and the flush, and the call returns null.
      if (lstErr.Count == 0)
      {
        // No identifier found: obtain a CounterParty through CreateCP, then build a new account
        // and identifier for it.
        if (resIdCpa is null)
        {
          // CounterParty

          CreateCP();

          // CounterPartyAccount
          extCreated = accRep.CreateNewTemplateWithAllExtenders(false);
          // cpCode is non-null here because CreateCP fills it. The suffix builder concatenates
          // Item1 with Item2 + 1 zero-padded to six digits, so Item1 "X1A" with Item2 4 yields
          // "X1A000005".
          var cpaNew = extCreated.Entity;
          cpaNew.Code = accRep.GetUniqueCodeValue(
            $"{cpCode}{DEF_CP_ACC_CODE_STR}",
            additionalPredicate: null,
            suffixBuilder: tpl => tpl.Item1 + $"{tpl.Item2 + 1:000000}",
            true);
          // Without an imported description the account is described by its code.
          cpaNew.Description = cpaDescrObj is string cpaDescrObjStr ? cpaDescrObjStr : cpaNew.Code;
          cpaNew.BranchCode = cpaBranchCodeStr;
          cpaNew.BranchCountry = cpaBranchCountry ?? country;
          // считываем с таблицы настроек по дефолту
          cpaNotActiveCD = newCtpDisabled;
          var formR = IocContainer.Get<IRepository<AccountFormat, short>>();
          // cpRes is non-null after CreateCP. The first format for the owner's country is taken;
          // without one, the format with code "DEF-FREE" is used, and First throws if that format
          // does not exist.
          if (cpRes!.Country != null)
          {
            cpaNew.Format = formR.Queryable.FirstOrDefault(f => f.Country == cpRes.Country);
          }
          if (cpaNew.Format == null)
          {
            cpaNew.Format = formR.Queryable.First(f => f.Code=="DEF-FREE");
          }
          cpaNew.AccOwner = cpRes;
          // An empty or missing currency falls back to DEF_CP_ACC_CURR_STR.
          cpaNew.Currency = IocContainer.Get<IRepository<Currency, string>>()
              .Get(string.IsNullOrEmpty(currStr) ? DEF_CP_ACC_CURR_STR : currStr, EagerLoadingMode.None);

          //Копирование идентификаторов счета
          var bankAccountIBANRep=IocContainer.Get<IRepository<BankAccountIdentifierCP, long>>();


          // When the master was an account with identifiers, each one is copied into the new
          // account and the input value itself is not added; resIdCpa ends as the last copy and is
          // what the call returns.
          if (existingIds != null && existingIds.Any())
          {
            foreach (BankAccountIdentifierCP bac in existingIds)
            {
              resIdCpa = bankAccountIBANRep.CreateNewTemplate();
              cpaNew.Identifiers.Add(resIdCpa);
              resIdCpa.Main= bac.Main;
              resIdCpa.IdentifierGroup= bac.IdentifierGroup;
              resIdCpa.IdentifierType= bac.IdentifierType;
              resIdCpa.Value = bac.Value;
            }
          }
          else
          {
            // Otherwise a single main identifier is made from the input, with its type chosen by
            // the account format.
            resIdCpa = bankAccountIBANRep.CreateNewTemplate();
            cpaNew.Identifiers.Add(resIdCpa);
            resIdCpa.Main = true;
            SetValueAutoType(resIdCpa, accIdValStr, cpaNew.Format);
          }
          // A new account always goes through the save block below.
          cpaNeedsUpdate = true;
        }
        else // Найден СчетКонтрагента
        {
          // Found account: an empty branch country is filled, and a different imported one
          // replaces it; a missing imported branch country keeps the stored one.
          if (resIdCpa.Owner.BranchCountry is null)
          {
            resIdCpa.Owner.BranchCountry = cpaBranchCountry ?? country;
            cpaNeedsUpdate = true;
          }
          else if(!(cpaBranchCountry is null) && resIdCpa.Owner.BranchCountry.Id!=cpaBranchCountry.Id)
          {
            resIdCpa.Owner.BranchCountry = cpaBranchCountry;
            cpaNeedsUpdate = true;
          }
          // Description changes only when the input supplies a string.
          if (cpaDescrObj is string cpaDescr && resIdCpa.Owner.Description != cpaDescr)
          {
            resIdCpa.Owner.Description = cpaDescr;
            cpaNeedsUpdate = true;
          }

          // Branch code is compared even when the input is null, so a missing branch code clears
          // the stored one.
          if (resIdCpa.Owner.BranchCode != cpaBranchCodeStr)
          {
            resIdCpa.Owner.BranchCode = cpaBranchCodeStr;
            cpaNeedsUpdate = true;
          }

          // The found account without an owner gets a new CounterParty with the imported code;
          // unlike CreateCP, no code is generated here.
          cpRes = resIdCpa.Owner.AccOwner;
          if (cpRes is null)
          {
            cpRes = cpRep.CreateNewTemplate();
            cpRes.Code = cpCode!;

            ctpNeedsDeactivation = newCtpDisabled;

            CorrectCounterPartyFields();

            resIdCpa.Owner.AccOwner = cpRes;
            cpaNeedsUpdate = true;
            // измененоеть процессинга нужно здесь проставить явно, так как нужно только для Нового
            ctpNeedsUpdate = true;
          }
          else if (!string.IsNullOrEmpty(cpCode) && cpRes.Code != cpCode)
          {
            lstErr.Add(new ImportError { Level = ImportErrorLevel.Error, PropertyName = GeneratedFields[1].Name,
                Description = string.Format(CultureInfo.CurrentCulture, SR.RejectDescrFoundAccountCTPCodeDiffers, cpRes.Code!) });
          }
          else CorrectCounterPartyFields();
        }
        // ctpNeedsDeactivation is set only when a CounterParty is newly created; it is closed as
        // of today in UTC.
        if (ctpNeedsDeactivation && cpRes is not null)
        {
          cpRes.Active = false;
          cpRes.CloseDate = DateTimeHelper.UtcToday;
          ctpNeedsUpdate = true;
        }

        // cpaNotActiveCD is set only for a newly created account.
        if (cpaNotActiveCD && resIdCpa is not null)
        {
          resIdCpa.Owner.Active = false;
          resIdCpa.Owner.CloseDate = DateTimeHelper.UtcToday;
          cpaNeedsUpdate = true;
        }

        // The CounterParty is saved whenever it changed; account changes are saved only while
        // every collected error is a warning.
        if (ctpNeedsUpdate 
            || (cpaNeedsUpdate && lstErr.All(err => err.Level == ImportErrorLevel.Warning)))
        {
          // After Commit, tr is set to null, so the finally block evicts the touched entities from
          // the session and rolls back only when an exception occurred or a non-warning error was
          // collected.
          ITransactionHelper? tr = ses.BeginTransaction();

          // XEye validators for the types in extFields are off inside the using block, but
          // EntityIsValid still runs the repository validation and turns each failure into an
          // import error.
          try
          {
            // нет у нас страницы редактирования ctp, нет у нас и проверок для обновляемых объектов. к тому же, кажется, тут нет никакой опасности,
            // что постороение страниц ошибок проваливается. так что - BOOM! Боевой режим!
            using (IocContainer.Get<IValidatorDisabler>().TemporaryDisableValidator(extFields,
                     descriptors: new IValidatorDescriptor[] { new XEyeValidatorDescriptor() }))
            {
              if (ctpNeedsUpdate)
              {
                // The CounterParty is saved and flushed before the account is updated.
                if (EntityIsValid(cpRep, cpRes, lstErr))
                {
                  cpRep.Update(cpRes);
                  IocContainer.Get<ISessionHelper>().Flush();
                }
              }

              if (cpaNeedsUpdate)
              {
                if (EntityIsValid(accRep, resIdCpa.Owner, lstErr))
                {
                  // A new account is saved through its extenders wrapper; a found one is saved as
                  // the bare entity.
                  if (extCreated is null)
                  {
                    accRep.Update(resIdCpa.Owner);
                  }
                  else accRep.Update(extCreated);
                }
              }

              // Commit only when no error above warning level was collected, including those added
              // by EntityIsValid.
              if (!lstErr.Any(err => err.Level != ImportErrorLevel.Warning)) { tr!.Commit(); tr = null; }
            }
          }
          finally { if (tr != null) { ses.Evict(cpRes!); ses.Evict(resIdCpa.Owner); ses.Evict(extCreated); ses.Evict(resIdCpa); tr.Rollback(); } }
        }

        // Runs whenever no mismatch error was found, including when nothing needed saving.
        IocContainer.Get<ISessionHelper>().Flush();
      }

      errors = lstErr;
      // Any non-warning error makes the result null even when an identifier was found or built.
      return errors.Any(err => err.Level != ImportErrorLevel.Warning) ? null : resIdCpa;

      // Applies the imported values to cpRes and sets ctpNeedsUpdate for each change. NonResident
      // is always applied, while a null description or notes keeps the stored value. An empty
      // description falls back to the code. With an imported main address, an existing main
      // address takes its Addr and Comment; otherwise the imported address object itself is added.
      // Either way the CounterParty is marked for saving.
      void CorrectCounterPartyFields()
      {
        if (cpRes is null) { return; }
        if (cpNr != cpRes.NonResident)
        {
          cpRes.NonResident = cpNr;
          ctpNeedsUpdate = true;
        }

        var descrStr = cpDescrObj as string;
        if (descrStr is not null && cpRes.Description != descrStr)
        {
          cpRes.Description = descrStr;
          ctpNeedsUpdate = true;
        }
        var notesStr = cpNotesObj as string;
        if (notesStr is not null && cpRes.Notes != notesStr)
        {
          cpRes.Notes = notesStr;
          ctpNeedsUpdate = true;
        }

        if (string.IsNullOrEmpty(cpRes.Description))
        {
          cpRes.Description = cpRes.Code;
          ctpNeedsUpdate = true;
        }

        if (country is not null)
        {
          if (cpRes.Country?.Id != country.Id)
          {
            cpRes.Country = country;
            ctpNeedsUpdate = true;
          }
        }

        if (addr is not null)
        {
          var mAddr = cpRes.Addresses.FirstOrDefault(a => a.Main);
          if (mAddr is not null)
          {
            mAddr.Addr = addr.Addr;
            mAddr.Comment = addr.Comment;
          }
          else
          {
            cpRes.Addresses.Add(addr);
          }
          ctpNeedsUpdate = true;
        }
      }
      // Without an imported code, generates "AC" plus Item2 + 1 as eight digits, e.g. Item1 "AC"
      // with Item2 12 gives "AC00000013". Reuses a CounterParty with that code, otherwise creates
      // one; only a new one takes the deactivation setting. The fields are applied in both cases.
      void CreateCP()
      {
        if (string.IsNullOrEmpty(cpCode)) 
        {
          cpCode = cpRep.GetUniqueCodeValue(
            DEF_CP_CTP_CODE_STR,
            additionalPredicate: null,
            suffixBuilder: tpl => tpl.Item1 + $"{tpl.Item2 + 1:00000000}",
            true);
        }
        cpRes = cpRep.Queryable.FirstOrDefault(cp => cp.Code == cpCode);
        if (cpRes is null)
        {
          cpRes = cpRep.CreateNewTemplate();
          cpRes.Code = cpCode;

          ctpNeedsDeactivation = newCtpDisabled;
        }
        CorrectCounterPartyFields();
      }
    }

    /// <summary>
    /// Runs the base processing, then, for a payment, detaches the beneficiary and flags cash-flow
    /// synchronisation.
    /// </summary>
    public override BankAccountIdentifierCP? GetProcessedValue(
      IDictionary<string, object?> fieldValues,
      IDictionary<string, string?> paramValues,
      PropertyPathInfo? lookupEntityPathInfo,
      object? importedMaster,
      out IList<IImportError> errors)
    {

      var res = base.GetProcessedValue(fieldValues, paramValues, lookupEntityPathInfo, importedMaster, out errors);

      if (importedMaster is PaymentTransfer pt)
      {
        if (pt.Participants?.BenPrty is not null)
        {
          // The beneficiary is evicted from the session before the reference is cleared.
          IocContainer.Get<ISessionHelper>().Evict(pt.Participants!.BenPrty!);
          pt.Participants.BenPrty = null; // для того, чтобы не пытаться апдейтнуть его тем же самым значением с измененными некоторыми полями. те изменения относятся к CTP, а данное изменение - как бы часть процесса
        }
        // Cash flows are synchronised only for a payment whose general info has an empty
        // transaction number.
        if (pt.GeneralInfo != null && string.IsNullOrEmpty(pt.GeneralInfo.TrnNumber))
        {
          pt.SyncCashFlows = true;
        }
      }


      return res;
    }

    /// <summary>
    /// Sets the value with the type the account format accepts it as: IBAN, else local, else free
    /// form (also when the account has no format).
    /// </summary>
    private static void SetValueAutoType(BankAccountIdentifierCP identifier, string value, AccountFormat format)
    {
      // Without a format the value is stored as free form with no fields mask.
      if (format == null)
      {
        identifier.IdentifierType = AccountIDType.FreeForm;
        identifier.SetValue(value, null);
        return;
      }
      var model = new AccountFormatModel(format);
      // The IBAN check runs first, then BBAN, so a value accepted by both masks becomes Iban; a
      // value accepted by neither becomes free form.
      identifier.IdentifierType =
        IBANValidator.IsValidIBAN(value, model.IBANCharsMask, model.IBANFieldsMask, model.Country?.Id, false, out _, null, null, null) ? AccountIDType.Iban
        : IBANValidator.IsValidBBAN(value, model.BBANCharsMask, model.BBANFieldsMask, model.Country?.Id, false, out _, null, null, null) ? AccountIDType.Local
        : AccountIDType.FreeForm;
      // The value is split with the fields mask of the type just chosen.
      identifier.SetValue(value, model.GetFieldsMaskForIdType(identifier.IdentifierType));
    }

    /// <summary>Validates the entity as its repository does before saving; each failure becomes an import error.</summary>
    private static bool EntityIsValid(IRepository repository, object entity, IList<IImportError> errors)
    {
      // Each validation result becomes an Error-level import error with its property path and
      // message; the method returns true only when there are none.
      var results = repository.ValidateEntity(entity);
      foreach (var r in results)
        errors.Add(new ImportError { Level = ImportErrorLevel.Error, PropertyName = r.PropertyPath, Description = r.Message });
      return results.Count == 0;
    }

    #endregion
  }
}
