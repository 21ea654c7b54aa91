using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>A plate was loaded; its type as read from the barcode.</summary>
    public class XFEPlateLoadedEventArgs : EventArgs
    {
        public XFEPlateLoadedEventArgs(string plateType)
        {
            PlateType = plateType;
        }

        public string PlateType { get; private set; }
    }
}
