using System.Linq;
using System.Collections.Generic;
using System.IO;
using OpenCvSharp;

namespace BildVerarbeitung
{
    class CImageHandler
    {
        // private member 
        private string[] m_strAllImagesInDir;

        /// <summary>
        /// I create a list of iplimages from a 640*480 pixel images folder
        /// </summary>
        /// <param name="_strDir"> the string containing a folder of 640*480 pixel images</param>
        /// <returns>a list of iplimages</returns>
        public List<IplImage> getImagesFromDir(string _strDir)
        {
            List<IplImage> listOfIplImages = new List<IplImage>();

            // The file list is kept so that cutROIAndSafeToFolder can name its slices. Its order
            // matches the returned image list.
            m_strAllImagesInDir = Directory.GetFiles(_strDir);
            
            // Every file in the folder is loaded, whatever its type.
            for (int i = 0; i < m_strAllImagesInDir.Length; i++)
            {
                listOfIplImages.Add(new IplImage(m_strAllImagesInDir.ElementAt(i)));
            }

            return listOfIplImages;
        }

        /// <summary>
        /// I cut the ROI out of the 640*480 pixel big image. Everything else is not needed. 
        /// I also choose 15 randomly taken parts of the big images. The more images 
        /// you have in your .bmp-folder the more diversification there is.
        /// 15 blocks * every folder with 800 .bmp-images => 12.000 blocks in your folder for learning
        /// Like this I can easily and quickly create test/learning data
        /// </summary>
        /// <param name="_listOfBigImages">a list of 640*480 pixel images</param>
        /// <param name="_strDestDir">the directory to which you want to save the images</param>
        public void cutROIAndSafeToFolder(List<IplImage> _listOfBigImages, string _strDestDir)
        {
            // CvRNG is a pesudorandom number-generator by OpenCvSharp
            CvRNG rnd = new CvRNG();

            // every image
            for (int i = 0; i < (_listOfBigImages.Count); i++)
            {
                IplImage currentImage = _listOfBigImages.ElementAt(i);

                // y = 161 , x = 640 + 0, because there must be a pedestrian in there
                CvRect rectROI = new CvRect(0, 161, 640, 160);
                // The strip covers rows 161 to 320 across the full 640 width, and the slice
                // coordinates below are relative to it.
                currentImage = currentImage.GetSubImage(rectROI);
                
                // trying to take 15 different slices from every image, chosen at random
                for (int j = 0; j < 15; j++)
                {
                    // The bounds keep an 18 × 36 slice inside the 640 × 160 strip. Change them
                    // together with the slice size.
                    uint iXRandom = rnd.RandInt(0, 621); // the random value should not be too high
                    uint iYRandom = rnd.RandInt(0, 124);

                    CvRect rectROI2 = new CvRect((int)iXRandom, (int)iYRandom, 18, 36);
                    IplImage img = currentImage.GetSubImage(rectROI2);

                    // building strings for saving process.
                    // example: img_000_x-163_y-68.bmp -- means: image 000 , part of the big image with the point (163|68) on the top left corner
                    string strPictureWithWholePath = m_strAllImagesInDir.ElementAt(i);
                    string strDestDir = _strDestDir + "/";
                    // Dropping the last 4 characters assumes a three-letter extension. Keeping the
                    // last 8 characters turns ".../img_0001.bmp" into "img_0001_".
                    string strPictureWithoutExtension = strPictureWithWholePath.Remove(strPictureWithWholePath.Length - 4);
                    string strPictureName = strPictureWithoutExtension.Remove(0, strPictureWithoutExtension.Length - 8) + "_";
                    string strXY = "x-" + iXRandom.ToString() + "_y-" + iYRandom.ToString();
                    string strTarget = strDestDir + strPictureName + strXY + ".bmp";

                    Cv.SaveImage(strTarget, img);
                }
            }
        }
        /// <summary>
        /// The bytes are read row-major, so the array needs at least width × height entries. With
        /// width 18, row 2 and column 3 map to index 39.
        /// </summary>
        public void saveListByteToIplImage(string _strDir, byte[] _byteArrayOfGrayValues, int _iWidth, int _iHeight)
        {
            // creating an IplImage easily
            IplImage imgFromByteList = new IplImage(_iWidth, _iHeight, Cv.IplDepth(8), 1);

            for (int i = 0; i < _iHeight; i++)
            {
                for (int j = 0; j < _iWidth; j++)
                {
                    // using a multi dimensional array element at... 
                    imgFromByteList[i, j] = _byteArrayOfGrayValues.ElementAt(i * _iWidth + j);
                }
            }

            Cv.SaveImage(_strDir, imgFromByteList);
        }
    }
}
