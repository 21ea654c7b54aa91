/*
 * Bundles the options of one cartridge load into a single object with no defaults, so all eleven
 * options must be given at construction.
 */
using XFE.Infrastructure.Events;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>A cartridge load: barcode and calibrant handling, the user prompt, and how failures are treated.</summary>
    public class LoadCartridgeInfo
    {
        /// <summary>
        /// Copies each argument straight into its property without checks, so a null Message or
        /// BarcodeImage stays null.
        /// </summary>
        public LoadCartridgeInfo(bool readBarcode, bool askCalibrant, bool needUser, bool ejectSupportPlate, string message, ClientAttentionRequest request,
            bool doPreload, bool doHomeIfAbort, bool reportErrors, string barcodeImage, bool failOnBarcode)
        {
            ReadBarcode = readBarcode;
            AskCalibrant = askCalibrant;
            NeedUser = needUser;
            EjectSupportPlate = ejectSupportPlate;
            Message = message;
            Request = request;
            DoPreload = doPreload;
            DoHomeIfAbort = doHomeIfAbort;
            ReportErrors = reportErrors;
            BarcodeImage = barcodeImage;
            FailOnBarcode = failOnBarcode;
        }

        /// <summary>
        /// Every property has a public setter, so anyone holding the object can change an option
        /// after construction, including after handing it on.
        /// </summary>
        public bool ReadBarcode { get; set; }
        public bool AskCalibrant { get; set; }
        public bool NeedUser { get; set; }
        public bool EjectSupportPlate { get; set; }
        public string Message { get; set; }
        public ClientAttentionRequest Request { get; set; }
        public bool DoPreload { get; set; }
        public bool DoHomeIfAbort { get; set; }
        public bool ReportErrors { get; set; }
        public string BarcodeImage { get; set; }
        public bool FailOnBarcode { get; set; }
    }
}
