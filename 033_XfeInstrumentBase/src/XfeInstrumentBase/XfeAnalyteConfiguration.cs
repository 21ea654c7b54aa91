/*
 * Holds one analyte configuration's name, analyte count, channels per analyte, descriptor list and
 * address list, all set once by the constructor and then exposed read-only with no validation.
 */
namespace XfeInstrumentBase {
    using System.Collections.Generic;
    using XFE.Infrastructure.Interfaces;
    public class XfeAnalyteConfiguration : IXfeAnalyteConfiguration {

        private string _AnalyteConfigurationName;
        private int _NumberOfAnalytes;
        private int _NumberChannelsPerAnalyte;
        private IList<string> _Descriptors;
        private IList<int> _Addresses;

        /// <summary>
        /// The lists are kept as the given references, not copied, so later changes the caller
        /// makes to them show through Descriptors and Addresses; nothing checks that their lengths
        /// match NumberOfAnalytes.
        /// </summary>
        public XfeAnalyteConfiguration(string AnalyteConfigurationName, int NumberOfAnalytes, int NumChannels,
                                        IList<string> Descriptors, IList<int> Addresses) {
            _AnalyteConfigurationName = AnalyteConfigurationName;
            _NumberOfAnalytes = NumberOfAnalytes;
            _Descriptors = Descriptors;
            _Addresses = Addresses;
            // NumChannels, the third argument, backs NumberOfChannelsPerAnalyte.
            _NumberChannelsPerAnalyte = NumChannels;
        }

        public string AnalyteConfigurationName {
            get {
                return _AnalyteConfigurationName;
            }
        }

        public int NumberOfAnalytes {
            get {
                return _NumberOfAnalytes;
            }
        }

        public int NumberOfChannelsPerAnalyte {
            get {
                return _NumberChannelsPerAnalyte;
            }
        }

        public IList<string> Descriptors {
            get {
                return _Descriptors;
            }
        }

        public IList<int> Addresses {
            get {
                return _Addresses;
            }
        }
    }
}
