/*
 * Rewrites four numeric strings in place so they share one number of decimals. The digits after
 * each string's first '.' are counted; if the longest fraction has one digit all four become F1,
 * if it has more they all become F2 with longer fractions rounded, and if none has a '.' the
 * strings are left untouched. Parsing and formatting use the invariant culture, so the output
 * always uses '.' as the separator.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace pDocSignerDuoTD
{
    public class FormatCoordinates
    {
        public void FormatData(ref string xPos, ref string yPos, ref string Width, ref string Height)
        {
            int nxPos;
            // Only the segment after the first '.' counts, and trailing zeros count too: "2.10"
            // gives 2.
            if (xPos.Split('.').Length <= 1)
            {
                nxPos = 0;
            }
            else
            {
                nxPos = xPos.Split('.')[1].Length;
            }
            int nyPos;
            if (yPos.Split('.').Length <= 1)
            {
                nyPos = 0;
            }
            else
            {
                nyPos = yPos.Split('.')[1].Length;
            }
            int nWidth;
            if (Width.Split('.').Length <= 1)
            {
                nWidth = 0;
            }
            else
            {
                nWidth = Width.Split('.')[1].Length;
            }
            int nHeight;
            if (Height.Split('.').Length <= 1)
            {
                nHeight = 0;
            }
            else
            {
                nHeight = Height.Split('.')[1].Length;
            }
            int nFlag = 0;
            // The second test overrides the first, so the flag follows the longest fraction:
            // "12.5" with "3", "4" and "6" gives 12.5, 3.0, 4.0 and 6.0, while "1.25" with "7"
            // gives 1.25 and 7.00.
            if (nxPos > 0 || nyPos > 0 || nWidth > 0 || nHeight > 0)
            {
                nFlag = 1;
            }
            if (nxPos > 1 || nyPos > 1 || nWidth > 1 || nHeight > 1)
            {
                nFlag = 2;
            }
            if (nFlag > 0)
            {
                if (nFlag == 1)
                {
                    // float.Parse throws FormatException for text such as "1.2.3"; because ref
                    // assignments take effect at once, values rewritten before the failing one
                    // stay changed.
                    xPos = float.Parse(xPos, CultureInfo.InvariantCulture).ToString("F1", CultureInfo.InvariantCulture);
                    yPos = float.Parse(yPos, CultureInfo.InvariantCulture).ToString("F1", CultureInfo.InvariantCulture);
                    Width = float.Parse(Width, CultureInfo.InvariantCulture).ToString("F1", CultureInfo.InvariantCulture);
                    Height = float.Parse(Height, CultureInfo.InvariantCulture).ToString("F1", CultureInfo.InvariantCulture);
                }
                else if (nFlag == 2)
                {
                    xPos = float.Parse(xPos, CultureInfo.InvariantCulture).ToString("F2", CultureInfo.InvariantCulture);
                    yPos = float.Parse(yPos, CultureInfo.InvariantCulture).ToString("F2", CultureInfo.InvariantCulture);
                    Width = float.Parse(Width, CultureInfo.InvariantCulture).ToString("F2", CultureInfo.InvariantCulture);
                    Height = float.Parse(Height, CultureInfo.InvariantCulture).ToString("F2", CultureInfo.InvariantCulture);
                }
            }
        }
    }
}
