using System;
using System.Collections.Generic;
using SimplePlanner.Entity;

namespace UltraPlannerCS.Entity
{
    public class Index
    {
        public String code;
        public List<Period> periods;

        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public Index()
        {
            // The list is created here so addPeriod and readers can use it without a null check;
            // code stays null until it is assigned.
            periods = new List<Period>();
        }

        /// <summary>
        /// Constructeur de la classe.
        /// </summary>
        /// <param name="_code">Code de l'index.</param>
        public Index(String _code)
        {
            periods = new List<Period>();
            code = _code;
        }

        /// <summary>
        /// Ajoute une période à l'index.
        /// </summary>
        /// <param name="p">Période à ajouter.</param>
        public void addPeriod(Period p)
        {
            // Periods keep insertion order; null or duplicate entries are not rejected.
            periods.Add(p);
        }
    }
}
