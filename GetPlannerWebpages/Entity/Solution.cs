/*
 * Gathers Index objects in a list that addIndex appends to, keeping call order and duplicates.
 */
using System;
using System.Collections.Generic;



namespace SimplePlanner.Entity
{
    public class Solution
    {
        public List<Index> res;

        public Solution()
        {
	        // Created here so addIndex can append right after construction.
	        res = new List<Index>();
        }

        public void addIndex( Index index )
        {
	        res.Add( index );
        }
    }
}
