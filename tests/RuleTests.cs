using System;
using System.Collections.Generic;
using Xunit;

namespace BildVerarbeitung.Tests
{
    /// <summary>
    /// the rules that select rests on
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void getIntersectionsGivesTheDensityWhereTheTwoGaussiansCross()
        {
            List<double> listIntersections = new CClassificateByGrayvalue().getIntersections(
                new List<int> { 100, 100, 100 }, new List<int> { 100, 104, 140 },
                new List<int> { 10, 10, 10 }, new List<int> { 5, 10, 20 });

            // equal means
            Assert.Equal(1, listIntersections[0]);
            // equal deviations: the density of N(100, 10) at the midpoint 102
            Assert.Equal(Math.Exp(-0.02) / (10 * Math.Sqrt(2 * Math.PI)), listIntersections[1], 12);
            // unequal deviations: the density at the crossing x = 116.599 (the other one, x = 56.734, is lower)
            Assert.Equal(0.0100601454, listIntersections[2], 10);
        }

        [Fact]
        public void listGetXElementsOfSortedListTakesEveryIndexOnceInSortedOrder()
        {
            CConverter converter = new CConverter();

            // Ascending: 0.1 at index 1, 0.2 at 3, 0.3 at 0, 0.7 at 2.
            Assert.Equal(new List<int> { 1, 3, 0, 2 }, converter.listGetXElementsOfSortedList(new List<double> { 0.3, 0.1, 0.7, 0.2 }, ESortDirection.Ascending, 4));
            // Descending gives the same indices in reverse order.
            Assert.Equal(new List<int> { 2, 0, 3, 1 }, converter.listGetXElementsOfSortedList(new List<double> { 0.3, 0.1, 0.7, 0.2 }, ESortDirection.Descending, 4));
        }
    }
}
