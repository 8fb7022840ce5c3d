/*
 * Checks that sliding-date formulas resolve to the expected calendar dates, using MSTest with
 * every test in the Nightly category. Each case fills a SlidingDateModel and turns it into a
 * formula string with ToFormula. Most cases hand that string to SlidingDateCalculator.
 * CalculateDate works from the current UTC date, and CalculateSlidingDate works from a reference
 * date passed in; both are mostly given Convert.ToDateTime as the parsing delegate.
 * TestRollingDate instead sends formulas through the availability-condition repository together
 * with an in-memory calendar that marks Saturday as a working day and Sunday as a holiday. The
 * repository field is rebuilt before each test. Within a test, the local model and result
 * variables are reassigned case by case, so each assertion checks only the call just before it.
 */
using System;
using System.Linq;
using MiroLin.BL.Localization;
using BRADEREX.Cash.BL.Setup;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;

namespace Presentation.Test
{
    /// <summary>
    /// Groups the sliding-date tests. The class holds no state other than the repository field,
    /// which Initialize replaces before each method, so no test relies on another having run first.
    /// </summary>
    [TestClass]
    public class TestSlidingDate
    {
        /// <summary>
        /// Repository used only by TestRollingDate. It is held through its interface, so the test
        /// reaches only what IAvailabilityConditionRepository exposes, here
        /// GetValueDateForAvlblCondition.
        /// </summary>
        private IAvailabilityConditionRepository _availConditionRepo;


        /// <summary>
        /// Runs before each test method and gives every test a fresh
        /// AvailabilityConditionRepository, so nothing one test leaves in it can change the dates
        /// another test sees.
        /// </summary>
        [TestInitialize]
        public void Initialize()
        { _availConditionRepo = new AvailabilityConditionRepository(); }


        /// <summary>
        /// Checks that a formula holding only a fixed date, with no shift, unit or lag, resolves to
        /// that same date.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void FixedDateTest()
        {
            // ToShortDateString writes the date in the current culture's short pattern, and
            // Convert.ToDateTime reads it back with the same culture. A day-first or month-first
            // machine therefore round-trips the same value, as long as the culture does not change
            // between the two calls.
            DateTime calculatedDate = SlidingDateCalculator.CalculateDate(DateTimeHelper.UtcToday.ToShortDateString(), Convert.ToDateTime);
            // DateTime equality compares ticks, so the parsed result must carry exactly the time
            // of day UtcToday has; any leftover time component would fail the assertion.
            Assert.AreEqual(DateTimeHelper.UtcToday, calculatedDate);
        }

        /// <summary>
        /// Same round trip as FixedDateTest, but the text is written in
        /// BaseLocalizationHelper.CSharpDateFormat and goes through the CalculateDate overload that
        /// takes no parsing delegate. The calculator must therefore read that format without
        /// Convert.ToDateTime.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void FixedDateTestCSharpFormat()
        {
            DateTime calculatedDate = SlidingDateCalculator.CalculateDate(DateTimeHelper.UtcToday.ToString(BaseLocalizationHelper.CSharpDateFormat));
            Assert.AreEqual(DateTimeHelper.UtcToday, calculatedDate);
        }

        /// <summary>
        /// Exercises CalculateDate on models that carry only a time lag. Each result is compared
        /// with plain DateTime arithmetic on the current UTC date, so the expected values move with
        /// the day the test runs.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void CurrentDateTest()
        {

            // SlidingDateCalculator.CurrentDate supplies the model for today. Its formula must
            // come back as today unchanged, which is the zero-lag baseline that the three lagged
            // cases below build on.
            SlidingDateModel dateModel = SlidingDateCalculator.CurrentDate();
            DateTime calculatedDate = SlidingDateCalculator.CalculateDate(dateModel.ToFormula(), Convert.ToDateTime);
            Assert.AreEqual(DateTimeHelper.UtcToday, calculatedDate, "Incorrect result for parameters: Time Lag = 0");

            // Two days forward with Addition on the Day unit. The expected value is
            // UtcToday.AddDays(2), so a run on 30 June expects 2 July, crossing the month end.
            dateModel = new SlidingDateModel
                            {
                                DateShift = CalculatedDateShift.Addition,
                                DateUnit = CalculatedDateUnit.Day,
                                TimeLag = 2,
                                TimeLagUnit = TimeLagUnit.Days
                            };
            calculatedDate = SlidingDateCalculator.CalculateDate(dateModel.ToFormula(), Convert.ToDateTime);
            // The failure message names the lag and its unit in invariant form, so a failing run
            // shows which of the lagged cases broke. It plays no part in the comparison.
            Assert.AreEqual(DateTimeHelper.UtcToday.AddDays(dateModel.TimeLag), calculatedDate, "Incorrect result for parameters: Time lag = "
                + dateModel.TimeLag.ToStringInvariant() + " " + dateModel.TimeLagUnit.ToStringEnum());

            // A negative lag of two months. The expected value comes from DateTime.AddMonths,
            // which clamps to the last day of a shorter month. A run on 30 April therefore expects
            // 28 February, or 29 February in a leap year.
            dateModel = new SlidingDateModel
                            {
                                DateShift = CalculatedDateShift.Addition,
                                DateUnit = CalculatedDateUnit.Day,
                                TimeLag = -2,
                                TimeLagUnit = TimeLagUnit.Months
                            };
            calculatedDate = SlidingDateCalculator.CalculateDate(dateModel.ToFormula(), Convert.ToDateTime);
            Assert.AreEqual(DateTimeHelper.UtcToday.AddMonths(dateModel.TimeLag), calculatedDate, "Incorrect result for parameters: Time lag = " +
                dateModel.TimeLag.ToStringInvariant() + " " + dateModel.TimeLagUnit.ToStringEnum());

            // One year forward through AddYears, which also clamps: a run on 29 February expects
            // 28 February of the next year.
            dateModel = new SlidingDateModel
                            {
                                DateShift = CalculatedDateShift.Addition,
                                DateUnit = CalculatedDateUnit.Day,
                                TimeLag = 1,
                                TimeLagUnit = TimeLagUnit.Years
                            };
            calculatedDate = SlidingDateCalculator.CalculateDate(dateModel.ToFormula(), Convert.ToDateTime);
            Assert.AreEqual(DateTimeHelper.UtcToday.AddYears(dateModel.TimeLag), calculatedDate, "Incorrect result for parameters: Time lag = " +
                dateModel.TimeLag.ToStringInvariant() + " " + dateModel.TimeLagUnit.ToStringEnum());
        }

        /// <summary>
        /// Runs CalculateSlidingDate against a fixed reference so every expected value is a
        /// constant. The reference is Thursday 16 May 2013. Its Monday-to-Sunday week spans 13 to
        /// 19 May, and May 2013 begins on a Wednesday; the weekday traces below are built from
        /// these facts.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void CalculatedDateTest()
        {
            // Reference date reused by every case in this method; the boundary case further down
            // passes the same date as a literal.
            DateTime calculatingDate = new DateTime(2013, 5, 16);
            // First Sunday with Addition on Week expects Monday 13 May, not a Sunday. That is the
            // first day of the Monday-to-Sunday week holding the reference Thursday.
            SlidingDateModel dateModel = new SlidingDateModel
                                             {
                                                 DateNumber = CalculatedDateNumber.First,
                                                 DateDay = CalculatedDateDay.Sunday,
                                                 DateShift = CalculatedDateShift.Addition,
                                                 DateUnit = CalculatedDateUnit.Week,
                                             };
            // The reference date stands in for today, so unlike CurrentDateTest the expected
            // values here do not depend on the run date. The fourth argument is null in every
            // CalculateSlidingDate call in this file.
            DateTime calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            // The message spells out number, day, shift and unit through ToStringEnum so a failing
            // run names the case. Only the two dates take part in the comparison.
            Assert.AreEqual(new DateTime(2013, 5, 13), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            // Fifth Sunday with Addition on Week expects Sunday 19 May, the last day of the same
            // week. Together with the case above, First and Fifth bracket the week from 13 to 19
            // May.
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Fifth,
                                DateDay = CalculatedDateDay.Sunday,
                                DateShift = CalculatedDateShift.Addition,
                                DateUnit = CalculatedDateUnit.Week,
                            };
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 5, 19), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            // DaysInterval with Subtraction on Week expects Sunday 12 May, the day before the week
            // of 13 May starts.
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.First,
                                DateDay = CalculatedDateDay.DaysInterval,
                                DateShift = CalculatedDateShift.Subtraction,
                                DateUnit = CalculatedDateUnit.Week,
                            };
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 5, 12), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            // Fifth with DaysInterval and Subtraction expects the same 12 May as First above, so
            // the number does not move this result.
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Fifth,
                                DateDay = CalculatedDateDay.DaysInterval,
                                DateShift = CalculatedDateShift.Subtraction,
                                DateUnit = CalculatedDateUnit.Week,
                            };
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 5, 12), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            // First Wednesday with After on Week expects Wednesday 22 May, the Wednesday of the
            // week after the reference week, which runs 20 to 26 May.
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.First,
                                DateDay = CalculatedDateDay.Wednesday,
                                DateShift = CalculatedDateShift.After,
                                DateUnit = CalculatedDateUnit.Week,
                            };
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 5, 22), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            // Fifth Wednesday with After on Week also expects 22 May, so for a named weekday in a
            // single following week, First and Fifth give the same date.
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Fifth,
                                DateDay = CalculatedDateDay.Wednesday,
                                DateShift = CalculatedDateShift.After,
                                DateUnit = CalculatedDateUnit.Week,
                            };
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 5, 22), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            //calculation with date addition/subtraction
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Second,
                                DateDay = CalculatedDateDay.Monday,
                                DateShift = CalculatedDateShift.Addition,
                                DateUnit = CalculatedDateUnit.Week,
                            };
            // Boundary case: Second Monday with Addition on Week, from the same Thursday, expects
            // Sunday 19 May. That is the closing day of the reference week, not a Monday.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, new DateTime(2013, 5, 16),
                null);
            Assert.AreEqual(new DateTime(2013, 5, 19), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters(boundary case): {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            // Adds a two-month lag to the First Wednesday After Week case. Without the lag the
            // expected value was 22 May, and two months on from that is 22 July.
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.First,
                                DateDay = CalculatedDateDay.Wednesday,
                                DateShift = CalculatedDateShift.After,
                                DateUnit = CalculatedDateUnit.Week,
                                TimeLag = 2,
                                TimeLagUnit = TimeLagUnit.Months,
                            };
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 7, 22), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}; Time Lag - {4} {5}",
                              dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum(),
                              dateModel.TimeLag.ToStringInvariant(),
                              dateModel.TimeLagUnit.ToStringEnum()));
            // Fifth Wednesday After Week with the same two-month lag. Its unlagged result was also
            // 22 May, so it too is expected at 22 July.
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Fifth,
                                DateDay = CalculatedDateDay.Wednesday,
                                DateShift = CalculatedDateShift.After,
                                DateUnit = CalculatedDateUnit.Week,
                                TimeLag = 2,
                                TimeLagUnit = TimeLagUnit.Months,
                            };
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 7, 22), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}; time lag - {4} {5}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum(),
                              dateModel.TimeLag.ToStringInvariant(),
                              dateModel.TimeLagUnit.ToStringEnum()));

            // Week Set Logic
            dateModel = new SlidingDateModel
            {
                DateNumber = CalculatedDateNumber.Second,
                DateDay = CalculatedDateDay.Tuesday,
                DateShift = CalculatedDateShift.Addition,
                DateUnit = CalculatedDateUnit.Weeks
            };
            // Second Tuesday with Addition on Weeks expects 14 May. May 2013 has Tuesdays on 7,
            // 14, 21 and 28, so this is the second Tuesday of the reference month.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 5, 14), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
            {
                DateNumber = CalculatedDateNumber.Third,
                DateDay = CalculatedDateDay.Sunday,
                DateShift = CalculatedDateShift.Subtraction,
                DateUnit = CalculatedDateUnit.Weeks
            };
            // Third Sunday with Subtraction on Weeks expects Wednesday 3 April, a date in the
            // month before the reference month; this case pins that value for the Weeks
            // subtraction path.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 4, 3), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.First,
                                DateDay = CalculatedDateDay.Saturday,
                                DateShift = CalculatedDateShift.After,
                                DateUnit = CalculatedDateUnit.Weeks
                            };
            // First Saturday After Weeks expects Saturday 1 June, the first Saturday of the month
            // following May.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 6, 1), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Fifth,
                                DateDay = CalculatedDateDay.Wednesday,
                                DateShift = CalculatedDateShift.After,
                                DateUnit = CalculatedDateUnit.Weeks
                            };
            // Fifth Wednesday After Weeks expects 26 June. June 2013 has only four Wednesdays (5,
            // 12, 19 and 26), so a fifth occurrence that does not exist resolves to the last one.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 6, 26), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.First,
                                DateDay = CalculatedDateDay.Saturday,
                                DateShift = CalculatedDateShift.After,
                                DateUnit = CalculatedDateUnit.Weeks,
                                TimeLag = -5,
                                TimeLagUnit = TimeLagUnit.Days,
                            };
            // Adds a lag of minus five days to the First Saturday After Weeks case. Five days
            // before 1 June is 27 May, which crosses back over the month boundary.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 5, 27), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}; Time lag - {4} {5}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum(),
                              dateModel.TimeLag.ToStringInvariant(),
                              dateModel.TimeLagUnit.ToStringEnum()));
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Third,
                                DateDay = CalculatedDateDay.Friday,
                                DateShift = CalculatedDateShift.Subtraction,
                                DateUnit = CalculatedDateUnit.Months,
                            };
            // Third Friday with Subtraction on Months expects 18 January. January 2013 starts on a
            // Tuesday, giving Fridays on 4, 11, 18 and 25.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 1, 18), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
            {
                DateNumber = CalculatedDateNumber.Fourth,
                DateDay = CalculatedDateDay.Monday,
                DateShift = CalculatedDateShift.Addition,
                DateUnit = CalculatedDateUnit.Months
            };
            // Fourth Monday with Addition on Months expects 22 April; April 2013 starts on a
            // Monday, so its Mondays are 1, 8, 15, 22 and 29. From the same May reference, Months
            // therefore reaches January for Subtraction and April for Addition.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 4, 22), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));


            // Month Set Logic
            dateModel = new SlidingDateModel
            {
                DateNumber = CalculatedDateNumber.First,
                DateDay = CalculatedDateDay.Sunday,
                DateShift = CalculatedDateShift.After,
                DateUnit = CalculatedDateUnit.Months,
            };
            // First Sunday After Months expects Monday 1 July, and the next case expects Monday 30
            // September. These are the first and last days of the July-to-September span; neither
            // date is a Sunday.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 7, 1), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
            {
                DateNumber = CalculatedDateNumber.Fifth,
                DateDay = CalculatedDateDay.Sunday,
                DateShift = CalculatedDateShift.After,
                DateUnit = CalculatedDateUnit.Months,
            };
            // Fifth with After on Months gives the closing day of that span, 30 September, the
            // counterpart of First giving 1 July.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 9, 30), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            //test calculation with custom time lag logic
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.First,
                                DateDay = CalculatedDateDay.Sunday,
                                DateShift = CalculatedDateShift.After,
                                DateUnit = CalculatedDateUnit.Months,
                                TimeLag = 2,
                                TimeLagUnit = TimeLagUnit.Years,
                            };
            // Two-year lag on the First Sunday After Months case moves 1 July 2013 to 1 July 2015,
            // so the expected value is the unlagged result shifted by the lag.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2015, 7, 1), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}; Time lag - {4} {5}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum(),
                              dateModel.TimeLag.ToStringInvariant(),
                              dateModel.TimeLagUnit.ToStringEnum()));
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Fifth,
                                DateDay = CalculatedDateDay.Sunday,
                                DateShift = CalculatedDateShift.After,
                                DateUnit = CalculatedDateUnit.Months,
                                TimeLag = 2,
                                TimeLagUnit = TimeLagUnit.Years,
                            };
            // Same two-year lag on the Fifth case: 30 September 2013 becomes 30 September 2015.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2015, 9, 30), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}; time lag - {4} {5}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum(),
                              dateModel.TimeLag.ToStringInvariant(),
                              dateModel.TimeLagUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Fourth,
                                DateDay = CalculatedDateDay.Monday,
                                DateShift = CalculatedDateShift.After,
                                DateUnit = CalculatedDateUnit.Years
                            };
            // Fourth Monday After Years expects 27 January 2014. January 2014 starts on a
            // Wednesday, so its Mondays are 6, 13, 20 and 27. This assertion carries no failure
            // message.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2014, 1, 27), calculatedDate);

            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Second,
                                DateDay = CalculatedDateDay.Tuesday,
                                DateShift = CalculatedDateShift.Subtraction,
                                DateUnit = CalculatedDateUnit.Years
                            };
            // Second Tuesday with Subtraction on Years expects 10 January 2012. 1 January 2012 is
            // a Sunday, so the Tuesdays of that January begin on the 3rd and the 10th.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2012, 1, 10), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
            {
                DateNumber = CalculatedDateNumber.First,
                DateDay = CalculatedDateDay.Friday,
                DateShift = CalculatedDateShift.Addition,
                DateUnit = CalculatedDateUnit.Years
            };
            // First Friday with Addition on Years expects 4 January 2013, inside the reference
            // year itself. 1 January 2013 is a Tuesday, so the first Friday is the 4th.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 1, 4), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Fifth,
                                DateDay = CalculatedDateDay.Monday,
                                DateShift = CalculatedDateShift.Addition,
                                DateUnit = CalculatedDateUnit.Years
                            };
            // Fifth Monday with Addition on Years expects 30 December 2013. December 2013 starts
            // on a Sunday, giving Mondays on 2, 9, 16, 23 and 30, so this is both the fifth and
            // the last Monday of that month.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 12, 30), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            //test divided calculation with time lag
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.First,
                                DateDay = CalculatedDateDay.Friday,
                                DateShift = CalculatedDateShift.Addition,
                                DateUnit = CalculatedDateUnit.Years,
                                TimeLag = 25,
                                TimeLagUnit = TimeLagUnit.Days,
                            };
            // A 25-day lag on the First Friday Addition Years case: 4 January plus 25 days is 29
            // January 2013.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 1, 29), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}; time lag - {4} {5}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum(),
                              dateModel.TimeLag.ToStringInvariant(),
                              dateModel.TimeLagUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Fifth,
                                DateDay = CalculatedDateDay.Thursday,
                                DateShift = CalculatedDateShift.Addition,
                                DateUnit = CalculatedDateUnit.Years,
                                TimeLag = 25,
                                TimeLagUnit = TimeLagUnit.Days,
                            };
            // Fifth Thursday Addition Years with a 25-day lag expects 20 January 2014. December
            // 2013 has only four Thursdays (5, 12, 19 and 26), and the expected value equals the
            // last of them, 26 December, plus 25 days, so the lag carries the result into the next
            // year.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2014, 1, 20), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}; time lag - {4} {5}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum(),
                              dateModel.TimeLag.ToStringInvariant(),
                              dateModel.TimeLagUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Fourth,
                                DateDay = CalculatedDateDay.Monday,
                                DateShift = CalculatedDateShift.After,
                                DateUnit = CalculatedDateUnit.Quarters
                            };
            // Fourth Monday After Quarters expects 22 July 2013. July 2013 starts on a Monday, so
            // its Mondays are 1, 8, 15, 22 and 29.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2013, 7, 22), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
            {
                DateNumber = CalculatedDateNumber.Fourth,
                DateDay = CalculatedDateDay.Monday,
                DateShift = CalculatedDateShift.Subtraction,
                DateUnit = CalculatedDateUnit.Quarters
            };
            // Fourth Monday with Subtraction on Quarters expects 23 July 2012. July 2012 starts on
            // a Sunday, so its Mondays fall on 2, 9, 16, 23 and 30.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2012, 7, 23), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            dateModel = new SlidingDateModel
            {
                DateNumber = CalculatedDateNumber.Fifth,
                DateDay = CalculatedDateDay.DaysInterval,
                DateShift = CalculatedDateShift.Subtraction,
                DateUnit = CalculatedDateUnit.Quarters
            };
            // Fifth DaysInterval with Subtraction on Quarters expects Sunday 30 December 2012, the
            // last Sunday of that year and the day before its final day.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2012, 12, 30), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum()));

            //test calculation with custom time lag logic
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Fourth,
                                DateDay = CalculatedDateDay.Sunday,
                                DateShift = CalculatedDateShift.Addition,
                                DateUnit = CalculatedDateUnit.Quarters,
                                TimeLag = 15,
                                TimeLagUnit = TimeLagUnit.Months,
                            };
            // Fourth Sunday Addition Quarters with a 15-month lag expects Friday 4 April 2014;
            // counting 15 months back from that value gives Friday 4 January 2013.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2014, 4, 4), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}; time lag - {4} {5}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum(),
                              dateModel.TimeLag.ToStringInvariant(),
                              dateModel.TimeLagUnit.ToStringEnum()));
            dateModel = new SlidingDateModel
                            {
                                DateNumber = CalculatedDateNumber.Fifth,
                                DateDay = CalculatedDateDay.Sunday,
                                DateShift = CalculatedDateShift.After,
                                DateUnit = CalculatedDateUnit.Quarters,
                                TimeLag = 2,
                                TimeLagUnit = TimeLagUnit.Months,
                            };
            // Fifth Sunday After Quarters with a two-month lag expects 28 February 2014, the last
            // day of a 28-day February, so this case sits on a month-end edge.
            calculatedDate = SlidingDateCalculator.CalculateSlidingDate(dateModel.ToFormula(), Convert.ToDateTime, calculatingDate,
                null);
            Assert.AreEqual(new DateTime(2014, 2, 28), calculatedDate,
                string.Format(Cult.Inv(), "Incorrect result for parameters: {0} {1} of {2} {3}; time lag - {4} {5}", dateModel.DateNumber.ToStringEnum(),
                              dateModel.DateDay.ToStringEnum(),
                              dateModel.DateShift.ToStringEnum(),
                              dateModel.DateUnit.ToStringEnum(),
                              dateModel.TimeLag.ToStringInvariant(),
                              dateModel.TimeLagUnit.ToStringEnum()));
        }

        /// <summary>
        /// Resolves formulas through the repository against a calendar, so working and non-working
        /// days come from the calendar's special days rather than from weekday names alone. 16 June
        /// 2018 is a Saturday and 28 August 2018 is a Tuesday, and the traces below count from
        /// those.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void TestRollingDate()
        {
            // In-memory calendar with two special days: Saturday as a working day and Sunday as a
            // holiday. No other weekday has an entry.
            var calendar = new BaseCalendar
            {
                Code = "_def",
                SpecialDays =
                    new[]
                    {
                        new BaseSpecialDay {CalculatedDateDay = CalendarDateDay.Saturday, DayType = CalendarDayType.WorkingDay},
                        new BaseSpecialDay {CalculatedDateDay = CalendarDateDay.Sunday, DayType = CalendarDayType.Holiday}
                    }.ToList()
            };

            // The repository takes the calendar, a base date and an array of formulas, here one
            // formula each time. First NonWorking with Subtraction on Day, from Saturday 16 June,
            // expects Friday 15 June.
            DateTime result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 6, 16), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Subtraction,
                        DateNumber = CalculatedDateNumber.First,
                        DateUnit = CalculatedDateUnit.Day,
                        DateDay = CalculatedDateDay.NonWorking,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 6, 15), result);

            // From Friday 15 June, Second Working with After on Months expects Tuesday 3 July. 1
            // July 2018 is a Sunday, which the calendar marks as a holiday, so Monday 2 is the
            // first working day of July and Tuesday 3 is the second.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 6, 15), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.After,
                        DateUnit = CalculatedDateUnit.Months,
                        DateNumber = CalculatedDateNumber.Second,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 7, 3), result);

            // First Working with Subtraction on Day, from Saturday 16 June, expects Friday 15
            // June, the same date the NonWorking case gave.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 6, 16), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Subtraction,
                        DateUnit = CalculatedDateUnit.Day,
                        DateNumber = CalculatedDateNumber.First,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 6, 15), result);

            // Second Working back from Saturday 16 June expects Thursday 14 June, one working day
            // earlier than the First case.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 6, 16), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Subtraction,
                        DateUnit = CalculatedDateUnit.Day,
                        DateNumber = CalculatedDateNumber.Second,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 6, 14), result);

            // Second Working back from Wednesday 13 June expects Monday 11 June, with Tuesday 12
            // counted as the first.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 6, 13), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Subtraction,
                        DateNumber = CalculatedDateNumber.Second,
                        DateDay = CalculatedDateDay.Working,
                        DateUnit = CalculatedDateUnit.Day,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 6, 11), result);

            // First Sunday with Addition on Day, from Saturday 16 June, expects the base date
            // unchanged: Saturday 16, not Sunday 17.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 6, 16), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Addition,
                        DateNumber = CalculatedDateNumber.First,
                        DateDay = CalculatedDateDay.Sunday,
                        DateUnit = CalculatedDateUnit.Day,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 6, 16), result);

            // First Working with Addition on Day, from Saturday 16 June, expects Monday 18 June,
            // passing over Sunday 17, which the calendar lists as a holiday.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 6, 16), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Addition,
                        DateNumber = CalculatedDateNumber.First,
                        DateDay = CalculatedDateDay.Working,
                        DateUnit = CalculatedDateUnit.Day,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 6, 18), result);

            // Same as the case above with a one-day lag: Monday 18 June plus one day is Tuesday 19
            // June.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 6, 16), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Addition,
                        DateNumber = CalculatedDateNumber.First,
                        DateDay = CalculatedDateDay.Working,
                        DateUnit = CalculatedDateUnit.Day,
                        TimeLag = 1,
                        TimeLagUnit = TimeLagUnit.Days,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 6, 19), result);

            // After on Day gives the same Monday 18 June that Addition gave from this Saturday
            // base.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 6, 16), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.After,
                        DateNumber = CalculatedDateNumber.First,
                        DateDay = CalculatedDateDay.Working,
                        DateUnit = CalculatedDateUnit.Day,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 6, 18), result);

            // First Working back from Tuesday 28 August expects Monday 27 August.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 8, 28), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Subtraction,
                        DateNumber = CalculatedDateNumber.First,
                        DateUnit = CalculatedDateUnit.Day,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 8, 27), result);

            // Second Working back from Tuesday 28 August expects Friday 24 August. This passes
            // over Saturday 25 and Sunday 26, although the calendar lists Saturday as a working
            // day.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 8, 28), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Subtraction,
                        DateNumber = CalculatedDateNumber.Second,
                        DateUnit = CalculatedDateUnit.Day,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 8, 24), result);

            // First Working After from Friday 24 August expects Monday 27 August, again stepping
            // over the weekend.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 8, 24), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.After,
                        DateNumber = CalculatedDateNumber.First,
                        DateUnit = CalculatedDateUnit.Day,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 8, 27), result);

            // Second Working After from Friday 24 August expects Tuesday 28 August, one working
            // day past the First case.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 8, 24), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.After,
                        DateNumber = CalculatedDateNumber.Second,
                        DateUnit = CalculatedDateUnit.Day,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 8, 28), result);

            // First Working with Subtraction on Week, from Tuesday 28 August, expects Monday 20
            // August, the Monday of the week before (20 to 26 August).
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 8, 28), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Subtraction,
                        DateNumber = CalculatedDateNumber.First,
                        DateUnit = CalculatedDateUnit.Week,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 8, 20), result);

            // Second Working with Subtraction on Week expects Friday 17 August. That date lies in
            // the week of 13 to 19 August, not the week of 20 August used by the First case.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 8, 28), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Subtraction,
                        DateNumber = CalculatedDateNumber.Second,
                        DateUnit = CalculatedDateUnit.Week,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 8, 17), result);

            // First Working After on Week expects Monday 3 September, the Monday of the following
            // week; Saturday 1 and Sunday 2 September come before it.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 8, 28), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.After,
                        DateNumber = CalculatedDateNumber.First,
                        DateUnit = CalculatedDateUnit.Week,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 9, 3), result);

            // Second Working After on Week expects Tuesday 4 September, one day past the First
            // case.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 8, 28), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.After,
                        DateNumber = CalculatedDateNumber.Second,
                        DateUnit = CalculatedDateUnit.Week,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 9, 4), result);

            // First Working with Subtraction on Weeks, from 28 August, expects Friday 29 June.
            // That is the last weekday of June 2018, since 30 June is a Saturday. It reaches back
            // two months, while Week reached back only one week.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 8, 28), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Subtraction,
                        DateNumber = CalculatedDateNumber.First,
                        DateUnit = CalculatedDateUnit.Weeks,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 6, 29), result);

            // Second Working with Subtraction on Weeks expects Thursday 28 June, one weekday
            // before the First case.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 8, 28), new[]
                {
                    new SlidingDateModel
                    {
                        DateShift = CalculatedDateShift.Subtraction,
                        DateNumber = CalculatedDateNumber.Second,
                        DateUnit = CalculatedDateUnit.Weeks,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 6, 28), result);

            // First Working After on Weeks expects Monday 3 September. 1 September 2018 is a
            // Saturday and 2 September a Sunday, so that Monday is the first weekday of the month.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 8, 28), new[]
                {
                    new SlidingDateModel()
                    {
                        DateShift = CalculatedDateShift.After,
                        DateNumber = CalculatedDateNumber.First,
                        DateUnit = CalculatedDateUnit.Weeks,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 9, 3), result);

            // Second Working After on Weeks expects Tuesday 4 September, the same dates that Week
            // gave for After from this base.
            result = _availConditionRepo.GetValueDateForAvlblCondition(
                calendar, new DateTime(2018, 8, 28), new[]
                {
                    new SlidingDateModel()
                    {
                        DateShift = CalculatedDateShift.After,
                        DateNumber = CalculatedDateNumber.Second,
                        DateUnit = CalculatedDateUnit.Weeks,
                        DateDay = CalculatedDateDay.Working,
                        CalendarId = 1
                    }.ToFormula()
                });
            Assert.AreEqual(new DateTime(2018, 9, 4), result);
        }
    }
}
