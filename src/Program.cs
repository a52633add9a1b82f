/*
 * Runs one of four jobs chosen by the first argument, on gray image patches of 18 by 36 pixels,
 * whose 648 gray values are handled in row order. Each job reads a folder through CImageHandler
 * and turns every image into a list of gray values with CFeatureVector. CConverter then changes
 * the type of those lists between steps. Results go to patch files, an ARFF file, a mean image, or
 * the console. A missing or unknown job, or too few arguments, prints the usage instead.
 */
using System;
using System.Collections.Generic;

namespace BildVerarbeitung
{
    class Program
    {
        /// <summary>
        /// I start one job, named by the first argument, and hand the results of one class to the next
        /// </summary>
        static void Main(string[] args)
        {
            CImageHandler imageHandler = new CImageHandler();
            CFeatureVector featureVector = new CFeatureVector();
            CConverter converter = new CConverter();
            CClassificateByGrayvalue classificate = new CClassificateByGrayvalue();
            // Index 0 goes with the folder in args[1] and index 1 with args[2], in both the arff
            // and the select loops.
            string[] strClasses = { "Pedestrian", "NonPedestrian" };
            // With no arguments the command is empty, so no job matches and the usage is printed.
            string strCommand = args.Length > 0 ? args[0] : "";

            // Each job checks that it has its command plus all its paths; extra arguments are
            // ignored.
            if (strCommand == "cut" && args.Length >= 3)
            {
                imageHandler.cutROIAndSafeToFolder(imageHandler.getImagesFromDir(args[1]), args[2]);
            }
            else if (strCommand == "arff" && args.Length >= 4)
            {
                // first folder Pedestrian, second folder NonPedestrian
                for (int i = 0; i < 2; i++)
                {
                    List<List<int>> listVectors = featureVector.getFeatureVectorGrayValues(imageHandler.getImagesFromDir(args[i + 1]));
                    // Both passes write to the same file args[3], so the pedestrian lines come
                    // before the non-pedestrian lines.
                    featureVector.writeToARFF(converter.listInt2ListString(listVectors), strClasses[i], args[3]);
                }
            }
            else if (strCommand == "mean" && args.Length >= 3)
            {
                List<List<int>> listVectors = featureVector.getFeatureVectorGrayValues(imageHandler.getImagesFromDir(args[1]));
                // The mean is computed from string lists, so the integer vectors are converted
                // first.
                List<int> listMeans = classificate.getMeanVectorAsListOfInts(converter.listInt2ListString(listVectors));
                // 18 is the width and 36 the height, the same patch size the other jobs use.
                imageHandler.saveListByteToIplImage(args[2], converter.listInt2ListByte(listMeans).ToArray(), 18, 36);
            }
            else if (strCommand == "select" && args.Length >= 3)
            {
                List<int>[] listMeans = new List<int>[2];
                List<int>[] listDeviations = new List<int>[2];

                // means and standard deviations of every pixel, first Pedestrian, then NonPedestrian
                for (int i = 0; i < 2; i++)
                {
                    List<List<int>> listVectors = featureVector.getFeatureVectorGrayValues(imageHandler.getImagesFromDir(args[i + 1]));
                    listMeans[i] = classificate.getMeanVectorAsListOfInts(converter.listInt2ListString(listVectors));
                    // Each class's deviations are taken around that class's own mean.
                    listDeviations[i] = classificate.getStandardDeviations(listMeans[i], listVectors);
                }

                // This gives one value per pixel index, comparing the pedestrian class (index 0)
                // with the non-pedestrian class (index 1).
                List<double> listIntersections = classificate.getIntersections(listMeans[0], listMeans[1], listDeviations[0], listDeviations[1]);

                // the 256 pixels whose two Gaussians overlap least, named like the ARFF attributes
                foreach (int iIndex in converter.listGetXElementsOfSortedList(listIntersections, ESortDirection.Ascending, 256))
                {
                    // A row-major index maps to x = index % 18 and y = index / 18; for example,
                    // index 40 prints Pixel_x4_y2.
                    Console.WriteLine("Pixel_x" + (iIndex % 18) + "_y" + (iIndex / 18));
                }
            }
            else
            {
                // These four lines are the whole output for any call that matches no job.
                Console.WriteLine("cut <imagesDir> <patchDir>");
                Console.WriteLine("arff <pedestrianDir> <nonPedestrianDir> <file.arff>");
                Console.WriteLine("mean <patchDir> <image.bmp>");
                Console.WriteLine("select <pedestrianDir> <nonPedestrianDir>");
            }
        }
    }
}
