namespace sytaNor
{
    /// <summary>
    /// Status codes for SendPDFToSocketApp; each sends one reply word on pDocNPIPE1.
    /// </summary>
    public enum Messages
    {
        Done = 1,           // DONE or FORMUNCHANGED
        Cancel = 2,         // CANCEL, or ERROR when sent with error set
        Disagree = 3,       // DISAGREE
        MessageTimeOut = 4, // MESSAGETIMEOUT
        MessageRunning = 5, // MSGRUNNING
        AppName = 6         // TDAPP or HSAPP
    }

    /// <summary>
    /// Status codes passed to SendPDFToSocketApp as plain integers.
    /// </summary>
    public static class SocketReturnResult
    {
        public const int Cancel = (int)Messages.Cancel;
    }

    /// <summary>
    /// Events reported while reading the document's fields.
    /// </summary>
    public enum PDFEvents
    {
        ProblemInDocument = Messages.Cancel // sent with error set: ERROR
    }
}
