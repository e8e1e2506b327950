namespace pDocDuoManualOriginator
{
    /// <summary>
    /// Marshals a session outcome (sent PDF, send time, reply) to the UI thread's list update.
    /// </summary>
    public delegate void UpdateDocumentList(string sentPDFFileName, string sentTime, string receivedMessage);
}
