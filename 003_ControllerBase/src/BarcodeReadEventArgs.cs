using System;
using XFE.Client.Domain;

namespace ControllerBase
{
    /// <summary>
    /// Barcode read event arguments
    /// </summary>
    public class BarcodeReadEventArgs : EventArgs, IBarcodeReadEvent
    {
        #region Private Fields

        /// <summary>
        /// Both fields are set only by the constructor, so an instance never changes after it is
        /// raised.
        /// </summary>
        private BarcodeType _Type;
        private string _String;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="String"></param>
        public BarcodeReadEventArgs(BarcodeType Type, string String)
        {
            // The barcode string is stored exactly as given, so it may be null or empty and is
            // never upper-cased here.
            _String = String;
            _Type = Type;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Gets the code string.
        /// </summary>
        /// <value>
        /// The string.
        /// </value>
        public string String
        {
            get { return _String; }
        }

        /// <summary>
        /// Gets the barcode reader type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public BarcodeType Type
        {
            get { return _Type; }
        }

        #endregion Public Properties
    }
}
