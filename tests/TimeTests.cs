using System;
using STB.Utilities;
using Xunit;
using Period = STB.Utilities.FsScaledTime.REPEAT_PERIOD;

namespace STB.Tests
{
    public class TimeTests
    {
        [Fact]
        public void TimeZonesWrapTheDayAndTheWeek()
        {
            // Day 6 at minute 1400 plus 60 is minute 1460, which wraps to minute 20 of day 7, and
            // day 7 wraps to day 0.
            FsTime.WEEK_DATA later = FsTime.ToTimeZone(6, 1400, 60);
            Assert.Equal(0, later.simDays);
            Assert.Equal(20, later.dayMinutes);

            // Minute 10 less 60 is minute -50 of day 0, which becomes minute 1390 of the day
            // before, day 6.
            FsTime.WEEK_DATA earlier = FsTime.ToTimeZone(0, 10, -60);
            Assert.Equal(6, earlier.simDays);
            Assert.Equal(1390, earlier.dayMinutes);

            FsTime.DAY_AND_SECONDS local = new FsTime.DAY_AND_SECONDS(0, 1800);
            // Zulu is local plus the bias. 1800 s less 3600 s is -1800, which wraps to 84600 s
            // (86400 - 1800) on day 6, and converting back must restore day 0 at 1800 s.
            FsTime.DAY_AND_SECONDS zulu = FsTime.ConvertLocalToZulu(ref local, -60);
            Assert.Equal(6, zulu.day);
            Assert.Equal(84600, zulu.seconds);
            FsTime.DAY_AND_SECONDS back = FsTime.ConvertZuluToLocal(zulu.day, zulu.seconds, -60);
            Assert.Equal(0, back.day);
            Assert.Equal(1800, back.seconds);
        }

        [Fact]
        public void DifferencesCountForwardIntoNextWeek()
        {
            // From day 6 at 23:00 to day 0 at 01:00 is 120 minutes forward across the week's end,
            // never a negative span.
            Assert.Equal((ushort)120, FsTime.CalculateDifference((ushort)6, (ushort)1380, (ushort)0, (ushort)60));
            Assert.Equal(60u, FsTime.CalculateDifference(1, 60, (ushort)1, 120));
            // An end before the start on the same day counts as next week's, giving a week less 60
            // seconds.
            Assert.Equal((uint)(FsTime.SECONDS_PER_WEEK - 60), FsTime.CalculateDifference(2, 60, 2, 0));
        }

        [Fact]
        public void DayDisplayWrapsMinutes()
        {
            Assert.Equal("23:30", FsTime.ToDayDisplay(-30));
            Assert.Equal("01:00", FsTime.ToDayDisplay(1500));
            Assert.Equal("09:05", FsTime.ToDayDisplay(545));
            Assert.Equal(545, FsTime.ToDayMinutes("09:05"));
            // The bias has the sign of what is added to local time to reach zulu, so -60 shows as
            // GMT+1.
            Assert.Equal("GMT+1", FsTime.FormatTimeZone(-60));
        }

        [Fact]
        public void ScaledTimesBecomeMinutesOfTheirPeriod()
        {
            // Half of the 65536 scale of a two-hour period is 60 minutes.
            Assert.Equal(60, new FsScaledTime((byte)Period.TWO_HOURS, 32768, false).ToStbScaleValue());
            Assert.Equal(60, new FsScaledTime((byte)Period.TWO_HOURS, 4096, true).ToStbScaleValue());

            FsTime.LoadDateStrings();
            // 1530 minutes into the plan week: plan day 1, which is sim day 2.
            ushort weekScale = (ushort)(1530 * 65536 / 10080 + 1);
            // 1530 * 65536 / 10080 truncates to 9947, which maps back to about 1529.9 minutes. The
            // + 1 gives 9948, about 1530.07, so the value is not short of 01:30.
            Assert.Equal("Tuesday 01:30", new FsScaledTime((byte)Period.ONE_WEEK, weekScale, false).ToDisplay());
        }

        [Fact]
        public void StbTimesStayInsideOnePeriod()
        {
            StbTime daily = new StbTime(Period.ONE_DAY, (ushort)1500, (ushort)30);
            Assert.Equal(60, daily.departureTime);
            // Arrival 1400 plus 60 is 1460, which wraps to 20.
            Assert.Equal(20, new StbTime(Period.ONE_DAY, (ushort)0, (ushort)1400).AddToArrival(60));
            Assert.Equal(1410, new StbTime(Period.ONE_DAY, -30, 0).departureTime);

            int[] sixHourly = new StbTime(Period.SIX_HOURS, (ushort)15, (ushort)15).ExpandDeparturesToWeekMinutes();
            Assert.Equal(28, sixHourly.Length);
            // Four departures a day make 28 a week. Index 9 is day 2 (9 / 4) and slot 1 (9 % 4): 2
            // * 1440 + 360 + 15.
            Assert.Equal(2880 + 360 + 15, sixHourly[9]);

            Assert.Throws<ArgumentException>(() => new StbTime(
                new FsScaledTime((byte)Period.ONE_DAY, 0, false), new FsScaledTime((byte)Period.ONE_WEEK, 0, false)));
        }

        [Fact]
        public void AWeeklyDepartureThatHasPassedComesNextWeek()
        {
            FsTime.LoadDateStrings();
            // Sunday noon: the Monday 00:00 departure comes again at the end of this week.
            FsTime.DAY_AND_SECONDS sundayNoon = new FsTime.DAY_AND_SECONDS(0, 43200);
            FsTime.WEEK_CLOCK next = new StbTime(Period.ONE_WEEK, (ushort)0, (ushort)60).GetNextDeparture(ref sundayNoon, 0, 0);
            Assert.Equal(1, next.simDays);
            Assert.Equal("Monday 00:00", next.display);
        }

        [Fact]
        public void ExpandedDeparturesShowTheArrivalWithItsOffset()
        {
            FsTime.LoadDateStrings();
            FsTime.SIM_TIME now = new FsTime.SIM_TIME { zuluSimDay = 1, localSimDay = 1, absoluteTime = 1000000 };

            StbTime.ALL_SCHEDULE_CLOCKS sixHourly = new StbTime(Period.SIX_HOURS, (ushort)10, (ushort)100).ExpandDepartureToLocal(ref now, 15);
            // The 15 minutes are added to the arrival: 100 minutes is 01:40, plus 15 gives 01:55.
            Assert.Equal("01:55", sixHourly.arrivalClocks[0].display);

            StbTime.ALL_SCHEDULE_CLOCKS weekly = new StbTime(Period.ONE_WEEK, (ushort)60, (ushort)1430).ExpandDepartureToLocal(ref now, 15);
            // 1430 + 15 = 1445 passes midnight into plan day 1, sim day 2, hence Tuesday 00:05.
            Assert.Equal("Tuesday 00:05", weekly.arrivalClocks[0].display);
        }

        [Fact]
        public void VersionsCompareTokenByToken()
        {
            Assert.Equal(VersionComparison.BisGreaterThanA, VRMF.Compare("3.3.1.8004", "3.3.2.0"));
            // Tokens compare as numbers, so 10 beats 9 even though "3.10" sorts before "3.9" as
            // text.
            Assert.Equal(VersionComparison.AisGreaterThanB, VRMF.Compare("3.10.0.0", "3.9.9.9"));
            Assert.Equal(VersionComparison.AisEqualToB, VRMF.Compare("3.3.1.8004", "3.3.1.8004"));
            // Versions with a different number of tokens, or with a token that is not a number,
            // cannot be compared.
            Assert.Throws<InvalidOperationException>(() => VRMF.Compare("3.3.1", "3.3.1.0"));
            Assert.Throws<InvalidOperationException>(() => VRMF.Compare("3.3.1.0", "3.x.1.0"));
        }

        [Fact]
        public void FlightIdRangesFollowEachOther()
        {
            // The id ranges follow one another with no gap, and the predicted range spans both
            // plan ranges.
            Assert.Equal(FlightIdRange.AI_MAX + 1, FlightIdRange.BGL_PLAN_ID_MIN);
            Assert.Equal(FlightIdRange.BGL_PLAN_ID_MAX + 1, FlightIdRange.UT2_PLAN_ID_MIN);
            Assert.Equal(FlightIdRange.UT2_PLAN_ID_MAX + 1, FlightIdRange.TERMINATED_FLIGHT_MIN);
            Assert.Equal(FlightIdRange.BGL_PLAN_ID_MIN, FlightIdRange.PREDICTED_ID_MIN);
            Assert.Equal(FlightIdRange.UT2_PLAN_ID_MAX, FlightIdRange.PREDICTED_ID_MAX);
        }
    }
}
