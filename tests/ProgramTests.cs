/*
 * Checks each job end to end. Every test writes small gray .bmp images into its own temp folder,
 * runs the program's entry point with console output captured, and checks the files or lines the
 * job produced. Images are written through CImageHandler and read back through IplImage and
 * Cv.Get2D, so pixel values are compared directly. The folder is deleted again after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OpenCvSharp;
using Xunit;

namespace BildVerarbeitung.Tests
{
    /// <summary>
    /// every job through Program.Main, on small .bmp images made in a temp folder
    /// </summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh folder.
        /// </summary>
        private string m_strTempDir = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            // The true argument also deletes the subfolders and the images in them.
            Directory.Delete(m_strTempDir, true);
        }

        private string strDir(string _strName)
        {
            // CreateDirectory returns the folder as it is if it already exists.
            return Directory.CreateDirectory(Path.Combine(m_strTempDir, _strName)).FullName;
        }

        private static void saveImage(string _strFile, int _iWidth, int _iHeight, Func<int, int, int> _grayValueAtXY)
        {
            byte[] byteGrayValues = new byte[_iWidth * _iHeight];
            for (int i = 0; i < byteGrayValues.Length; i++)
            {
                // Bytes are laid out row by row: i = 40 with width 18 gives x = 4, y = 2.
                byteGrayValues[i] = (byte)_grayValueAtXY(i % _iWidth, i / _iWidth);
            }
            new CImageHandler().saveListByteToIplImage(_strFile, byteGrayValues, _iWidth, _iHeight);
        }

        private static List<string> listRunMain(params string[] _strArgs)
        {
            StringWriter writer = new StringWriter();
            TextWriter oldOut = Console.Out;
            Console.SetOut(writer);
            try
            {
                // Main takes one string[] parameter, so the array is wrapped as the single element
                // of the object array.
                typeof(CConverter).Assembly.EntryPoint.Invoke(null, new object[] { _strArgs });
            }
            finally
            {
                // Restoring the console in finally keeps a failing run from leaving the output
                // redirected for later tests.
                Console.SetOut(oldOut);
            }
            return writer.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        [Fact]
        public void cutSavesFifteenPatchesEqualToTheImageAtTheCornerInTheirNames()
        {
            string strImages = strDir("images");
            string strPatches = strDir("patches");
            // Every pixel's value depends on its position, so the contents of a patch show where
            // in the image it was cut.
            saveImage(Path.Combine(strImages, "bild_001.bmp"), 640, 480, (x, y) => (7 * x + 13 * y) % 256);

            listRunMain("cut", strImages, strPatches);

            string[] strPatchFiles = Directory.GetFiles(strPatches);
            // One 640 by 480 image is expected to give exactly 15 patches.
            Assert.Equal(15, strPatchFiles.Length);
            foreach (string strFile in strPatchFiles)
            {
                Match match = Regex.Match(Path.GetFileName(strFile), @"^bild_001_x-(\d+)_y-(\d+)\.bmp$");
                Assert.True(match.Success, strFile);
                int iX = int.Parse(match.Groups[1].Value);
                // The row number in a name is 161 less than the patch's top row in the image, so
                // y-0 means row 161.
                int iY = int.Parse(match.Groups[2].Value) + 161;
                IplImage img = new IplImage(strFile);
                Assert.Equal((18, 36), (img.Width, img.Height));
                for (int i = 0; i < 36; i++)
                {
                    for (int j = 0; j < 18; j++)
                    {
                        // Get2D takes the row first, so i is y and j is x.
                        Assert.Equal((7 * (iX + j) + 13 * (iY + i)) % 256, Cv.Get2D(img, i, j).Val0);
                    }
                }
            }
        }

        [Fact]
        public void arffWritesTheHeaderOnceAndALinePerPatchWithItsClass()
        {
            string strPed = strDir("ped");
            string strNonPed = strDir("nonped");
            string strArff = Path.Combine(m_strTempDir, "patches.arff");
            saveImage(Path.Combine(strPed, "a.bmp"), 18, 36, (x, y) => 200);
            saveImage(Path.Combine(strPed, "b.bmp"), 18, 36, (x, y) => 200);
            saveImage(Path.Combine(strNonPed, "c.bmp"), 18, 36, (x, y) => 50);
            // The expected line is 648 values, each followed by a comma, then the class: 1 for
            // pedestrian and 0 for non-pedestrian.
            string strPedLine = string.Concat(Enumerable.Repeat("200,", 648)) + "1";
            string strNonPedLine = string.Concat(Enumerable.Repeat("50,", 648)) + "0";

            listRunMain("arff", strPed, strNonPed, strArff);
            // The second run appends to the existing file, which shows that the header is written
            // once and the data lines are added.
            listRunMain("arff", strPed, strNonPed, strArff);

            string[] strLines = File.ReadAllLines(strArff);
            Assert.Equal("@RELATION Pedestrian", strLines[0]);
            Assert.Equal(648, strLines.Count(s => s.StartsWith("@ATTRIBUTE Pixel_")));
            Assert.Equal("@ATTRIBUTE Pixel_x17_y35\tNUMERIC", strLines[648]);
            int iData = Array.IndexOf(strLines, "@DATA");
            // Each run gives the two pedestrian lines and then the non-pedestrian line, so the six
            // lines repeat that order twice.
            Assert.Equal(new[] { strPedLine, strPedLine, strNonPedLine, strPedLine, strPedLine, strNonPedLine }, strLines.Skip(iData + 1));
        }

        [Fact]
        public void meanSavesTheMeanImageOfTheFolder()
        {
            string strPatches = strDir("patches");
            string strMean = Path.Combine(m_strTempDir, "mean.bmp");
            saveImage(Path.Combine(strPatches, "a.bmp"), 18, 36, (x, y) => 10 * x + y);
            // Every pixel is 21 brighter than in a.bmp; the expected mean is v + 10, not v + 10.5,
            // so the half is dropped. The largest value, 170 + 35 + 21 = 226, still fits in a
            // byte.
            saveImage(Path.Combine(strPatches, "b.bmp"), 18, 36, (x, y) => 10 * x + y + 21);

            listRunMain("mean", strPatches, strMean);

            IplImage img = new IplImage(strMean);
            Assert.Equal((18, 36), (img.Width, img.Height));
            for (int i = 0; i < 36; i++)
            {
                for (int j = 0; j < 18; j++)
                {
                    Assert.Equal(10 * j + i + 10, Cv.Get2D(img, i, j).Val0);
                }
            }
        }

        [Fact]
        public void selectPrintsTheNamesOf256PixelsWhoseClassesOverlapLeast()
        {
            string strPed = strDir("ped");
            string strNonPed = strDir("nonped");
            // columns 5..12: far apart and equally spread; elsewhere: overlapping
            saveImage(Path.Combine(strPed, "a.bmp"), 18, 36, (x, y) => x >= 5 && x <= 12 ? 190 : 100);
            // In columns 5 to 12 the means are 200 and 60, each with the same spread. Elsewhere
            // the means are 120 and 125, so the classes overlap. The 8 columns by 36 rows give 288
            // pixels, enough for all 256 picks.
            saveImage(Path.Combine(strPed, "b.bmp"), 18, 36, (x, y) => x >= 5 && x <= 12 ? 210 : 140);
            saveImage(Path.Combine(strNonPed, "c.bmp"), 18, 36, (x, y) => x >= 5 && x <= 12 ? 50 : 115);
            saveImage(Path.Combine(strNonPed, "d.bmp"), 18, 36, (x, y) => x >= 5 && x <= 12 ? 70 : 135);

            List<string> listPixels = listRunMain("select", strPed, strNonPed).Where(s => s.StartsWith("Pixel_")).ToList();

            Assert.Equal(256, listPixels.Count);
            // No pixel name is repeated, so no index is taken twice.
            Assert.Equal(256, listPixels.Distinct().Count());
            // all in the columns where the classes lie far apart
            Assert.All(listPixels, s => Assert.Matches(@"^Pixel_x([5-9]|1[0-2])_y(\d|[12]\d|3[0-5])$", s));
        }

        [Fact]
        public void usageWithoutCommandUnknownCommandOrTooFewArguments()
        {
            // These cover no arguments, an unknown command, and cut with one folder; each prints
            // the four usage lines.
            Assert.Equal(4, listRunMain().Count);
            Assert.Equal(4, listRunMain("sort", m_strTempDir, m_strTempDir).Count);
            Assert.Equal(4, listRunMain("cut", m_strTempDir).Count);
        }
    }
}
