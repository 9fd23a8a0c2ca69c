/*
 * Tests the Garlevan timephasing code. A Periodizer spreads each activity's value over the working
 * hours of its calendar according to a spread profile, and GetData turns the raw spread into dated
 * period values, either divided per period or accumulated. The helpers build one-activity
 * collections on calendar C, which has Saturday and Sunday off, with the linear profile L, and can
 * set a time now that the TimeNow spread types cut at. Further tests cover calendars built
 * directly, from Primavera text and from Safran tables, along with predefined spread profiles,
 * step-wise PeriodizedPoints, Periodizer2 and ISO week numbering.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Garlevan.Project;
using Garlevan.Project.Timephasing;
using Garlevan.Project.Timephasing.Interfaces;
using Garlevan.Project.Timephasing2;
using Xunit;

namespace Proteus.Tests
{
    public class GarlevanTests
    {
        /// <summary>
        /// A minimal IPeriodizable that carries dates, a calendar ID and the values to spread.
        /// GetValue returns null for any field.
        /// </summary>
        class Activity : IPeriodizable
        {
            public DateTime Start { get; set; }
            public DateTime Finish { get; set; }
            public PeriodizableData[] Values { get; set; }
            public string CalendarID { get; set; }
            public string GetValue(string pField) { return null; }
        }

        [Fact]
        public void PeriodizerSpreadsOverWorkingDaysOfTheCalendar()
        {
            var vPeriodizer = new Periodizer();
            // Calendar C gives 8 hours on each working day, with Saturday and Sunday off, and
            // profile L is linear.
            vPeriodizer.Calendars.Add("C", new TimephaseCalendar("C", 8f) { WeekendDays = new[] { DayOfWeek.Saturday, DayOfWeek.Sunday } });
            vPeriodizer.Profiles.Add("L", new LinearSpreadProfile());
            // Monday 2024-01-01 to Wednesday 2024-01-10: 8 working days.
            var vActivities = new ActivityCollection { new Activity { Start = new DateTime(2024, 1, 1), Finish = new DateTime(2024, 1, 10), CalendarID = "C",
                Values = new[] { new PeriodizableData { Value = 80, SpreadType = SpreadType.StartToFinish, ProfileID = "L" } } } };

            PeriodizedDataCollection vRaw = vPeriodizer.Periodize(vActivities, null);
            TimephasedDataCollection vDaily = vPeriodizer.GetData(vRaw, 0, null);
            // 80 spread over 8 working days is 10 a day. Saturday 6 January gets nothing, and the
            // days sum back to 80.
            Assert.Equal(10, vDaily.GetItem(new DateTime(2024, 1, 5)).Value.Value, 6);
            Assert.Equal(0, vDaily.GetItem(new DateTime(2024, 1, 6)).Value.Value, 6);
            Assert.Equal(80, vDaily.Sum(d => d.Value.Value), 6);

            // The last flag asks for running totals. By 7 January the five working days from 1 to
            // 5 January hold 5 × 10 = 50, and the finish day reaches the full 80.
            TimephasedDataCollection vAccumulated = vPeriodizer.GetData(vRaw, 0, null, d => d, false, true);
            Assert.Equal(50, vAccumulated.GetItem(new DateTime(2024, 1, 7)).Value.Value, 6);
            Assert.Equal(80, vAccumulated.GetItem(new DateTime(2024, 1, 10)).Value.Value, 6);
        }

        static ActivityCollection Activities(DateTime pStart, DateTime pFinish, double pValue, SpreadType pType)
        {
            return new ActivityCollection { new Activity { Start = pStart, Finish = pFinish, CalendarID = "C",
                Values = new[] { new PeriodizableData { Value = pValue, SpreadType = pType, ProfileID = "L" } } } };
        }

        /// <summary>
        /// Column names come from a comma-separated list and types are given by position. Any
        /// column beyond the given types is a string.
        /// </summary>
        static DataTable Table(string pColumns, params Type[] pTypes)
        {
            var vTable = new DataTable();
            string[] vNames = pColumns.Split(',');
            for (int i = 0; i < vNames.Length; i++) vTable.Columns.Add(vNames[i], i < pTypes.Length ? pTypes[i] : typeof(string));
            return vTable;
        }

        static Periodizer NewPeriodizer(DateTime pTimeNow)
        {
            var vPeriodizer = new Periodizer();
            // The third argument gives the calendar its time now, which the TimeNow spread types
            // use.
            vPeriodizer.Calendars.Add("C", new TimephaseCalendar("C", 8f, pTimeNow) { WeekendDays = new[] { DayOfWeek.Saturday, DayOfWeek.Sunday } });
            vPeriodizer.Profiles.Add("L", new LinearSpreadProfile());
            return vPeriodizer;
        }

        [Fact]
        public void SpreadTypesMoveTheWindowAroundTimeNowAndTheLimits()
        {
            // Monday 1 to Friday 5 January 2024, time now Wednesday noon.
            Periodizer vPeriodizer = NewPeriodizer(new DateTime(2024, 1, 3, 12, 0, 0));
            // Each daily item is rendered as day=value so that a whole spread compares as one
            // string.
            Func<SpreadType, string> vSpread = t => string.Join(" ", vPeriodizer.GetData(vPeriodizer.Periodize(Activities(new DateTime(2024, 1, 1), new DateTime(2024, 1, 5), 60, t), null), 0).Select(d => d.Date.Day + "=" + d.Value));
            // StartToTimeNow spreads 60 over 1 to 3 January at 20 each, and TimeNowToFinish
            // spreads it over 4 and 5 January at 30 each. FinishToFinish and StartToStart put
            // everything on the finish day or the start day.
            Assert.Equal("1=20 2=20 3=20", vSpread(SpreadType.StartToTimeNow));
            Assert.Equal("4=30 5=30", vSpread(SpreadType.TimeNowToFinish));
            Assert.Equal("5=60", vSpread(SpreadType.FinishToFinish));
            Assert.Equal("1=60", vSpread(SpreadType.StartToStart));
            vPeriodizer.MinDateLimit = new DateTime(2024, 1, 1);
            Assert.Equal("", vSpread(SpreadType.StartToFinish));
            // Time now Friday noon: the rest starts on Saturday at noon and runs to the whole finish day.
            Periodizer vFriday = NewPeriodizer(new DateTime(2024, 1, 5, 12, 0, 0));
            Func<DateTime, string> vRest = f => string.Join(" ", vFriday.GetData(vFriday.Periodize(Activities(new DateTime(2024, 1, 1), f, 60, SpreadType.TimeNowToFinish), null), 0).Select(d => d.Date.Day + "=" + d.Value));
            // With a Monday finish, only Monday's working hours follow time now, so all 60 land on
            // 8 January. With a Sunday finish the window is weekend-only and splits evenly.
            Assert.Equal("8=60", vRest(new DateTime(2024, 1, 8)));
            Assert.Equal("6=30 7=30", vRest(new DateTime(2024, 1, 7)));
        }

        [Fact]
        public void GetDataDividesEachPeriodByItsHours()
        {
            Periodizer vPeriodizer = NewPeriodizer(DateTime.Today);
            // Maps a date to the Monday of its week. For example, Sunday has DayOfWeek 0, which
            // gives (0 + 6) % 7 = 6 days back.
            Periodizer.CalculatePeriodStartDelegate vWeek = d => d.AddDays(-(((int)d.DayOfWeek + 6) % 7));
            Func<TimephasedDataCollection, double[]> vValues = c => c.Select(d => Math.Round(d.Value.Value, 6)).ToArray();
            // 80 over the 10 working days from 1 to 12 January is 8 a day, or 40 a week. Divided
            // by the 40 calendar hours in each week, that gives 1.
            PeriodizedDataCollection vRaw = vPeriodizer.Periodize(Activities(new DateTime(2024, 1, 1), new DateTime(2024, 1, 12), 80, SpreadType.StartToFinish), null);
            Assert.Equal(new double[] { 1, 1 }, vValues(vPeriodizer.GetData(vRaw, 0, null, vWeek, true, false)));
            // The overload without the null argument gives the same per-hour values.
            Assert.Equal(new double[] { 1, 1 }, vValues(vPeriodizer.GetData(vRaw, 0, vWeek, true, false)));
            // A weekend-only activity is spread at WorkingHours a day; a day without calendar hours is divided by WorkingHours.
            vRaw = vPeriodizer.Periodize(Activities(new DateTime(2024, 1, 6), new DateTime(2024, 1, 7), 16, SpreadType.StartToFinish), null);
            // 16 over the weekend is 8 a day, and dividing by the 8 working hours gives 1 for each
            // day.
            Assert.Equal(new double[] { 1, 1 }, vValues(vPeriodizer.GetData(vRaw, 0, null, d => d, true, false)));
            Assert.Equal(new double[] { 1, 1 }, vValues(vPeriodizer.GetData(vRaw, 0, d => d, true, false)));
        }

        [Fact]
        public void CalendarsReadWeekendsExceptionsAndImportedData()
        {
            var vCalendar = new TimephaseCalendar("C", 8f) { WeekendDays = new[] { DayOfWeek.Sunday, DayOfWeek.Saturday } };
            vCalendar.WorkhoursExceptions[new DateTime(2024, 1, 3)] = 4;
            // The 4-hour exception replaces Wednesday's 8 hours, and the weekend days give 0.
            Assert.Equal(new float[] { 4, 8, 8, 0, 0, 8 }, vCalendar.GetWorkdayHours(new DateTime(2024, 1, 3), new DateTime(2024, 1, 8)));
            // The cache grows on both sides.
            Assert.Equal(new float[] { 8, 8, 4, 8, 8, 0, 0, 8, 8, 8 }, vCalendar.GetWorkdayHours(new DateTime(2024, 1, 1), new DateTime(2024, 1, 10)));
            // GetHoursInPeriod includes both bounds. From 1 to 10 January it sums
            // 8+8+4+8+8+0+0+8+8+8 = 60, and 2 to 3 January gives 8+4 = 12.
            Assert.Equal(60, vCalendar.GetHoursInPeriod(new DateTime(2024, 1, 1), new DateTime(2024, 1, 10)));
            Assert.Equal(12, vCalendar.GetHoursInPeriod(new DateTime(2024, 1, 2), new DateTime(2024, 1, 3)));

            // Days numbered from Sunday = 1; a period may cross midnight; exception dates are day serials (45293 = 2024-01-02).
            string vData = "(0||CalendarData()( (0||DaysOfWeek()( (0||1()()) (0||2()( (0||0(s|08:00|f|12:00)()) (0||1(s|13:00|f|17:00)()) ))"
                + " (0||3()( (0||0(s|22:00|f|05:00)()) )) )) (0||Exceptions()( (0||0(d|45292)()) (0||1(d|45293)( (0||0(s|09:00|f|13:00)()) )) )) ))";
            // The asserts show that 6 is used for days the data does not list. Monday gets 8 from
            // its two periods, Tuesday gets 7 from 22:00 to 05:00, and Sunday, which has no
            // periods, is the weekend. Exception 45293 gives 4 hours, and the exception before it,
            // which has no periods, gives 0.
            var vPrimavera = new PrimaveraCalendar("7", "Std", vData, 6f);
            Assert.Equal(new[] { DayOfWeek.Sunday }, vPrimavera.WeekendDays);
            Assert.Equal(new float[] { 0, 0, 4, 6, 6, 6, 6, 0, 8, 7 }, vPrimavera.GetWorkdayHours(new DateTime(2023, 12, 31), new DateTime(2024, 1, 9)));

            DataTable vList = Table("wpn,hours", typeof(string), typeof(double));
            vList.Rows.Add("W1", 8.0);
            DataTable vRest = Table("wpn,rest_from,rest_until,day_of_week,hours,rest_from_hrs,rest_until_hrs", typeof(string), typeof(DateTime), typeof(DateTime), typeof(int), typeof(double));
            vRest.Rows.Add("W1", new DateTime(2024, 1, 1), new DateTime(2024, 1, 14), 1, 4.0, null, null);
            vRest.Rows.Add("W1", null, null, 7, 0.0, null, null);
            // In the Safran rest rows, day_of_week 1 with 4 hours covers Mondays between 1 and 14
            // January, and day 7 without dates makes Sunday 0. From 5 to 9 January the other days
            // take the list's 8 hours.
            ITimephaseCalendar vSafran = SafranCalendarInterface.GetCalendars(vList, vRest)["W1"];
            Assert.Equal(new float[] { 8, 8, 0, 4, 8 }, vSafran.GetWorkdayHours(new DateTime(2024, 1, 5), new DateTime(2024, 1, 9)));
        }

        [Fact]
        public void PredefinedProfilesSpreadTheStepsLeftAfterTheStartPosition()
        {
            var vLinear = new PredefinedSpreadProfile(new double[] { 1, 2, 3, 4 }, PredefinedSpreadProfile.InterpolationMode.Linear);
            // Linear {1,2,3,4} over two periods gives 1+2 and 3+4 out of 10 as percentages, which
            // is 30 and 70. Starting at 50%, only 3 and 4 remain, so the first period gets 3/7 of
            // 100.
            Assert.Equal(new double[] { 30, 70 }, vLinear.GetProfile(2, 0));
            Assert.Equal(300.0 / 7, vLinear.GetProfile(2, 50)[0], 6);
            // At 28%, 7.2 of 10 steps remain: the cut step keeps 0.2 of its value.
            double[] vStep = new PredefinedSpreadProfile(Enumerable.Repeat(1.0, 10).ToArray(), PredefinedSpreadProfile.InterpolationMode.Step).GetProfile(8, 28);
            Assert.Equal(0.2, vStep[0], 6);
            // Step mode returns step values rather than percentages: the steps sum to 7.2 here,
            // and below they give 3 and 7.
            Assert.Equal(7.2, vStep.Sum(), 6);
            // Two periods over four steps: each period holds two whole steps.
            Assert.Equal(new double[] { 3, 7 }, new PredefinedSpreadProfile(new double[] { 1, 2, 3, 4 }, PredefinedSpreadProfile.InterpolationMode.Step).GetProfile(2, 0));
            var vBezier = new PredefinedSpreadProfile(new double[] { 1, 1, 1, 1 }, PredefinedSpreadProfile.InterpolationMode.Bezier);
            // Flat Bezier steps give about 1 per period over four periods and about 4 in a single
            // period.
            Assert.All(vBezier.GetProfile(4, 0), v => Assert.InRange(v, 0.9, 1.1));
            Assert.InRange(vBezier.GetProfile(1, 0)[0], 3.9, 4.1);

            DataTable vCurves = Table("curv_id,curv_data", typeof(int));
            // The entries are numbered 0, 2, 1. Entry 0 becomes StartValue and the rest become
            // Steps in number order, keyed by the mode name plus curv_id.
            vCurves.Rows.Add(3, "(0||0(PctUsage|5)())(0||2(PctUsage|20)())(0||1(PctUsage|10.5)())");
            var vPrimavera = (PredefinedSpreadProfile)PrimaveraSpreadProfileInterface.GetSpreadProfiles(vCurves, PredefinedSpreadProfile.InterpolationMode.Linear)["Linear3"];
            Assert.Equal(5, vPrimavera.StartValue);
            Assert.Equal(new[] { 10.5, 20 }, vPrimavera.Steps);
            // Safran rows give cumulative percentages at x; they become increments per step.
            DataTable vPoints = Table("profile_id,value_x,value_y", typeof(int), typeof(int), typeof(int));
            vPoints.Rows.Add(1, 100, 100);
            vPoints.Rows.Add(1, 50, 40);
            // Points at x 50 (40%) and x 100 (100%), given in either row order, produce steps 0 to
            // 49 of 40 and steps 50 to 99 of 100 − 40 = 60. The profile is keyed by Step plus
            // profile_id.
            var vSafran = (PredefinedSpreadProfile)SafranSpreadProfileInterface.GetSpreadProfiles(vPoints, PredefinedSpreadProfile.InterpolationMode.Step)["Step1"];
            Assert.Equal(new double[] { 40, 40, 60, 60 }, new[] { 0, 49, 50, 99 }.Select(i => vSafran.Steps[i]));
        }

        [Fact]
        public void PeriodizedPointsAverageEachStepOverTheTimeItHolds()
        {
            var vPoints = new PeriodizedPoints();
            DateTime vDay0 = new DateTime(2024, 1, 1);
            vPoints.Add(vDay0, 1, 0, 0);
            vPoints.Add(vDay0.AddDays(2), 2, 0, 0);
            vPoints.Add(vDay0.AddDays(4), 3, 0, 0);
            vPoints.Add(vDay0.AddDays(6), 0, 0, 0);
            // The cut-offs are passed unsorted, and the result shows them used in date order.
            var vData = vPoints.GetData(new[] { vDay0.AddDays(10), vDay0, vDay0.AddDays(5) }, 0);
            // (2*1 + 2*2 + 1*3) / 5 and (1*3 + 4*0) / 5, dated the day before each cut-off.
            Assert.Equal(new[] { vDay0.AddDays(4), vDay0.AddDays(9) }, vData.Select(d => d.Date));
            Assert.Equal(1.8, vData[0].Value.Value, 5);
            Assert.Equal(0.6, vData[1].Value.Value, 5);

            // The last step holds on past the last point, and a point before the first cut-off sets the step the first period opens with.
            vPoints = new PeriodizedPoints();
            vPoints.Add(vDay0, 1, 0, 0);
            vPoints.Add(vDay0.AddDays(2), 2, 0, 0);
            // With cut-offs at days 0, 4 and 6, days 0 to 3 hold 1, 1, 2, 2 for 1.5, and days 4
            // and 5 hold 2. With cut-offs at days 1, 3 and 5, the first period holds 1 and 2 for
            // 1.5.
            Assert.Equal(new[] { 1.5, 2 }, vPoints.GetData(new[] { vDay0, vDay0.AddDays(4), vDay0.AddDays(6) }, 0).Select(d => d.Value.Value));
            Assert.Equal(new[] { 1.5, 2 }, vPoints.GetData(new[] { vDay0.AddDays(1), vDay0.AddDays(3), vDay0.AddDays(5) }, 0).Select(d => d.Value.Value));
        }

        [Fact]
        public void Periodizer2SumsEachPeriodFromTheStartDate()
        {
            var vPeriodizer = new Periodizer2();
            vPeriodizer.Calendars.Add("C", new TimephaseCalendar("C", 8f));
            // The activity carries three value slots, and only the first one is set, to 8.
            var vActivities = new ActivityCollection { new Activity { Start = new DateTime(2024, 1, 7), Finish = new DateTime(2024, 1, 8), CalendarID = "C",
                Values = new[] { new PeriodizableData { Value = 8 }, new PeriodizableData(), new PeriodizableData() } } };
            var vPoints = vPeriodizer.Periodize(vActivities, PeriodizedPoints.InsertType.Add);
            // A cut-off before the start date gives no item and leaves the window at the start date, so the 8 of 7 January stay out.
            var vData = vPeriodizer.GetDataCalendarHrs(vPoints, new DateTime(2024, 1, 10), new[] { new DateTime(2024, 1, 15), new DateTime(2024, 1, 5) }, 0);
            Assert.Equal(new[] { "15=0" }, vData.Select(d => d.Date.Day + "=" + d.Value));
        }

        [Fact]
        public void IsoWeeksBelongToTheYearOfTheirThursday()
        {
            Func<int, int, int, string> vWeek = (y, m, d) => DateTimeExtensions.GetIsoWeek(new DateTime(y, m, d), CultureInfo.InvariantCulture, DayOfWeek.Monday).ToString();
            // GetIsoWeek renders a two-digit year followed by the week. 1 January 2021 is a
            // Friday, so it falls in week 53 of 2020, while Monday 30 December 2024 opens week 1
            // of 2025.
            Assert.Equal("20-53", vWeek(2021, 1, 1));
            Assert.Equal("20-53", vWeek(2020, 12, 31));
            Assert.Equal("25-01", vWeek(2024, 12, 30));
            Assert.Equal("15-53", vWeek(2016, 1, 3));
            // On Monday 6 May 2024, the asserted text gives 2 for q and M for both D1 and M1.
            Assert.Equal("24-19 2 M M 2024", new DateTime(2024, 5, 6).Format("ww-yy q D1 M1 yyyy", "en-US", DayOfWeek.Monday));
        }
    }
}
