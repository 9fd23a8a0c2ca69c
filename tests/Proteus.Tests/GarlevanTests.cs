using System;
using System.Linq;
using Garlevan.Project.Timephasing;
using Xunit;

namespace Proteus.Tests
{
    public class GarlevanTests
    {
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
            vPeriodizer.Calendars.Add("C", new TimephaseCalendar("C", 8f) { WeekendDays = new[] { DayOfWeek.Saturday, DayOfWeek.Sunday } });
            vPeriodizer.Profiles.Add("L", new LinearSpreadProfile());
            // Monday 2024-01-01 to Wednesday 2024-01-10: 8 working days.
            var vActivities = new ActivityCollection { new Activity { Start = new DateTime(2024, 1, 1), Finish = new DateTime(2024, 1, 10), CalendarID = "C",
                Values = new[] { new PeriodizableData { Value = 80, SpreadType = SpreadType.StartToFinish, ProfileID = "L" } } } };

            PeriodizedDataCollection vRaw = vPeriodizer.Periodize(vActivities, null);
            TimephasedDataCollection vDaily = vPeriodizer.GetData(vRaw, 0, null);
            Assert.Equal(10, vDaily.GetItem(new DateTime(2024, 1, 5)).Value.Value, 6);
            Assert.Equal(0, vDaily.GetItem(new DateTime(2024, 1, 6)).Value.Value, 6);
            Assert.Equal(80, vDaily.Sum(d => d.Value.Value), 6);

            TimephasedDataCollection vAccumulated = vPeriodizer.GetData(vRaw, 0, null, d => d, false, true);
            Assert.Equal(50, vAccumulated.GetItem(new DateTime(2024, 1, 7)).Value.Value, 6);
            Assert.Equal(80, vAccumulated.GetItem(new DateTime(2024, 1, 10)).Value.Value, 6);
        }
    }
}
