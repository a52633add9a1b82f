using System;
using System.Collections.Generic;
using System.Linq;
using OpenCvSharp;
using System.IO;

namespace BildVerarbeitung
{
    class CFeatureVector
    {
        private string CLASSPEDPOS = "Pedestrian";
        private string CLASSPEDNEG = "NonPedestrian";

        /// <summary>
        /// I get a List of iplimages and I give you a list of lists of ints (all gray values) from all images
        /// </summary>
        /// <param name="_listOfIplImagesToAnalyze">the variable in which the list of images is saved</param>
        /// <returns>the variable in which a list of lists of type int is saved </returns>
        public List<List<int>> getFeatureVectorGrayValues(List<IplImage> _listOfIplImagesToAnalyze)
        {
            List<List<int>> listofint = new List<List<int>>();

            // for every IplImage...
            for (int i = 0; i < (_listOfIplImagesToAnalyze.Count); i++)
            {
                List<int> listCache = new List<int>();

                // ... iterating over width and height
                for (int j = 0; j < _listOfIplImagesToAnalyze.ElementAt(i).Height; j++)
                {
                    for (int k = 0; k < _listOfIplImagesToAnalyze.ElementAt(i).Width; k++)
                    {
                        // creating a cvscalar with get2d method. Its first value is the gray value
                        CvScalar pixelValue = Cv.Get2D(_listOfIplImagesToAnalyze.ElementAt(i), j, k);
                        listCache.Add((int)pixelValue.Val0);
                    }
                }

                // adding the list to a list of lists (ints)
                listofint.Add(listCache);
            }

            return listofint;
        }

        /// <summary>
        /// I write the ARFF-file for waikato environment for knowledge analysis
        /// </summary>
        /// <param name="_listOfAllFeatureVectors">the variable in which the list of lists of type string is saved</param>
        /// <param name="_strClass">the string if the feature vectors are pedestrians or not</param>
        /// <param name="_strARFFFilePath">the string containing the file path</param>
        public void writeToARFF(List<List<string>> _listOfAllFeatureVectors, string _strClass = "", 
                                string _strARFFFilePath = "")
        {
            // converting the class to a number, because the ARFF-file needs it
            int iClass;

            // Any class string other than "NonPedestrian", including the empty default, is written
            // as 1.
            if (_strClass == CLASSPEDNEG) { iClass = 0; }
            else { iClass = 1; }

            // check if ARFF-file exists. If not the case then create one including a 
            // must-have string for the WEKA arff creation
            if (File.Exists(_strARFFFilePath) == false)
            {
                string[] strHeader ={ "@RELATION Pedestrian" };

                File.WriteAllLines(_strARFFFilePath, strHeader);

                // write every pixel column in the ARFF-file (needed for later quality check and weka)
                using (StreamWriter sw = File.AppendText(_strARFFFilePath))
                {
                    // y runs in the outer loop and x in the inner loop. This matches the row-major
                    // order of getFeatureVectorGrayValues and the 18 × 36 slices cut in
                    // CImageHandler.
                    for (int m = 0; m < 36; m++)
                    {
                        for (int n = 0; n < 18; n++)
                        {
                            string strTemp = "@ATTRIBUTE Pixel_x" + n.ToString() + "_y" + m.ToString() +
                                           "\tNUMERIC";
                            sw.WriteLine(strTemp);
                        }
                    }

                    sw.WriteLine("@ATTRIBUTE Klasse\t{0,1}");
                    // In ARFF, a line starting with % is a comment.
                    sw.WriteLine("% 0 = NonPedestrian, 1 = Pedestrian}");
                    sw.WriteLine("@DATA");
                }
            }

            // write all gray values to the ARFF-file
            using (StreamWriter sw2 = File.AppendText(_strARFFFilePath))
            {
                for (int k = 0; k < _listOfAllFeatureVectors.Count(); k++)
                {
                    string strTemp = "";

                    for (int j = 0; j < _listOfAllFeatureVectors.ElementAt(k).Count(); j++)
                    {
                        strTemp = strTemp + _listOfAllFeatureVectors.ElementAt(k).ElementAt(j).ToString() + ",";
                    }

                    // Each row holds the pixel values, a comma, then the class value, matching the
                    // attribute order above.
                    strTemp += iClass; // add whether the vectors are pedestrians or not
                    sw2.WriteLine(strTemp);
                }
            }
        }
    }
}
