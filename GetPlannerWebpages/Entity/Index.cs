using System;
using System.Collections.Generic;

namespace SimplePlanner.Entity
{
    /// <summary>
    /// Reprezentuje pojedynczy index.
    /// <para> Aby stworzyć nowy obiekt index można użyć 2 konstruktorów.</para>
    /// <para> Index() - tworzy obiekt z pustą kolekcją okresów</para>
    /// <para> Index( String _code ) -  tworzy obiekt z podanym kodem i pustą kolekcją okresów</para>
    /// </summary>
    public class Index
    {
        public string code;
        public List<Period> periods;

        public Index()
        {
            periods = new List<Period>();
        }
        /// <summary>
        /// The default constructor leaves code null; periods is always created, so addPeriod works
        /// after either constructor.
        /// </summary>
        public Index( string _code )
        {
            periods = new List<Period>();
            code = _code;
        }

        /// <summary>
        /// Dodaje okres do kolekcji okresów. Nie można dodać jeżeli periods nie będzie ustawione(nie może być null).
        /// </summary>
        /// <param name="p">Obiekt okres do dodania. </param>
        public void addPeriod(Period p)
        {
            // Order and duplicates are kept as added.
            periods.Add(p);
        }
    }
}
