// Stand-in for OpenCvSharp 2's API (IplImage, Cv, CvScalar, CvRect, CvRNG), which no registry here serves.
// Only the members that src/ calls, for 8-bit gray images; reading and writing image files is handed on to SixLabors.ImageSharp.
using System;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace OpenCvSharp
{
    public class IplImage
    {
        internal Image<L8> m_image;

        private IplImage()
        {
        }

        /// <summary>
        /// I load an image file as 8-bit gray pixels
        /// </summary>
        public IplImage(string _strFileName)
        {
            m_image = Image.Load<L8>(_strFileName);
        }

        /// <summary>
        /// I create a blank 8-bit gray image
        /// </summary>
        public IplImage(int _iWidth, int _iHeight, int _iDepth, int _iChannels)
        {
            // Depth and channels are ignored in this stub, which always makes one 8-bit gray
            // channel, unlike OpenCvSharp, which allocates them as given.
            m_image = new Image<L8>(_iWidth, _iHeight);
        }

        public int Width
        {
            get { return m_image.Width; }
        }

        public int Height
        {
            get { return m_image.Height; }
        }

        public byte this[int _iRow, int _iCol]
        {
            set { m_image[_iCol, _iRow] = new L8(value); }
        }

        /// <summary>
        /// I give you a copy of the rectangle
        /// </summary>
        public IplImage GetSubImage(CvRect _rect)
        {
            IplImage imgSub = new IplImage();
            imgSub.m_image = m_image.Clone(ctx => ctx.Crop(new Rectangle(_rect.X, _rect.Y, _rect.Width, _rect.Height)));
            return imgSub;
        }
    }

    public static class Cv
    {
        public static CvScalar Get2D(IplImage _img, int _iRow, int _iCol)
        {
            return new CvScalar { Val0 = _img.m_image[_iCol, _iRow].PackedValue };
        }

        /// <summary>
        /// I save the image in the format of the file name's ending
        /// </summary>
        public static void SaveImage(string _strFileName, IplImage _img)
        {
            _img.m_image.Save(_strFileName);
        }

        public static int IplDepth(int _iBits)
        {
            return _iBits;
        }
    }

    public struct CvScalar
    {
        public double Val0;
    }

    public struct CvRect
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public CvRect(int _iX, int _iY, int _iWidth, int _iHeight)
        {
            X = _iX;
            Y = _iY;
            Width = _iWidth;
            Height = _iHeight;
        }
    }

    public class CvRNG
    {
        // like OpenCV's, a new CvRNG starts from a fixed state, so every run draws the same numbers
        private Random m_random = new Random(0);

        /// <summary>
        /// I give you a random number from _iMin up to, not including, _iMax
        /// </summary>
        public uint RandInt(int _iMin, int _iMax)
        {
            return (uint)m_random.Next(_iMin, _iMax);
        }
    }
}
