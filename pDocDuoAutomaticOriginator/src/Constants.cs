namespace pDocDuoAutomaticOriginator
{
    public static class Constants
    {
        /// <summary>
        /// The operator's choice in frmSelectSignSession.
        /// </summary>
        public enum saveOption
        {
            Save = 1,
            Cancel = 2,
            Resume = 3
        }

        // The signer's form-field rules (sytaNor): AcroFields field types, field flag (/Ff) bits,
        // the unchecked appearance name, and where its signature capture stores the signature
        // data in a signed field (the names PDFSigner.Signing.cs writes).
        public const int NFIELDTYPECHECKBOX = 2;
        public const int NFIELDTYPERADIOBUTTON = 3;
        public const int NFIELDTYPETEXTBOX = 4;
        public const int NFIELDTYPELISTBOX = 5;
        public const int NFIELDTYPECOMBOBOX = 6;
        public const int NFIELDTYPESIGNATURE = 7;
        public const int READONLYVALUE = 1;
        public const int FIELDISMULTILINE = 4096;
        public const int EDITABLEVALUE = 262144;
        public const int MULTISELECTVALUE = 2097152;
        public const int NZERO = 0;
        public const int N100 = 100;
        public const string OFF = "/Off";
        public const string SIGBLOBDICTNAME = "TopazSignBlob";
        public const string SIGBLOBKEYNAME = "SignatureData";
    }
}
