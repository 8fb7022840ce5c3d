/*
 * Seeds a reconciliation database with test data. One routine creates matching sets of bank
 * statement types and GL types. Three routines then write bank statements, and when a GL account
 * and GL type are found, each gets a paired GL statement on the opposite side. The GL row copies
 * the cheque number, document number and description, adds discrepancy to the amount and shifts
 * both dates by dateDiff, so callers can produce exact matches or controlled mismatches. Every
 * routine runs inside one session from OpenSessionPerAction. The statement routines save in
 * batches through DoInTransaction, then clear their reused lists and evict both statement types
 * from the session's first-level cache before building the next batch. They read bank types and GL
 * types back from the repositories, so with no stored types they write nothing.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Presentation.Test
{
    public partial class DBInitializerRecTests : IDBInitializer
    {
        /// <summary>
        /// Creates maxCount bank statement types and maxCount GL types for each of three groups:
        /// debit, credit and undefined direction. A bank code is a group digit ("1", "2" or "3")
        /// followed by the three-digit index. A GL code is a letter ("C", "D" or "U") followed by
        /// the same index. Debit bank types line up with "C" GL codes and credit bank types with
        /// "D" GL codes, so each bank side sits opposite its GL side by index. With the default of
        /// 10, the method saves 30 bank types and 30 GL types. With maxCount of zero or less, every
        /// loop is skipped.
        /// </summary>
        public static void GenerateBankAndGlTransactionCodes(int maxCount = 10)
        {
            // ReSharper disable once RedundantArgumentDefaultValue
            IocContainer.Get<ISessionHelper>().OpenSessionPerAction(action: () =>
                                                                            {
                                                                                // Both repositories are resolved inside the session
                                                                                // action, so their Update calls run against the
                                                                                // session opened for this action.
                                                                                var bankStatementTypeRepo = IocContainer.Get<IRepository<BnkStatementType, short>>();
                                                                                var glTypeRepo = IocContainer.Get<IRepository<GlType, short>>();
                                                                                // Both lists are presized to maxCount because each
                                                                                // block adds exactly maxCount items. They are reused
                                                                                // by all three blocks and emptied after each save.
                                                                                var glTypes = new List<GlType>(maxCount);
                                                                                var bankStatementTypes = new List<BnkStatementType>(maxCount);

                                                                                #region Debet transactions

                                                                                // Debit block. For i = 7, the bank type gets code
                                                                                // "1007", description "Bank Code D7" and Debit
                                                                                // direction, and the GL type gets code "C007" and
                                                                                // "Gl Code C7". The "000" format pads to at least
                                                                                // three digits but never truncates: i = 1000 yields
                                                                                // "1000", so the bank code becomes "11000".
                                                                                for (int i = 1; i <= maxCount; i++)
                                                                                {
                                                                                    // The index is formatted with the invariant culture,
                                                                                    // so the codes do not depend on the machine's
                                                                                    // regional settings.
                                                                                    var trnType = new BnkStatementType
                                                                                                  {
                                                                                                      Code = "1" + i.ToString("000", Cult.Inv()),
                                                                                                      Description = "Bank Code D" + i.ToStringInvariant(),
                                                                                                      Direction = TrxDirection.Debit
                                                                                                  };
                                                                                    var glType = new GlType
                                                                                                 {
                                                                                                     Code = "C" + i.ToString("000", Cult.Inv()),
                                                                                                     Description = "Gl Code C" + i.ToStringInvariant()
                                                                                                 };
                                                                                    bankStatementTypes.Add(trnType);
                                                                                    glTypes.Add(glType);
                                                                                }

                                                                                // Each block saves its bank types first and its GL
                                                                                // types second, passing the whole list to Update at
                                                                                // once.
                                                                                bankStatementTypeRepo.Update(bankStatementTypes);
                                                                                glTypeRepo.Update(glTypes);
                                                                                // The lists must be emptied here because the next
                                                                                // block appends to the same instances. Without this,
                                                                                // the credit block's save would hand the debit rows
                                                                                // to Update a second time.
                                                                                bankStatementTypes.Clear();
                                                                                glTypes.Clear();

                                                                                #endregion

                                                                                #region Credit Transactions

                                                                                // Credit block. Bank codes start with "2" and carry
                                                                                // Credit direction, and GL codes start with "D". For
                                                                                // i = 3, this gives bank "2003" ("Bank Code C3") and
                                                                                // GL "D003" ("Gl Code D3").
                                                                                for (int i = 1; i <= maxCount; i++)
                                                                                {
                                                                                    var trnType = new BnkStatementType
                                                                                                  {
                                                                                                      Code = "2" + i.ToString("000", Cult.Inv()),
                                                                                                      Description = "Bank Code C" + i.ToStringInvariant(),
                                                                                                      Direction = TrxDirection.Credit
                                                                                                  };
                                                                                    var glType = new GlType
                                                                                                 {
                                                                                                     Code = "D" + i.ToString("000", Cult.Inv()),
                                                                                                     Description = "Gl Code D" + i.ToStringInvariant()
                                                                                                 };
                                                                                    bankStatementTypes.Add(trnType);
                                                                                    glTypes.Add(glType);
                                                                                }

                                                                                // The credit rows are saved the same way as the
                                                                                // debit rows, bank types before GL types.
                                                                                bankStatementTypeRepo.Update(bankStatementTypes);
                                                                                glTypeRepo.Update(glTypes);
                                                                                bankStatementTypes.Clear();
                                                                                glTypes.Clear();

                                                                                #endregion

                                                                                #region Unassociated transacions

                                                                                // Undefined block. Bank codes start with "3" and
                                                                                // carry the Undefined direction, and GL codes start
                                                                                // with "U". For i = 10, this gives "3010" and
                                                                                // "U010".
                                                                                for (int i = 1; i <= maxCount; i++)
                                                                                {
                                                                                    var trnType = new BnkStatementType
                                                                                                  {
                                                                                                      Code = "3" + i.ToString("000", Cult.Inv()),
                                                                                                      Description = "Bank Code U" + i.ToStringInvariant(),
                                                                                                      Direction = TrxDirection.Undefined
                                                                                                  };
                                                                                    var glType = new GlType
                                                                                                 {
                                                                                                     Code = "U" + i.ToString("000", Cult.Inv()),
                                                                                                     Description = "Gl Code U" + i.ToStringInvariant()
                                                                                                 };

                                                                                    bankStatementTypes.Add(trnType);
                                                                                    glTypes.Add(glType);
                                                                                }

                                                                                // This last save completes the three groups. With
                                                                                // maxCount = 10, the codes run 1001–1010, 2001–2010
                                                                                // and 3001–3010 on the bank side and C001–C010,
                                                                                // D001–D010 and U001–U010 on the GL side.
                                                                                bankStatementTypeRepo.Update(bankStatementTypes);
                                                                                glTypeRepo.Update(glTypes);
                                                                                bankStatementTypes.Clear();
                                                                                glTypes.Clear();

                                                                                #endregion
                                                                            });
        }

        /// <summary>
        /// Writes statements for the single account whose master code is "CMP1ACC1". Each stored
        /// bank statement type gets maxCount + 1 bank statements, 3001 with the default, dated
        /// around the current month of 2016. When the account has a GL account and a GL type is
        /// resolved, each bank statement gets a mirrored GL statement on that first GL account.
        /// Everything is saved in one transaction per bank type. dateDiff shifts the GL dates and
        /// discrepancy is added to the GL amounts. Both are also written into the description as a
        /// readable note.
        /// </summary>
        public static void GenerateReconciliationBankStatementsCMP1ACC1(int maxCount = 3000, int dateDiff = 0, decimal discrepancy = 0m)
        {
            // The same session helper is used to open the session and, later, to run each batch
            // transaction and evict cached statements.
            var ses = IocContainer.Get<ISessionHelper>();

            ses.OpenSessionPerAction(action: () =>
                                             {
                                                 // First requires a matching account and throws when
                                                 // none is found, so the "CMP1ACC1" account must be
                                                 // seeded before this runs.
                                                 var acc = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(a => a.Master.Code == "CMP1ACC1");
                                                 var bankStatementTypeRepo = IocContainer.Get<IRepository<BnkStatementType, short>>();
                                                 // Every generated row uses the currency loaded by
                                                 // key "EUR". Its Id also appears in the discrepancy
                                                 // note of the description.
                                                 var currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR");

                                                 // The seed is the millisecond part of the current
                                                 // time, a value from 0 to 999.
                                                 var rnd = new Random(DateTimeHelper.Now.Millisecond);

                                                 var glTypes=IocContainer.Get<IRepository<GlType, short>>();

                                                 // Only the account's first GL account is used. When
                                                 // the account has none, this stays null and only
                                                 // bank statements are written, because the pairing
                                                 // check below fails for every row.
                                                 GlAccount2Rec glAccount2Rec = null;

                                                 if (acc.GlAccounts.Count > 0)
                                                 {
                                                     glAccount2Rec = acc.GlAccounts.FirstOrDefault();
                                                 }

                                                 // Both repositories are resolved once and reused for
                                                 // every batch.
                                                 var repoStatement = IocContainer.Get<IRepository<BnkStatement, long>>();
                                                 var repoGlStatement = IocContainer.Get<IRepository<GlStatement, long>>();

                                                 // These lists collect one batch per bank type. They
                                                 // are emptied after every save so each transaction
                                                 // holds only that type's rows.
                                                 var statements = new List<BnkStatement>();
                                                 var glStatements = new List<GlStatement>();


                                                 // Each stored bank statement type produces its own
                                                 // batch and its own transaction.
                                                 foreach (BnkStatementType trnCode in bankStatementTypeRepo.GetAll())
                                                 {
                                                     // The GL type comes from GetCorrespondingGlType.
                                                     // When that returns null, it falls back to the first
                                                     // GL type in the table. If the table is empty,
                                                     // glType stays null and no GL rows are paired for
                                                     // this bank type.
                                                     GlType glType = GetCorrespondingGlType(trnCode, glTypes) ?? glTypes.Queryable.FirstOrDefault();

                                                     // The bound is inclusive, so each bank type gets
                                                     // maxCount + 1 rows: with the default 3000, that is
                                                     // 3001 bank statements and up to 3001 GL statements.
                                                     for (int i = 0; i <= maxCount; i++)
                                                     {
                                                         // The cheque number, voucher and document number are
                                                         // random text plus a random integer. The cheque and
                                                         // document numbers are copied into the GL row,
                                                         // giving each pair the same keys for matching.
                                                         string chq = RandomString(5, false) + rnd.NextInt32().ToStringInvariant();
                                                         string voucher = RandomString(5, false) + rnd.NextInt32().ToStringInvariant();
                                                         string docNb = RandomString(25, false) + rnd.NextInt32().ToStringInvariant();
                                                         // Math.Round on a decimal rounds to a whole number,
                                                         // taking the even neighbour at a midpoint: 2.5
                                                         // becomes 2 and 3.5 becomes 4. Amounts therefore
                                                         // carry no fraction.
                                                         decimal amt = Math.Round(rnd.NextDecimal());


                                                         #region Report

                                                         string description;
                                                         // The builder is only touched through Value when one
                                                         // of the notes below is appended. When both
                                                         // discrepancy and dateDiff are zero, nothing is
                                                         // appended.
                                                         var reportBldr = PooledStringBuilder.GetLazy(512);

                                                         try
                                                         {
                                                             // With discrepancy 5 and dateDiff 3, the notes join
                                                             // into "To Generate 5 EUR balancing record To Find 3
                                                             // days difference". With only dateDiff set, the text
                                                             // starts with a space.
                                                             if (discrepancy != Decimal.Zero)
                                                             {
                                                                 reportBldr.Value.Append("To Generate ")
                                                                           .Append(discrepancy.ToStringInvariant())
                                                                           .Append(' ')
                                                                           .Append(currency.Id)
                                                                           .Append(" balancing record");
                                                             }

                                                             if (dateDiff != 0)
                                                             {
                                                                 reportBldr.Value.Append(" To Find ")
                                                                           .Append(dateDiff.ToStringInvariant())
                                                                           .Append(" days difference");
                                                             }

                                                             // When no note was appended, the description falls
                                                             // back to 50 random characters, so each pair still
                                                             // shares a distinct description.
                                                             description = reportBldr.IsValueCreated && reportBldr.Value.Length > 0 ? reportBldr.Value.ToString() : RandomString(50, false);
                                                         }
                                                         finally
                                                         {
                                                             // Free sits in finally, so the pooled builder is
                                                             // handed back even if building the text throws.
                                                             PooledStringBuilder.Free(reportBldr);
                                                         }

                                                         #endregion

                                                         // TrnDate is the first day of the current month, in
                                                         // 2016, moved by Random.Next(-200, 200), which
                                                         // yields -200 to 199 days. In March, an offset of
                                                         // -10 gives 2016-02-20. IsDebit is true only for
                                                         // Debit-direction types, so Credit and Undefined
                                                         // types both produce credit rows.
                                                         var bnkstatement = new BnkStatement
                                                                            {
                                                                                Account = acc,
                                                                                Amount = amt,
                                                                                TrnDate = new DateTime(2016, DateTimeHelper.UtcNow.Month, 1).AddDays(rnd.Next(-200, 200)),
                                                                                ChequeNB = chq,
                                                                                Description = description,
                                                                                DocumentNB = docNb,
                                                                                IsDebit = trnCode.Direction == TrxDirection.Debit,
                                                                                StatementTp = trnCode,
                                                                                TrnAmount = amt,
                                                                                TrnCurrency = currency,
                                                                                ValueDate = new DateTime(2016, DateTimeHelper.UtcNow.Month, 1),
                                                                                Origin = BnkStatementOrigin.Default,
                                                                            };
                                                         // This replaces the ValueDate set in the
                                                         // initializer, so the bank value date always ends up
                                                         // two days after TrnDate.
                                                         bnkstatement.ValueDate = bnkstatement.TrnDate.AddDays(2);

                                                         statements.Add(bnkstatement);


                                                         // A GL row is added only when both a GL account and
                                                         // a GL type were found. Otherwise, the bank
                                                         // statement is saved without a counterpart.
                                                         if (glAccount2Rec != null && glType != null)
                                                         {
                                                             // The GL row mirrors the bank row on the opposite
                                                             // side. With amt 120, discrepancy 0.5 and dateDiff
                                                             // 3, it gets amount 120.5, TrnDate three days after
                                                             // the bank TrnDate and ValueDate three days after
                                                             // the bank ValueDate, which is five days after the
                                                             // bank TrnDate.
                                                             var glStatement = new GlStatement
                                                                               {
                                                                                   Amount = amt + discrepancy,
                                                                                   TrnDate = bnkstatement.TrnDate.AddDays(dateDiff),
                                                                                   ChequeNB = chq,
                                                                                   VoucherNB = voucher,
                                                                                   Description = description,
                                                                                   DocumentNB = docNb,
                                                                                   ExternalRef = RandomString(20, false),
                                                                                   Account = glAccount2Rec,
                                                                                   GlTp = glType,
                                                                                   IsDebit = !bnkstatement.IsDebit,
                                                                                   TrnAmount = amt + discrepancy,
                                                                                   TrnCurrency = currency,
                                                                                   ValueDate = bnkstatement.ValueDate.AddDays(dateDiff),
                                                                                   Origin = GlStatementOrigin.Default
                                                                               };

                                                             glStatements.Add(glStatement);
                                                         }
                                                     }

                                                     // The bank rows and GL rows of one bank type are
                                                     // saved in a single transaction, so a failure in
                                                     // either Update leaves neither half of that batch in
                                                     // place.
                                                     ses.DoInTransaction(action: () =>
                                                                                 {
                                                                                     repoStatement.Update(statements);
                                                                                     repoGlStatement.Update(glStatements);
                                                                                 });
                                                     // The lists are emptied after the save so the next
                                                     // bank type's batch does not carry these rows to
                                                     // Update again.
                                                     statements.Clear();
                                                     glStatements.Clear();

                                                     // Evicting both statement types from the first-level
                                                     // cache keeps the session from holding every saved
                                                     // row, which matters with thousands of rows per
                                                     // type.
                                                     ses.Evict1stLevelCacheByType<GlStatement>();
                                                     ses.Evict1stLevelCacheByType<BnkStatement>();
                                                 }
                                             });
        }


        /// <summary>
        /// Generates pairs for every account that has GL accounts, for each of its GL accounts and
        /// every bank type with a stored GL correspondence, on days 1 to 29 (1 to 28 in February)
        /// of the current month in 2016. The number of rows grows with accounts × GL accounts ×
        /// types × 29 × (maxCount + 1).
        /// </summary>
        public static void GenerateReconciliationBankStatements(int maxCount = 100, int dateDiff = 0, decimal discrepancy = 0m)
        {
            // The helper opens the session and later runs each batch transaction and eviction.
            var ses = IocContainer.Get<ISessionHelper>();
            ses.OpenSessionPerAction(action: () =>
                                             {
                                                 IRepository<Account2Rec, long> repoAccount = IocContainer.Get<IRepository<Account2Rec, long>>();
                                                 IRepository<BnkStatementType, short> bankStatementTypeRepo = IocContainer.Get<IRepository<BnkStatementType, short>>();
                                                 // Every row is priced in the currency loaded by key
                                                 // "EUR".
                                                 Currency currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR");

                                                 // The seed is the millisecond part of the current
                                                 // time, from 0 to 999.
                                                 var rnd = new Random(DateTimeHelper.Now.Millisecond);

                                                 IRepository<GlType, short> glTypes = IocContainer.Get<IRepository<GlType, short>>();

                                                 IRepository<BnkStatement, long> repoStatement = IocContainer.Get<IRepository<BnkStatement, long>>();
                                                 IRepository<GlStatement, long> repoGlStatement = IocContainer.Get<IRepository<GlStatement, long>>();

                                                 // These lists hold one batch: all days for one
                                                 // account, GL account and bank type. They are
                                                 // emptied after each save.
                                                 var statements = new List<BnkStatement>();
                                                 var glStatements = new List<GlStatement>();


                                                 // Accounts without GL accounts are skipped, since
                                                 // there is nothing to pair their bank statements
                                                 // with.
                                                 foreach (Account2Rec acc in repoAccount.GetAll())
                                                 {
                                                     if (acc.GlAccounts.Count == 0)
                                                     {
                                                         continue;
                                                     }

                                                     // Every GL account of the account gets its own full
                                                     // set of pairs. All of them share the same bank
                                                     // account on the bank side.
                                                     foreach (var glAcc in acc.GlAccounts)
                                                     {
                                                         // The bank types are read again for each GL account,
                                                         // and each type becomes its own batch.
                                                         foreach (BnkStatementType trnCode in bankStatementTypeRepo.GetAll())
                                                         {
                                                             // The GL type is found by looking up the bank type's
                                                             // code in _flowCorrespondence and matching the
                                                             // result against GL type codes with an
                                                             // invariant-culture comparison.
                                                             GlType glType = glTypes.Queryable.FirstOrDefault(glcode => glcode.Code.Equals(_flowCorrespondence[trnCode.Code], StringComparison.InvariantCulture));

                                                             // A bank type with no matching GL type is skipped
                                                             // entirely, so no rows and no transaction are
                                                             // produced for it.
                                                             if (glType == null)
                                                             {
                                                                 continue;
                                                             }

                                                             // TrnDate uses day dt - 1 and ValueDate uses day dt,
                                                             // so the value date is always one day after the
                                                             // transaction date. Capping dt by DaysInMonth keeps
                                                             // the ValueDate day valid for the month. For
                                                             // example, April 2016 has 30 days, so the last
                                                             // ValueDate is April 30.
                                                             for (int dt = 2; dt <= Math.Min(30, DateTime.DaysInMonth(2016, DateTimeHelper.UtcNow.Month)); dt++)
                                                             {
                                                                 // The loop bound is inclusive: maxCount + 1 pairs
                                                                 // per day, and up to 29 days per GL account and bank type.
                                                                 // With the default 100, that is 2929 pairs per
                                                                 // combination.
                                                                 for (int i = 0; i <= maxCount; i++)
                                                                 {
                                                                     // The cheque and document numbers are copied into
                                                                     // the GL row below, so both sides of a pair carry
                                                                     // the same keys.
                                                                     string chq = RandomString(5, false) + rnd.NextInt32().ToStringInvariant();
                                                                     string voucher = RandomString(5, false) + rnd.NextInt32().ToStringInvariant();
                                                                     string docNb = RandomString(25, false) + rnd.NextInt32().ToStringInvariant();
                                                                     // Math.Round makes the amount a whole number, with
                                                                     // midpoints going to the even neighbour.
                                                                     decimal amt = Math.Round(rnd.NextDecimal());


                                                                     #region Report

                                                                     string description;
                                                                     // The description notes and the random fallback work
                                                                     // as in
                                                                     // GenerateReconciliationBankStatementsCMP1ACC1.
                                                                     var reportBldr = PooledStringBuilder.GetLazy(512);

                                                                     try
                                                                     {
                                                                         if (discrepancy != Decimal.Zero)
                                                                         {
                                                                             reportBldr.Value.Append("To Generate ")
                                                                                       .Append(discrepancy.ToStringInvariant())
                                                                                       .Append(' ')
                                                                                       .Append(currency.Id)
                                                                                       .Append(" balancing record");
                                                                         }

                                                                         if (dateDiff != 0)
                                                                         {
                                                                             reportBldr.Value.Append(" To Find ")
                                                                                       .Append(dateDiff.ToStringInvariant())
                                                                                       .Append(" days difference");
                                                                         }

                                                                         // With both discrepancy and dateDiff at zero,
                                                                         // nothing is appended and the pair shares a
                                                                         // 50-character random description.
                                                                         description = reportBldr.IsValueCreated && reportBldr.Value.Length > 0 ? reportBldr.Value.ToString() : RandomString(50, false);
                                                                     }
                                                                     finally
                                                                     {
                                                                         // The pooled builder is returned in finally, even
                                                                         // when building the text throws.
                                                                         PooledStringBuilder.Free(reportBldr);
                                                                     }

                                                                     #endregion

                                                                     // ModifiedBy is read from the current user session
                                                                     // for every row, so a user must be logged in for the
                                                                     // session. IsDebit is true only for Debit-direction
                                                                     // types.
                                                                     var bnkStatement = new BnkStatement
                                                                                        {
                                                                                            Account = acc,
                                                                                            Amount = amt,
                                                                                            TrnDate = new DateTime(2016, DateTimeHelper.UtcNow.Month, dt - 1),
                                                                                            ChequeNB = chq,
                                                                                            Description = description,
                                                                                            DocumentNB = docNb,
                                                                                            IsDebit = trnCode.Direction == TrxDirection.Debit,
                                                                                            StatementTp = trnCode,
                                                                                            TrnAmount = amt,
                                                                                            TrnCurrency = currency,
                                                                                            ValueDate = new DateTime(2016, DateTimeHelper.UtcNow.Month, dt),
                                                                                            ModifiedBy = IocContainer.Get<IUserSession>().CurrentUser.Entity,
                                                                                            Origin = BnkStatementOrigin.Default
                                                                                        };

                                                                     statements.Add(bnkStatement);

                                                                     // The GL dates apply dateDiff on top of the bank
                                                                     // dates and may cross into another month. With dt =
                                                                     // 2 and dateDiff = -3, the GL TrnDate is the first
                                                                     // of the month minus three days, which falls in the
                                                                     // previous month. Amounts carry the discrepancy and
                                                                     // IsDebit is the opposite of the bank row.
                                                                     var glStatement = new GlStatement
                                                                                       {
                                                                                           Amount = amt + discrepancy,
                                                                                           TrnDate = new DateTime(2016, DateTimeHelper.UtcNow.Month, dt - 1).AddDays(dateDiff),
                                                                                           ChequeNB = chq,
                                                                                           VoucherNB = voucher,
                                                                                           Description = description,
                                                                                           DocumentNB = docNb,
                                                                                           ExternalRef = RandomString(20, false),
                                                                                           Account = glAcc,
                                                                                           GlTp = glType,
                                                                                           IsDebit = !bnkStatement.IsDebit,
                                                                                           TrnAmount = amt + discrepancy,
                                                                                           TrnCurrency = currency,
                                                                                           ValueDate = new DateTime(2016, DateTimeHelper.UtcNow.Month, dt).AddDays(dateDiff),
                                                                                           ModifiedBy = IocContainer.Get<IUserSession>().CurrentUser.Entity,
                                                                                           Origin = GlStatementOrigin.Default
                                                                                       };

                                                                     // Each GL statement is added right after its bank
                                                                     // statement, so both lists grow in step within a
                                                                     // batch.
                                                                     glStatements.Add(glStatement);
                                                                 }
                                                             }

                                                             // One transaction saves all days of one account, GL
                                                             // account and bank type combination, the bank rows
                                                             // first and the GL rows second.
                                                             ses.DoInTransaction(action: () =>
                                                                                         {
                                                                                             repoStatement.Update(statements);
                                                                                             repoGlStatement.Update(glStatements);
                                                                                         });
                                                             // The lists are emptied after the save so the next
                                                             // combination starts with an empty batch.
                                                             statements.Clear();
                                                             glStatements.Clear();

                                                             // Evicting both statement types after each batch
                                                             // keeps the session's first-level cache from growing
                                                             // across combinations.
                                                             ses.Evict1stLevelCacheByType<GlStatement>();
                                                             ses.Evict1stLevelCacheByType<BnkStatement>();
                                                         }
                                                     }
                                                 }
                                             });
        }



        /// <summary>
        /// Builds a large data set for accounts whose master belongs to the owner with code "CMPA".
        /// For each such account with a GL account, a block of GL type Ids is chosen from the
        /// account's position in the sequence. Bank types are then found by reverse lookup in
        /// _flowCorrespondence, and maxCount pairs are written for each day from the 1st to the
        /// 25th of the current month in 2016. Each GL type iteration is saved as one transaction,
        /// followed by cache eviction.
        /// </summary>
        public static void GenerateReconciliationBankStatementsForPerformance(int maxCount = 100, int dateDiff = 0, decimal discrepancy = 0m)
        {
            ISessionHelper ses = IocContainer.Get<ISessionHelper>();

            ses.OpenSessionPerAction(action: () =>
                                             {
                                                 // Only accounts whose master's owner code is "CMPA"
                                                 // take part. Their enumeration order decides which
                                                 // block of GL type Ids each account gets.
                                                 IEnumerable<Account2Rec> accs = IocContainer.Get<IRepository<Account2Rec, long>>().GetAll().Where(x => x.Master.AccOwner.Code == "CMPA");

                                                 IRepository<BnkStatementType, short> bankStatementTypeRepo = IocContainer.Get<IRepository<BnkStatementType, short>>();

                                                 Currency currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR");

                                                 // The seed is the millisecond part of the current
                                                 // time, from 0 to 999.
                                                 var rnd = new Random(DateTimeHelper.Now.Millisecond);

                                                 IRepository<GlType, short> glTypes = IocContainer.Get<IRepository<GlType, short>>();

                                                 IRepository<BnkStatement, long> repoStatement = IocContainer.Get<IRepository<BnkStatement, long>>();
                                                 IRepository<GlStatement, long> repoGlStatement = IocContainer.Get<IRepository<GlStatement, long>>();

                                                 var statements = new List<BnkStatement>();
                                                 var glStatements = new List<GlStatement>();

                                                 // accNb counts only accounts that have GL accounts,
                                                 // because the continue below skips the increment at
                                                 // the end of the loop body. It picks the block of GL
                                                 // type Ids each account uses.
                                                 int accNb = 0;

                                                 foreach (Account2Rec acc in accs)
                                                 {
                                                     if (acc.GlAccounts.Count == 0)
                                                     {
                                                         continue;
                                                     }

                                                     // All GL statements of an account go to its first GL
                                                     // account.
                                                     GlAccount2Rec glAcc = acc.GlAccounts.FirstOrDefault();

                                                     // gl walks offsets 0 to 11, each naming one GL type
                                                     // Id for this account.
                                                     for (int gl = 0; gl < 12; gl++)
                                                     {
                                                         // The first 134 counted accounts use offsets 0 to
                                                         // 10, which is 11 GL types. Later accounts also use
                                                         // offset 11, which is 12 GL types.
                                                         if (accNb < 134 && gl == 11)
                                                         {
                                                             continue;
                                                         }

                                                         // Integer division splits accounts into groups of
                                                         // 67, each group moving the Id range by 11. Account
                                                         // 70 with gl 3 gives 3 + 11 + 1 = 15. Account 140
                                                         // with gl 11 gives 11 + 22 + 1 = 34.
                                                         int idNumber = gl + ((accNb / 67) * 11) + 1;
                                                         // The GL type is looked up by its Id rather than by
                                                         // code.
                                                         var glType = glTypes.Queryable.FirstOrDefault(glcode => glcode.Id == idNumber);

                                                         // A missing Id skips this offset without a
                                                         // transaction. The lists are already empty from the
                                                         // previous batch.
                                                         if (glType == null)
                                                         {
                                                             continue;
                                                         }

                                                         string gltpCode = glType.Code;

                                                         // This reverse lookup takes every bank code that
                                                         // _flowCorrespondence maps to this GL type's code,
                                                         // so several bank types can feed one GL type within
                                                         // the same batch.
                                                         foreach (KeyValuePair<string, string> trnC in _flowCorrespondence.Where(v => v.Value.Equals(gltpCode, StringComparison.InvariantCulture)))
                                                         {
                                                             // Each matching code is resolved to a stored bank
                                                             // statement type. Codes with no stored type are
                                                             // skipped.
                                                             BnkStatementType trnCode = bankStatementTypeRepo.Queryable.FirstOrDefault(btcode => btcode.Code == trnC.Key);

                                                             if (trnCode == null)
                                                             {
                                                                 continue;
                                                             }

                                                             // tDay runs from 2 to 26, giving TrnDate days 1 to
                                                             // 25 and ValueDate days 2 to 26. These days exist in
                                                             // every month, so no month-length check is needed.
                                                             for (int tDay = 2; tDay <= 26; tDay++)
                                                             {
                                                                 // Unlike the other routines, the bound here is
                                                                 // exclusive. Each bank type gets maxCount pairs per
                                                                 // day and 25 × maxCount in total, which is 2500 with
                                                                 // the default.
                                                                 for (int i = 0; i < maxCount; i++)
                                                                 {
                                                                     string chq = RandomString(5, false) + rnd.NextInt32().ToStringInvariant();
                                                                     string voucher = RandomString(5, false) + rnd.NextInt32().ToStringInvariant();
                                                                     // The document number is the account's master code
                                                                     // rather than random text, so every pair of the same
                                                                     // account shares it.
                                                                     string docNb = acc.Master.Code;
                                                                     decimal amt = Math.Round(rnd.NextDecimal());

                                                                     // Rounding can produce zero (0.4 becomes 0), and
                                                                     // zero is replaced by one, so no pair carries a zero
                                                                     // bank amount.
                                                                     if (amt == Decimal.Zero)
                                                                     {
                                                                         amt = Decimal.One;
                                                                     }

                                                                     #region Report

                                                                     string description;
                                                                     // The description notes and the random fallback work
                                                                     // as in the routines above.
                                                                     var reportBldr = PooledStringBuilder.GetLazy(512);

                                                                     try
                                                                     {
                                                                         if (discrepancy != Decimal.Zero)
                                                                         {
                                                                             reportBldr.Value.Append("To Generate ")
                                                                                       .Append(discrepancy.ToStringInvariant())
                                                                                       .Append(' ')
                                                                                       .Append(currency.Id)
                                                                                       .Append(" balancing record");
                                                                         }

                                                                         if (dateDiff != 0)
                                                                         {
                                                                             reportBldr.Value.Append(" To Find ")
                                                                                       .Append(dateDiff.ToStringInvariant())
                                                                                       .Append(" days difference");
                                                                         }

                                                                         description = reportBldr.IsValueCreated && reportBldr.Value.Length > 0 ? reportBldr.Value.ToString() : RandomString(50, false);
                                                                     }
                                                                     finally
                                                                     {
                                                                         // The pooled builder is returned in finally, even if
                                                                         // building the text throws.
                                                                         PooledStringBuilder.Free(reportBldr);
                                                                     }

                                                                     #endregion

                                                                     // The bank row is dated on day tDay - 1, with its
                                                                     // value date one day later. It is a debit only for
                                                                     // Debit-direction bank types.
                                                                     var bnkStatement = new BnkStatement
                                                                                        {
                                                                                            Account = acc,
                                                                                            Amount = amt,
                                                                                            TrnDate = new DateTime(2016, DateTimeHelper.UtcNow.Month, tDay - 1),
                                                                                            ChequeNB = chq,
                                                                                            Description = description,
                                                                                            DocumentNB = docNb,
                                                                                            IsDebit = trnCode.Direction == TrxDirection.Debit,
                                                                                            StatementTp = trnCode,
                                                                                            TrnAmount = amt,
                                                                                            TrnCurrency = currency,
                                                                                            ValueDate = new DateTime(2016, DateTimeHelper.UtcNow.Month, tDay),
                                                                                            ModifiedBy = IocContainer.Get<IUserSession>().CurrentUser.Entity
                                                                                        };

                                                                     statements.Add(bnkStatement);

                                                                     // The GL row sits on the opposite side, with
                                                                     // discrepancy added to the amount and dateDiff added
                                                                     // to both dates. It is booked to the account's first
                                                                     // GL account under the GL type chosen by Id.
                                                                     var glStatement = new GlStatement
                                                                                       {
                                                                                           Amount = amt + discrepancy,
                                                                                           TrnDate = new DateTime(2016, DateTimeHelper.UtcNow.Month, tDay - 1).AddDays(dateDiff),
                                                                                           ChequeNB = chq,
                                                                                           VoucherNB = voucher,
                                                                                           Description = description,
                                                                                           DocumentNB = docNb,
                                                                                           ExternalRef = RandomString(20, false),
                                                                                           Account = glAcc,
                                                                                           GlTp = glType,
                                                                                           IsDebit = !bnkStatement.IsDebit,
                                                                                           TrnAmount = amt + discrepancy,
                                                                                           TrnCurrency = currency,
                                                                                           ValueDate = new DateTime(2016, DateTimeHelper.UtcNow.Month, tDay).AddDays(dateDiff),
                                                                                           ModifiedBy = IocContainer.Get<IUserSession>().CurrentUser.Entity
                                                                                       };

                                                                     glStatements.Add(glStatement);
                                                                 }
                                                             }
                                                         }

                                                         // One transaction saves everything built for this GL
                                                         // type, covering all matched bank types and all 25
                                                         // days. If no bank type matched, the batch is empty.
                                                         ses.DoInTransaction(action: () =>
                                                                                     {
                                                                                         repoStatement.Update(statements);
                                                                                         repoGlStatement.Update(glStatements);
                                                                                     });
                                                         // The lists are emptied after each save so the next
                                                         // GL type's batch starts from nothing.
                                                         statements.Clear();
                                                         glStatements.Clear();

                                                         // Both statement types are evicted from the
                                                         // first-level cache after every batch to bound the
                                                         // session's memory over many accounts.
                                                         ses.Evict1stLevelCacheByType<GlStatement>();
                                                         ses.Evict1stLevelCacheByType<BnkStatement>();
                                                     }

                                                     // The counter advances only for accounts that
                                                     // reached this point, meaning those with at least
                                                     // one GL account.
                                                     accNb++;
                                                 }
                                             });
        }
    }
}
