using System;
using System.Collections.Generic;
using System.Linq;

namespace BildVerarbeitung
{
    class CConverter
    {
        /// <summary>
        /// I convert a list of lists of type int to a list of lists of type string
        /// </summary>
        /// <param name="_listlistOfInts">the variable in which the list of lists of type int is saved</param>
        /// <returns>a list of lists of type string</returns>
        public List<List<string>> listInt2ListString(List<List<int>> _listlistOfInts)
        {
            List<List<string>> listlistOfStrings = new List<List<string>>();

            // running through every list inside the list
            for (int i = 0; i < _listlistOfInts.Count(); i++)
            {
                List<string> listofstr = new List<string>(); // I create a list of strings
                // and run through every element of the list of ints
                for (int k = 0; k < _listlistOfInts.ElementAt(i).Count; k++)
                {
                    // converting the int variable to a string variable
                    // adding the converted variable to the list of strings
                    listofstr.Add(_listlistOfInts.ElementAt(i).ElementAt(k).ToString());
                }
                // add the new created list to the list I want to return
                // this makes the whole structure work out
                listlistOfStrings.Add(listofstr);
            }

            return listlistOfStrings;
        }

        /// <summary>
        /// I convert a list of ints to a list of bytes
        /// </summary>
        /// <param name="_listOfInts">the variable in which the list of ints is saved</param>
        /// <returns>a list of bytes</returns>
        public List<byte> listInt2ListByte(List<int> _listOfInts)
        {
            List<byte> listOfBytes = new List<byte>();

            // converting every int to a byte
            for (int i = 0; i < _listOfInts.Count(); i++)
            {
                listOfBytes.Add((byte)_listOfInts.ElementAt(i));
            }

            return listOfBytes;
        }

        /// <summary>
        /// I give you the indices of x elements from your list, taken in sorted order
        /// (from the lowest or from the highest value on, depending on the sort direction).
        /// </summary>
        /// <param name="_listToSort">the list with doubles in it that has to be sorted</param>
        /// <returns>a list of int with the indices of the chosen elements in sorted order</returns>
        public List<int> listGetXElementsOfSortedList(List<double> _listToSort, ESortDirection _ESortDirection, int _iReturnSize)
        {
            List<int> listOfChosenIndices = new List<int>();

            // running through the whole sorting process as often as iReturnSize states
            for (int i = 0; i < _iReturnSize; i++)
            {
                // taking the first number in the first place
                // to have something to compare with
                double dVal = _listToSort.ElementAt(0);
                int iIndAtOriginalList = 0;

                // starting with 1 because we want to compare every following element to the first one
                for (int j = 1; j < _listToSort.Count(); j++)
                {
                    //if values are sorted from the lowest to the highest it goes (0, 1, 2, ...)
                    if (_ESortDirection == ESortDirection.Ascending)
                    {
                        // if the following number is smaller than the current number
                        if (_listToSort.ElementAt(j) < dVal)
                        {
                            // then we take the smaller number
                            dVal = _listToSort.ElementAt(j);
                            // and save the position from the original list (here from _listToSort)
                            iIndAtOriginalList = j;
                        }
                    }
                    else   // descending
                    {
                        // if the following number is bigger than the current number
                        if (_listToSort.ElementAt(j) > dVal)
                        {
                            // then we take the greater number
                            dVal = _listToSort.ElementAt(j);
                            // and save the position from the original list (here from _listToSort)
                            iIndAtOriginalList = j;
                        }
                    }
                }

                // marking the taken element depending on the sorting direction
                if (_ESortDirection == ESortDirection.Ascending)
                {
                    // This marker only excludes the element if every real value is below 300.
                    // Otherwise the same index can be picked again.
                    _listToSort[iIndAtOriginalList] = 300; // secures not to take the same element twice
                }
                else    // descending
                {
                    // This marker only excludes the element if every real value is above -1.
                    _listToSort[iIndAtOriginalList] = -1; // secures not to take the same element twice
                }

                listOfChosenIndices.Add(iIndAtOriginalList); // add the element to our soon returned list
            }

            return listOfChosenIndices;
        }
    }
}
