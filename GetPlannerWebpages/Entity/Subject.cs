using System;
using System.Collections.Generic;

namespace SimplePlanner.Entity
{
    /// <summary>
    /// Reprezentuje pojedynczy przedmiot.
    /// <para> Aby stworzyć nowy obiekt przedmiot można użyć 2 konstruktorów.</para>
    /// <para> Subject() - tworzy obiekt z pustą kolekcją indeksów</para>
    /// <para> Subject( String _name ) -  tworzy obiekt z podaną nazwą i pustą kolekcją indeksów</para>
    /// </summary>
    public class Subject
    {
        public string name;
	    public List<Index> indexes;

        public Subject()
        {
	        indexes = new List<Index>();
        }
        /// <summary>
        /// The default constructor leaves name null; both constructors start with an empty,
        /// non-null list.
        /// </summary>
        public Subject( string _name )
        {
	        indexes = new List<Index>();
	        name = _name;
        }

        /// <summary>
        /// Dodaje indeks do kolekcji indeksów.
        /// </summary>
        /// <param name="i"> Obiekt indeks do dodania. </param>
        public void addIndex(Index i)
        {
            // No duplicate check, so the same index can be added twice.
            indexes.Add(i);
        }
    }
}
