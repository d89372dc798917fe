using System;

namespace SimplePlanner.Entity
{
    /// <summary>
    /// <para> Reprezentuje czas w ciągu dnia. </para>
    /// <para> Stworzono w celu reprezentacji przedziału czasowego(Period).</para>
    /// </summary>
    public class DayTime : IComparable
    {
        /// <summary>
        /// Hour and minute are not range-checked; comparisons read hour first, then minute.
        /// </summary>
        public int hour, minute;

        public DayTime() { }
        public DayTime(int _hour, int _minute)
        {
            hour = _hour;
            minute = _minute;
        }

        /// <summary>
        /// Metoda porównuje czas z innym czasem. Zwraca 1 jeżeli this jest większy od obj. Zwraca 0 jeżeli jednakowy. Zwraca -1 jeżeli mniejszy.
        /// </summary>
        /// <param name="obj"> Czas z którym będzie porównywany this. </param>
        /// <returns>Zwraca 1 jeżeli this jest większy od obj. Zwraca 0 jeżeli jednakowy. Zwraca -1 jeżeli mniejszy.</returns>
        public int CompareTo(object obj)
        {
	        // A null obj or a non-DayTime obj falls through to -1, so this counts as earlier
	        // rather than throwing.
	        if(obj is DayTime )
	        {
		        DayTime b = (DayTime)obj;
		        if ( hour < b.hour )
			        return -1;
		        if ( hour == b.hour )
		        {
			        if ( minute < b.minute )
				        return -1;
			        if ( minute == b.minute )
				        return 0;
		        }
		        // Reached when hour is later, or the hour is equal and the minute is later.
		        return 1;
	        }
	        return -1;
        }

        /// <summary>
        /// Porównuje czy dany DayTime jest mniejszy niż jakiś inny
        /// </summary>
        /// <param name="a"> lewy arg. </param>
        /// <param name="b"> prawy arg. </param>
        /// <returns>Zwraca true jeżeli a mniejszy od b</returns>
        public static bool operator <( DayTime a, DayTime b )
        {
	        // Both operators dereference their arguments, so a null side throws. Equal times give
	        // false from both < and >.
	        if ( a.hour < b.hour )
		        return true;	
	        if ( a.hour == b.hour && a.minute < b.minute )
		        return true;
	        return false;
        }

        /// <summary>
        /// Porównuje czy dany DayTime jest większy niż jakiś inny
        /// </summary>
        /// <param name="a"> lewy arg. </param>
        /// <param name="b"> prawy arg. </param>
        /// <returns>Zwraca true jeżeli a większy od b</returns>
        public static bool operator >( DayTime a, DayTime b )
        {
	        if ( a.hour > b.hour )
		        return true;	
	        if ( a.hour == b.hour && a.minute > b.minute )
		        return true;
	        return false;
        }
    }
}
