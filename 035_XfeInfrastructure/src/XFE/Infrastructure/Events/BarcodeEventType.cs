/*
 * Kinds of barcode event: reader errors and status, timeouts, image ready, and cartridge or plate
 * reads.
 */
namespace XFE.Infrastructure.Events
{
    /// <summary>What a barcode event reports.</summary>
    public enum BarcodeEventType
    {
        barcodeControllerError,
        barcodeControllerStatus,
        barcodeTimeout,
        cartridge,
        controllerImageReady,
        plate
    }
}
