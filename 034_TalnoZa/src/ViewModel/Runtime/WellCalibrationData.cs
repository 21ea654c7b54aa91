/*
 * Groups a well's channel, grid position, group color and background flag with its calibration
 * results for two analytes, notifying the view when either result object is replaced.
 */
using Microsoft.Practices.Prism.ViewModel;

namespace TalnoZa.ViewModel.Runtime
{
    public class WellCalibrationData : NotificationObject
    {
        private AnalyteCalibrationData _ocr;
        private AnalyteCalibrationData _ecar;

        public int Channel { get; set; }
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        public byte[] WellGroupColor { get; set; }
        public bool IsBackground { get; set; }

        public AnalyteCalibrationData OCR
        {
            get { return _ocr; }
            set
            {
                if (_ocr != value)
                {
                    _ocr = value;
                    RaisePropertyChanged(() => OCR);
                }
            }
        }

        public AnalyteCalibrationData ECAR
        {
            get { return _ecar; }
            set
            {
                if (_ecar != value)
                {
                    _ecar = value;
                    RaisePropertyChanged(() => ECAR);
                }
            }
        }

        public void AddAnalyteCalibrationData(AnalyteCalibrationData data)
        {
            // Routing is by exact analyte name: "O2" goes to OCR and any other name to ECAR, so a
            // second non-O2 analyte replaces the first; a null argument throws.
            if (data.Analyte == "O2")
            {
                OCR = data;
            }
            else
            {
                ECAR = data;
            }
        }
    }
}
