/*
 * Event payload that hands one scanner image capture to its handlers: the capture kind, the image
 * format, the raw image bytes and whether it arrived over HID. All four values are set once in the
 * constructor and exposed read-only.
 */
namespace Win10BarcodeScanner
{
    using System;

    public class DocCapImageArgs : EventArgs
    {
        private CaptureTypes m_msgType;
        private SsiImageTypes m_imgType;
        private byte[] m_imageData;
        private bool m_onHID;

        public DocCapImageArgs(CaptureTypes msgType, SsiImageTypes imgType, byte[] imageData, bool onHID)
        {
            m_msgType = msgType;
            m_imgType = imgType;
            // The array reference is kept as given, so the sender and every handler see the same
            // bytes.
            m_imageData = imageData;
            m_onHID = onHID;
        }
        public CaptureTypes MsgType
        {
            get { return m_msgType; }
        }
        public SsiImageTypes ImgType
        {
            get { return m_imgType; }
        }
        public byte[] ImgData
        {
            get { return m_imageData; }
        }
        public bool OnHID
        {
            get { return m_onHID; }
        }
    }
}
