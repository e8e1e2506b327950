using System.Drawing;
using System.Resources;

namespace sytaNor
{
    /// <summary>
    /// Images of the signing screen, from Resource1.resx: the mark drawn on unsigned signature
    /// fields and the on-screen keyboard icon of the status bar.
    /// </summary>
    internal static class Resource1
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("sytaNor.Resource1", typeof(Resource1).Assembly);

        internal static Bitmap unsigned
        {
            get { return (Bitmap)resourceMan.GetObject("unsigned"); }
        }

        internal static Icon keyboard
        {
            get { return (Icon)resourceMan.GetObject("keyboard"); }
        }
    }
}
