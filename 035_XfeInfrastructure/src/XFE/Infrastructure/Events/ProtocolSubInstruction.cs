namespace XFE.Infrastructure.Events
{
    /// <summary>The steps of a protocol run that the controller reports.</summary>
    public enum ProtocolSubInstruction
    {
        ActualBegining,
        Beginning,
        CMD_LOAD_CARTRIDGE,
        CalibrateSensors,
        ChangeAssaySettings,
        CoarseCalibrate,
        CustomMeasure,
        End,
        Equilibrate,
        FineCalibrate,
        GainCalibrate,
        Home,
        Inject,
        Interrupt,
        LoadBlock,
        LoadCartridge,
        LoadPlate,
        LoopEnd,
        LoopStart,
        ManualBarcodeInput,
        Measure,
        Mix,
        OffsetCalibrate,
        PreLoad,
        Temperature,
        TemperatureAlarm,
        UnloadCartridge,
        Wait,
        WaitForBarcode,
        WaitForEnterBarcode
    }
}
