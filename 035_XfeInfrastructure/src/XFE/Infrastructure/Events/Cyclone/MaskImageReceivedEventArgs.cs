/*
 * Carries mask image data, held as a string, when it arrives.
 */
using System;

namespace XFE.Infrastructure.Events.Cyclone
{
    public class MaskImageReceivedEventArgs : EventArgs
    {
        public string MaskImageData { get; set; }
    }
}
