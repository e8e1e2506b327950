/*
 * Serializable container for an ordered list of Curve strokes, created empty; the setter can
 * replace the whole list.
 */
using System;
using System.Collections.Generic;

namespace sytaNor
{
    [Serializable]
    public class Drawing
    {
        private List<Curve> _curves;
        public List<Curve> Curves
        {
            get { return _curves; }
            set { _curves = value; }
        }

        public Drawing()
        {
            _curves = new List<Curve>();
        }
    }
}
