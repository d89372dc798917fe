/*
 * Pins down when Period.overlap reports a clash, how DayTime compares, and that indexes keep the
 * periods added to them, using periods built by one helper.
 */
using SimplePlanner.Entity;
using Xunit;

namespace SimplePlanner.Tests
{
    public class EntityTests
    {
        /// <summary>
        /// Week defaults to 0, which the week tests expect to meet both odd and even weeks.
        /// </summary>
        static Period period(int day, int startHour, int startMinute, int endHour, int endMinute, int week = 0)
        {
            return new Period(new DayTime(startHour, startMinute), new DayTime(endHour, endMinute), day, week);
        }

        [Fact]
        public void OverlapClashesOnlyOnTheSameDayWeekAndTime()
        {
            Period lecture = period(1, 10, 0, 11, 0);

            Assert.True(Period.overlap(lecture, period(1, 10, 30, 12, 0)));
            Assert.True(Period.overlap(period(1, 10, 30, 12, 0), lecture));
            // Sharing only the start time still clashes, while the next line expects periods
            // meeting at 11:00 not to.
            Assert.True(Period.overlap(lecture, period(1, 10, 0, 10, 30)));
            Assert.False(Period.overlap(lecture, period(1, 11, 0, 12, 0)));
            Assert.False(Period.overlap(period(1, 11, 0, 12, 0), lecture));
            // The same hours on day 2 must not clash with day 1.
            Assert.False(Period.overlap(lecture, period(2, 10, 0, 11, 0)));
        }

        [Fact]
        public void OverlapKeepsOddAndEvenWeeksApartButWeekZeroMeetsBoth()
        {
            // Weeks 1 and 2 must not meet in either argument order, yet week 0 meets both and
            // equal weeks clash as usual.
            Assert.False(Period.overlap(period(3, 9, 0, 10, 0, 1), period(3, 9, 0, 10, 0, 2)));
            Assert.False(Period.overlap(period(3, 9, 0, 10, 0, 2), period(3, 9, 0, 10, 0, 1)));
            Assert.True(Period.overlap(period(3, 9, 0, 10, 0, 0), period(3, 9, 30, 10, 30, 1)));
            Assert.True(Period.overlap(period(3, 9, 30, 10, 30, 2), period(3, 9, 0, 10, 0, 0)));
            Assert.True(Period.overlap(period(3, 9, 0, 10, 0, 1), period(3, 9, 0, 10, 0, 1)));
        }

        [Fact]
        public void DayTimeOrdersByHourThenMinute()
        {
            DayTime early = new DayTime(9, 45), late = new DayTime(10, 15);

            // Exact -1, 1 and 0 are expected, not just any sign; 9:50 against 9:45 checks that
            // minutes decide when hours tie.
            Assert.Equal(-1, early.CompareTo(late));
            Assert.Equal(1, late.CompareTo(early));
            Assert.Equal(1, new DayTime(9, 50).CompareTo(early));
            Assert.Equal(0, early.CompareTo(new DayTime(9, 45)));
            Assert.True(early < late);
            Assert.True(late > early);
            Assert.True(new DayTime(9, 30) < early);
            // Equal times are neither less nor greater.
            Assert.False(early < new DayTime(9, 45));
            Assert.False(early > new DayTime(9, 45));
        }

        [Fact]
        public void UltraPlannerIndexesHoldPeriodsThatCanClash()
        {
            UltraPlannerCS.Entity.Index first = new UltraPlannerCS.Entity.Index("31011");
            UltraPlannerCS.Entity.Index second = new UltraPlannerCS.Entity.Index("32001");
            // Day 1, 8:30-10:20 in week 0 against 9:30-10:20 in week 2 share 9:30-10:20, so the
            // stored periods clash.
            first.addPeriod(period(1, 8, 30, 10, 20));
            second.addPeriod(period(1, 9, 30, 10, 20, 2));

            Assert.True(Period.overlap(first.periods[0], second.periods[0]));
        }
    }
}
