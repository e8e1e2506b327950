using System.Drawing;
using System.Resources;

namespace sytaNor.Properties
{
    /// <summary>
    /// Images of the idle screen, from Properties/Resources.resx (built as sytaNor.Resources): the
    /// product logo.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("sytaNor.Resources", typeof(Resources).Assembly);

        internal static Bitmap TopazLogo
        {
            get { return (Bitmap)resourceMan.GetObject("TopazLogo"); }
        }
    }
}
