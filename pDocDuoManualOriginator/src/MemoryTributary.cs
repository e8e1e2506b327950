using System.IO;

namespace pDocDuoManualOriginator
{
    /// <summary>
    /// Collects the bytes of one reply read from the signer's pipe.
    /// </summary>
    public class MemoryTributary : MemoryStream
    {
    }
}
