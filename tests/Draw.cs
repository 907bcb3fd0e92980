using System.Drawing;

namespace PelmeNia.Tests
{
    /// <summary>
    /// A row of test data: a title and its values.
    /// </summary>
    class TestData : IDSKData
    {
        string m_strTitle;
        float[] m_fValues;

        public TestData(string strTitle, params float[] fValues)
        {
            m_strTitle = strTitle;
            m_fValues = fValues;
        }
        public float GetValue(int nIndex)
        {
            return m_fValues[nIndex];
        }
        public string GetTitle()
        {
            return m_strTitle;
        }

        public static IDSKData[] Rows()
        {
            return new IDSKData[] { new TestData("a", 3, 5), new TestData("b", 8, -4), new TestData("c", 6, 2) };
        }
    }

    static class Draw
    {
        /// <summary>
        /// Counts the pixels of colour clr inside rc, or in the whole bitmap when rc is empty.
        /// </summary>
        public static int Count(Bitmap bmp, Color clr, Rectangle rc)
        {
            if (rc.IsEmpty)
            {
                rc = new Rectangle(0, 0, bmp.Width, bmp.Height);
            }
            int nCount = 0;
            for (int x = rc.Left; x < rc.Right; x++)
            {
                for (int y = rc.Top; y < rc.Bottom; y++)
                {
                    if (bmp.GetPixel(x, y).ToArgb() == clr.ToArgb())
                    {
                        nCount++;
                    }
                }
            }
            return nCount;
        }
        public static int Count(Bitmap bmp, Color clr)
        {
            return Count(bmp, clr, Rectangle.Empty);
        }
    }
}
