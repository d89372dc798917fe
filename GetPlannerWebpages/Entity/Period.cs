using System;

namespace SimplePlanner.Entity
{
    /// <summary>
    /// Reprezentuje pojedynczy przedział czasowy.
    /// <para> Konstruktor: </para>
    /// <para> Period( DayTime startTime, DayTime endTime, int day, int week = 0 )</para>
    /// <para> startTime - czas rozpoczęcia, endTime - czas zakończenia </para>
    /// <para> day - dzień powinien być liczbą z przedziału 0-6, gdzie 0 to poniedziałek, 1 to wtorek, itd. </para>
    /// <para> week - nie jest wymagany, domyślny parametr 0, [wartość może mieć 3 możliwe wartości, 0 - bez znaczenia,
    /// 1 - pierwszy tydzień, 2 - drugi tydzień]</para>
    /// </summary>
    public class Period
    {
        public DayTime startTime, endTime;
        public int day, week;


        public Period() {}
        /// <summary>
        /// Day and week are stored unchecked; overlap treats any week other than 1 or 2 as every
        /// week.
        /// </summary>
        public Period(DayTime _startTime, DayTime _endTime, int _day, int _week=0)
        {
            startTime = _startTime;
            endTime = _endTime;
            week = _week;
            day = _day;
        }

        /// <summary>
        /// To jest metoda statyczna.
        /// <para> Porównuje 2 przedziały czasowe czy się przecinają </para>
        /// </summary>
        /// <param name="a"> pierwszy przedział </param>
        /// <param name="b"> drugi przedział </param>
        /// <returns>zwraca true jak przedziały się przecinają, inaczej false</returns>
        public static bool overlap( Period a, Period b )
        {
	        // Week 1 and week 2 classes never clash. Week 0 runs every week, so it can clash with
	        // either.
	        if ( ( a.week == 1 && b.week == 2 ) || ( a.week == 2 && b.week == 1 ) )
		        return false;
	        if ( a.day != b.day )
		        return false;

	        // Swapping makes a the earlier start, so one test below covers both orders. CompareTo
	        // returns 1 only when strictly later, so equal starts are not swapped.
	        if( a.startTime.CompareTo(b.startTime) == 1 ) // jeżeli a.startTime > b.startTime, to zamieniamy miejscami
	        {
                Period c = a;
                a = b;
                b = c;
	        }

	        // End time is exclusive: 10:00-11:00 and 11:00-12:00 do not clash, but 10:00-11:00 and
	        // 10:30-12:00 do. A null startTime or endTime throws here.
	        if ( b.startTime.CompareTo(a.startTime) >= 0 && b.startTime.CompareTo(a.endTime) < 0 )
		        return true;
            return false;
        }
    };
}
