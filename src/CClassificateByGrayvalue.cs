using System;
using System.Collections.Generic;
using System.Linq;

namespace BildVerarbeitung
{
    class CClassificateByGrayvalue
    {
        /// <summary>
        /// The first vector's length sets the pixel count, so every vector must be at least that
        /// long. An empty outer list throws at ElementAt(0).
        /// </summary>
        public List<int> getMeanVectorAsListOfInts(List<List<string>> _listOfAllFeatureVectors)
        {
            List<int> listMeanvectorOfIntValues = new List<int>();

            // running through every pixel
            for (int i = 0; i < _listOfAllFeatureVectors.ElementAt(0).Count(); i++)
            {
                double dMeanValue = 0;
                int iCounter = 0; // I will need it for dividing the added up gray values

                // running through every feature vector of every image
                for (int j = 0; j < _listOfAllFeatureVectors.Count(); j++)
                {
                    dMeanValue += Convert.ToDouble(_listOfAllFeatureVectors.ElementAt(j).ElementAt(i));
                    iCounter++;
                }

                dMeanValue = dMeanValue / iCounter; // whole gray value / amount of gray values = meanvalue
                // The cast truncates, so a mean of 12.7 is stored as 12.
                listMeanvectorOfIntValues.Add((int)dMeanValue);
            }

            return listMeanvectorOfIntValues;
        }
        /// <summary>
        /// Population standard deviation per pixel: the divisor is N, not N-1. The means must be
        /// index-aligned with the vectors.
        /// </summary>
        public List<int> getStandardDeviations(List<int> _listOfMeanValuesAsInts, List<List<int>> _listOfAllFeatureVectorsAsInts)
        {
            List<int> listOfStandardDeviationsAsInt = new List<int>();
            int iCounter = _listOfAllFeatureVectorsAsInts.Count();

            // every row of gray values
            for (int i = 0; i < _listOfAllFeatureVectorsAsInts.ElementAt(0).Count(); i++)
            {
                double dAccumulationValue = 0;

                // running through the images
                for (int j = 0; j < iCounter; j++)
                {
                    // Means minus gray value from a * means minus gray value from a = number times the power of 2
                    dAccumulationValue += (_listOfAllFeatureVectorsAsInts.ElementAt(j).ElementAt(i) - _listOfMeanValuesAsInts.ElementAt(i)) * (_listOfAllFeatureVectorsAsInts.ElementAt(j).ElementAt(i) - _listOfMeanValuesAsInts.ElementAt(i));
                }
                
                // For values 10 and 20 with mean 15: (25 + 25) / 2 = 25, and the square root is 5.
                // The int cast then truncates the result.
                double dSqrt = Math.Sqrt(dAccumulationValue / iCounter);
                listOfStandardDeviationsAsInt.Add((int)dSqrt);
            }

            return listOfStandardDeviationsAsInt;
        }

        /// <summary>
        /// Each pixel gets the height of the Pedestrian Gaussian where it meets the NonPedestrian
        /// Gaussian. Equal means give 1, and no usable crossing gives -1.
        /// </summary>
        public List<double> getIntersections(List<int> _listOfMeansAsInts_PedPos, List<int> _listOfMeansAsInts_PedNeg,
                                             List<int> _listOfStandardDeviationsAsInts_PedPos,
                                             List<int> _listOfStandardDeviationsAsInts_PedNeg)
        {
            List<double> listOfIntersections = new List<double>();
            int iCount = _listOfMeansAsInts_PedNeg.Count();

            // run all over the pixels
            for (int i = 0; i < iCount; i++)
            {
                int iMeanPedPos = _listOfMeansAsInts_PedPos.ElementAt(i);
                int iMeanPedNeg = _listOfMeansAsInts_PedNeg.ElementAt(i);
                int iDeviationPedPos = _listOfStandardDeviationsAsInts_PedPos.ElementAt(i);
                int iDeviationPedNeg = _listOfStandardDeviationsAsInts_PedNeg.ElementAt(i);

                // With equal means there is no crossing point to solve for, so a fixed 1 is
                // stored.
                if (iMeanPedPos == iMeanPedNeg) { listOfIntersections.Add(1); continue;}

                double dMiddleOfMeans = -1;
                double dIntersection = -1;

                // if the deviations are the same
                if (iDeviationPedPos == iDeviationPedNeg)
                {
                    // This is integer division before widening, so odd gaps are truncated. Means
                    // 15 and 10 give 5/2 = 2, so the point used is 13, not 12.5.
                    dMiddleOfMeans = Math.Abs(iMeanPedPos - iMeanPedNeg) / 2;

                    if (iMeanPedPos > iMeanPedNeg)
                    { dMiddleOfMeans = iMeanPedPos - dMiddleOfMeans; }
                    else if (iMeanPedPos < iMeanPedNeg)
                    { dMiddleOfMeans = iMeanPedPos + dMiddleOfMeans; }

                    // The Pedestrian normal density at the midpoint. A zero deviation divides by
                    // zero here.
                    dIntersection = 1 / (iDeviationPedPos * Math.Sqrt(Math.PI * 2)) *
                                         Math.Exp(-(Math.Pow(dMiddleOfMeans - iMeanPedPos, 2)) / (2 * Math.Pow(iDeviationPedPos, 2)));
                }
                // if not
                else
                {
                    // this needs some calculation => see documentation.pdf at page 18 (german)
                    double dRatio = (double)iDeviationPedNeg / iDeviationPedPos;
                    // Setting the two normal densities equal and taking logs gives x² + q·x + p =
                    // 0, and the two roots follow from the p-q formula.
                    double dLn = Math.Log(dRatio);
                    double dUpper = 2 * (iMeanPedNeg * Math.Pow(iDeviationPedPos, 2) -
                                             iMeanPedPos * Math.Pow(iDeviationPedNeg, 2));
                    double dLower = Math.Pow(iMeanPedPos, 2) * Math.Pow(iDeviationPedNeg, 2) -
                                    Math.Pow(iMeanPedNeg, 2) * Math.Pow(iDeviationPedPos, 2) -
                                    2 * dLn * Math.Pow(iDeviationPedPos, 2) * Math.Pow(iDeviationPedNeg, 2);
                    double dLower2 = Math.Pow(iDeviationPedNeg, 2) - Math.Pow(iDeviationPedPos, 2);
                    double dQ = dUpper / dLower2;
                    double dP = dLower / dLower2;

                    // If (q/2)² - p is negative, Math.Sqrt returns NaN. Every comparison below is
                    // then false, so that root stays unused.
                    double dX1 = -dQ / 2 + Math.Sqrt(Math.Pow(dQ / 2, 2) - dP);
                    double dX2 = -dQ / 2 - Math.Sqrt(Math.Pow(dQ / 2, 2) - dP);

                    // falls NaN Fehler auftritt, d. h. negative Quadratwurzel => z. B. Standardabweichung NonPed kleiner als PedPos
                    if (double.IsNaN(dX1)) { Console.WriteLine(i.ToString() + ". Durchlauf: dX1 = NaN"); }
                    if (double.IsNaN(dX2)) { Console.WriteLine(i.ToString() + ". Durchlauf: dX2 = NaN"); }

                    double dDummy1 = -1;
                    double dDummy2 = -1;

                    // if dummy value is between range of 0-255 do the calculation
                    if (dX1 > 0 && dX1 < 255)
                    {
                        dDummy1 = 1 / (iDeviationPedPos * Math.Sqrt(Math.PI * 2)) *
                        Math.Exp(-(Math.Pow(dX1 - iMeanPedPos, 2)) / (2 * Math.Pow(iDeviationPedPos, 2)));
                    }
                    
                    // if dummy value is between range of 0-255 do the calculation
                    if (dX2 > 0 && dX2 < 255)
                    {
                        dDummy2 = 1 / (iDeviationPedPos * Math.Sqrt(Math.PI * 2)) *
                        Math.Exp(-(Math.Pow(dX2 - iMeanPedPos, 2)) / (2 * Math.Pow(iDeviationPedPos, 2)));
                    }

                    double dNotCalculated = -1;

                    // if dummy value is... then take it! you thought you could take both?! XD
                    if (dDummy1 > dNotCalculated && dDummy1 > dDummy2) { dIntersection = dDummy1; }
                    if (dDummy2 > dNotCalculated && dDummy1 < dDummy2) { dIntersection = dDummy2; }
                }

                listOfIntersections.Add(dIntersection);
            }

            return listOfIntersections;
        }
    }
}
