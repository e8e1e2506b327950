/*
 * Serializable record of one drawn stroke: its points in order, a duration, the pause before it,
 * and the pen width and color to draw it with. Every field sits behind a plain get/set property,
 * so the Coordinates setter can replace the point list outright, including with null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace sytaNor
{
    [Serializable]
    public class Curve
    {
        private List<Point> _coordinates;
        private TimeSpan _duration;
        private TimeSpan _pause;//time to previous curve
        private float _width;
        private Color _col;

        public Curve()
        {
            _coordinates = new List<Point>();
            _pause = new TimeSpan(0);
        }
        /// <summary>
        /// Chains to the parameterless constructor so the point list exists before the timing and
        /// pen values are set; points are then added through Coordinates.
        /// </summary>
        public Curve(TimeSpan dur, TimeSpan pause, Color color, float width)
            : this()
        {
            _duration = dur;
            _pause = pause;
            _col = color;
            _width = width;
        }

        public List<Point> Coordinates
        {
            get { return _coordinates; }
            set { _coordinates = value; }
        }
        public TimeSpan Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }


        public TimeSpan Pause
        {
            get { return _pause; }
            set { _pause = value; }
        }
        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }
        public Color Color
        {
            get { return _col; }
            set { _col = value; }
        }

    }
}
