using System.Collections.Generic;

namespace sytaNor
{
    /// <summary>
    /// Where one widget of a form field sits: its 1-based page and its rectangle in points.
    /// iTextSharp.LGPLv2.Core's AcroFields.GetFieldPositions gives these as a flat array of five
    /// numbers per widget (page, llx, lly, urx, ury); Of turns that array into the list the
    /// callers walk.
    /// </summary>
    public class FieldPosition
    {
        public int page;
        public iTextSharp.text.Rectangle position;

        public static IList<FieldPosition> Of(float[] positions)
        {
            if (positions == null)
            {
                return null;
            }
            List<FieldPosition> list = new List<FieldPosition>();
            for (int i = 0; i + 4 < positions.Length; i += 5)
            {
                list.Add(new FieldPosition { page = (int)positions[i], position = new iTextSharp.text.Rectangle(positions[i + 1], positions[i + 2], positions[i + 3], positions[i + 4]) });
            }
            return list;
        }
    }
}
