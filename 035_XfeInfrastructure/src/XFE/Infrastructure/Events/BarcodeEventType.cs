namespace XFE.Infrastructure.Events
{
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
