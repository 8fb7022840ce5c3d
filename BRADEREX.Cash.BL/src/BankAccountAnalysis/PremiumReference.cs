/*
 * Encodes a premium's name, account id and analysis dates as a '#'-delimited string, used as a
 * cash flow's external reference, and parses it back.
 */
using System;
using MiroLin.Tools;
using BRADEREX.Cash.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class PremiumReference
    {
        private const string DATE_FORMAT = "dd/MM/yyyy";
        private const char DELIMETER = '#';

        public long AccountId { get; }
        public DateRange AnalysisInterval { get; set; }
        public string Name { get; }

        public PremiumReference(string name, long accId, DateTime startDate, DateTime endDate)
        {
            this.AccountId = accId;
            this.AnalysisInterval = new DateRange(startDate, endDate);
            this.Name = name;
        }

        /// <summary>
        /// Produces Name#AccountId#dd/MM/yyyy#dd/MM/yyyy in invariant culture. Time of day is not
        /// kept, so a parsed reference has midnight dates.
        /// </summary>
        public override string ToString()
        {
            return
                this.Name + DELIMETER +
                this.AccountId.ToString() + DELIMETER +
                this.AnalysisInterval.Start.ToString(DATE_FORMAT, Cult.Inv()) + DELIMETER +
                this.AnalysisInterval.End.ToString(DATE_FORMAT, Cult.Inv());
        }

        public static PremiumReference Parse(string referenceStr)
        {
            if (referenceStr == null)
            {
                throw new ArgumentNullException("referenceStr");
            }

            // A name containing '#' shifts the parts and breaks parsing. Fewer than four parts
            // throw an index error, and extra parts are ignored.
            var referenceParts = referenceStr.Split(DELIMETER);

            var name = referenceParts[0];
            var accId = long.Parse(referenceParts[1], Cult.Inv());
            var startDate = DateTime.ParseExact(referenceParts[2], DATE_FORMAT, Cult.Inv());
            var endDate = DateTime.ParseExact(referenceParts[3], DATE_FORMAT, Cult.Inv());

            return new PremiumReference(name, accId, startDate, endDate);
        }
    }
}
