// Stand-in for the pen display driver's display switch (TopazTabletCapture.GemViewDisplay):
// there is no device here, so it only keeps the on/off state that was set.
namespace TopazTabletCapture
{
    public class GemViewDisplay
    {
        private static volatile bool _enabled = true;

        public bool Enable
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
    }
}
