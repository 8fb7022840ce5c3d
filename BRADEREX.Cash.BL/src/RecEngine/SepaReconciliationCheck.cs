/*
 * Rejects a copy-scheme update when the bank file data behind the bank transactions disagree on
 * any field that CashFlowWithSepa also has. Values come from the entry details, their owning
 * entries and those entries' parent statements. Each matching property is compared across all
 * contributing transactions, and the first one with differing values fails the check.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.RecEngine
{
    public class SepaReconciliationCheck : IReconciliationCheck
    {
        public const string STATIC_KEY = "SepaReconciliationCheck";

        public string Key => STATIC_KEY;

        public bool IsSingleCall => true;

        public CheckResult Check(IReadOnlyCollection<BankTransaction> entities1, IReadOnlyCollection<CashFlow> entities2)
        {
            List<BnkFileStatementEntryDetails> details = new List<BnkFileStatementEntryDetails>();
            List<BnkFileStatementEntry> entries = new List<BnkFileStatementEntry>();
            List<BnkFileStatement> stmts = new List<BnkFileStatement>();

            var typeDetails = typeof(BnkFileStatementEntryDetails);
            var typeEntry = typeof(BnkFileStatementEntry);
            var typeStmt = typeof(BnkFileStatement);

            // Only transactions that have entry details contribute, so the three lists stay
            // parallel, one element per such transaction; an Owner or ParentStatement may still be
            // null.
            details.AddRange(entities1.Where(e => e.BnkFileEntryDetails != null).Select(bt => bt.BnkFileEntryDetails));
            entries.AddRange(entities1.Where(e => e.BnkFileEntryDetails != null).Select(bt => bt.BnkFileEntryDetails.Owner));
            stmts.AddRange(entities1.Where(e => e.BnkFileEntryDetails != null).Select(bt => bt.BnkFileEntryDetails?.Owner?.ParentStatement));

            // With no bank file details there is nothing to compare, so the check passes.
            if (details.Count == 0)
                return new CheckResult(true);

            
            // The names of the CashFlowWithSepa properties decide which bank file fields are
            // compared.
            var sepaProperties = typeof(CashFlowWithSepa).GetProperties().Where(p=>p.Name != "Id");

            // The query excludes ids, versions, navigation properties and timestamps, and
            // statement properties must also contain an underscore. Union removes duplicate
            // PropertyInfo objects.
            var props = typeof(BnkFileStatementEntryDetails).GetProperties().Where(p => p.Name != "Id" && p.Name != "Owner" && sepaProperties.Any(s => s.Name == p.Name))
                .Union(typeof(BnkFileStatementEntry).GetProperties()
                .Where(p => p.Name != "Id" && p.Name != "Ver" && p.Name != "EntryDetails" && p.Name != "ParentStatement" && p.Name != "ModificationDateTime" && p.Name != "CreationDateTime" && sepaProperties.Any(s => s.Name == p.Name)))
                .Union(typeof(BnkFileStatement).GetProperties()
                .Where(p => p.Name != "Id" && p.Name != "Ver" && p.Name.Contains("_") && p.Name != "ModificationDateTime" && p.Name != "CreationDateTime" && sepaProperties.Any(s=>s.Name==p.Name)));

            foreach (var prop in props)
            {
                var bnkValues = new List<object>();

                // ReflectedType tells which list supplies the values; the property is then looked
                // up again by name on that type.
                if (prop.ReflectedType == typeDetails)
                    foreach (var details1 in details)
                        bnkValues.Add(typeDetails.GetPropertyOrRaise(prop.Name).GetValue(details1));

                if (prop.ReflectedType == typeEntry)
                    foreach (var sEntry in entries)
                        bnkValues.Add(typeEntry.GetPropertyOrRaise(prop.Name).GetValue(sEntry));

                if (prop.ReflectedType == typeStmt)
                    foreach (var stmt in stmts)
                        bnkValues.Add(typeStmt.GetPropertyOrRaise(prop.Name).GetValue(stmt));

                // Distinct uses Equals, so boxed equal values match and null counts as a value.
                // For example, two details whose matching field holds 5 and 7 fail with that
                // property's name.
                if (bnkValues.Distinct().Count() > 1)
                    return new CheckResult(false, SR.Val_ImpossibleToUpdateFieldByCopyScheme(prop.Name, typeof(CashFlow).GetEntityCaption()));
            }

            return new CheckResult(true);
        }
    }
}
