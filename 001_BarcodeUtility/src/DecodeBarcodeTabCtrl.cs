/*
 * A tab for reading and decoding barcodes. It reads cartridge and plate barcodes from the scanner
 * object at Program.mf.MyBarcode, or takes a string typed into a full-string box, and shows the
 * decoded fields in read-only boxes. Each Read button fetches a barcode, copies it into its
 * full-string box, then calls the same decode method as the matching Decode button, so both paths
 * fill the boxes the same way. Decoding asks MyBarcode for each field in a separate call and keeps
 * no state of its own beyond the text boxes. Fill and EnableTab switch the same four buttons on or
 * off.
 */
using System;
using System.Windows.Forms;
using XFE.Infrastructure;

namespace BarcodeUtility
{
    public partial class DecodeBarcodeTabCtrl : UserControl
    {
        public DecodeBarcodeTabCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the read and decode buttons from the scanner's connection state. EnableTab sets the
        /// same four buttons from the caller's flag.
        /// </summary>
        public void Fill()
        {
            // A disconnected scanner also disables both Decode buttons, even though they only
            // parse text already in the boxes.
            if (!Program.mf.MyBarcode.Connected)
            {
                buttonTrigger.Enabled = false;
                buttonTrigger2.Enabled = false;
                buttonDecodePlate.Enabled = false;
                buttonDecodeCartridge.Enabled = false;
            }
            else
            {
                buttonTrigger.Enabled = true;
                buttonTrigger2.Enabled = true;
                buttonDecodePlate.Enabled = true;
                buttonDecodeCartridge.Enabled = true;
            }
        }

        public void EnableTab(bool Enable)
        {
            Program.SetEnabled(buttonDecodeCartridge, Enable);
            Program.SetEnabled(buttonDecodePlate, Enable);
            Program.SetEnabled(buttonTrigger, Enable);
            Program.SetEnabled(buttonTrigger2, Enable);
        }

        private void buttonTrigger_Click(object sender, EventArgs e)
        {
            // The string is shown and decoded whatever it holds, including an empty result; no
            // check runs before DecodeCartridge.
            string MyBarcode = Program.mf.MyBarcode.ReadCartridgeBarcode(false, false);
            textFullCartridge.Text = MyBarcode;
            DecodeCartridge(MyBarcode);
        }

        private void buttonDecodeCartridge_Click(object sender, EventArgs e)
        {
            DecodeCartridge(textFullCartridge.Text);
        }

        private void buttonDecodePlate_Click(object sender, EventArgs e)
        {
            DecodePlate(textFullPlate.Text);
        }

        private void DecodePlate(string PlateBc)
        {
            // All four boxes are blanked first. If a getter below throws, the boxes it never
            // reaches stay empty instead of keeping values from the previous plate.
            textPlateLot.Text = "";
            textPlateSerial.Text = "";
            textPlateOrientation.Text = "";
            textPlateType.Text = "";
            
            textPlateLot.Text = Program.mf.MyBarcode.GetPlateLot(PlateBc);
            textPlateSerial.Text = Program.mf.MyBarcode.GetPlateSerial(PlateBc);
            textPlateOrientation.Text = Program.mf.MyBarcode.GetPlateOrientation(PlateBc);
            textPlateType.Text = Program.mf.MyBarcode.GetPlateType(PlateBc);
        }

        private void DecodeCartridge(string CartridgeBc)
        {
            // The boxes are cleared before being refilled, as in DecodePlate, so a failing getter
            // leaves blanks rather than stale values.
            textCartridgeLot.Text = "";
            textCartridgeSerial.Text = "";
            textCartridgeType.Text = "";
            textCartridgeType.Text = Program.mf.MyBarcode.GetCartridgeType(CartridgeBc);
            textCartridgeSerial.Text = Program.mf.MyBarcode.GetCartridgeSerial(CartridgeBc);
            textCartridgeLot.Text = Program.mf.MyBarcode.GetCartridgeLot(CartridgeBc);

            //Clear GUI
            textV1_1.Text = "";
            textV1_2.Text = "";
            textV1_3.Text = "";
            textV1_4.Text = "";

            textV2_1.Text = "";
            textV2_2.Text = "";
            textV2_3.Text = "";
            textV2_4.Text = "";

            textV3_1.Text = "";
            textV3_2.Text = "";
            textV3_3.Text = "";
            textV3_4.Text = "";

            textV4_1.Text = "";
            textV4_2.Text = "";
            textV4_3.Text = "";
            textV4_4.Text = "";

            textType1.Text = "";
            textType2.Text = "";
            textType3.Text = "";
            textType4.Text = "";

            textT1.Text = "";
            textT2.Text = "";
            textT3.Text = "";
            textT4.Text = "";

            // Only three sensor records are fetched. The fourth row of boxes (textType4, textV*_4,
            // textT4) is cleared above and never refilled, so it always ends up empty.
            BarcodeSensorInfo O2Info = Program.mf.MyBarcode.GetO2SensorInfo(CartridgeBc);
            BarcodeSensorInfo CO2Info = Program.mf.MyBarcode.GetCO2SensorInfo(CartridgeBc);
            BarcodeSensorInfo pHInfo = Program.mf.MyBarcode.GetPHSensorInfo(CartridgeBc);
            
            // The V1 column uses SensorVariable0 for pH and CO2 but SensorOther for O2. "F6" gives
            // six decimal places, so 1.5 shows as "1.500000".
            textV1_1.Text = pHInfo.SensorVariable0.ToString("F6");
            textV1_2.Text = CO2Info.SensorVariable0.ToString("F6");
            textV1_3.Text = O2Info.SensorOther.ToString("F6");

            textV2_1.Text = pHInfo.SensorVariable1.ToString("F6");
            textV2_2.Text = CO2Info.SensorVariable1.ToString("F6");
            textV2_3.Text = O2Info.SensorVariable1.ToString("F6");

            textV3_1.Text = pHInfo.SensorVariable2.ToString("F6");
            textV3_2.Text = CO2Info.SensorVariable2.ToString("F6");
            textV3_3.Text = O2Info.SensorVariable2.ToString("F6");

            textV4_1.Text = pHInfo.SensorVariable3.ToString("F6");
            textV4_2.Text = CO2Info.SensorVariable3.ToString("F6");
            textV4_3.Text = O2Info.SensorVariable3.ToString("F6");

            //Target
            textT1.Text = pHInfo.SensorTarget.ToString();
            // Targets use the default ToString with no fixed decimal format, unlike the V columns.
            textT2.Text = CO2Info.SensorTarget.ToString();
            textT3.Text = O2Info.SensorTarget.ToString();

            //Type
            textType1.Text = pHInfo.SensorType;
            textType2.Text = CO2Info.SensorType;
            textType3.Text = O2Info.SensorType;
        }

        private void buttonTrigger2_Click(object sender, EventArgs e)
        {
            // This mirrors the cartridge path: read, show the raw string, then decode that same
            // string.
            string MyBarcode = Program.mf.MyBarcode.ReadPlateBarcode(false);
            textFullPlate.Text = MyBarcode;
            DecodePlate(MyBarcode);
        }
    }
}
