using System;
using System.Globalization;
using XFE.Infrastructure;

namespace XFE.Client.Domain
{
    /// <summary>
    /// Decodes cartridge and plate barcodes. Both start with the type letter (index 0), the serial (1-5) and the lot
    /// (6-10); the lot's first four digits are the expiry year and month (YYMM). A plate code ends in its orientation
    /// letter. A cartridge code goes on with its sensor groups (pH, CO2, O2, extra), each a single '&amp;' when absent,
    /// else a type letter, four values and a target: a value is a signed four-digit mantissa and a signed two-digit
    /// power of ten ("+473-6" is 0.000473) or '*' when empty, the target three digits in hundreds ("300" is 30000) or
    /// '%' when absent.
    /// </summary>
    public static class BarcodeDecoder
    {
        public static string GetCartridgeSerial(string barcode)
        {
            return Field(barcode, 1, 5);
        }

        public static string GetCartridgeLot(string barcode)
        {
            return Field(barcode, 6, 5);
        }

        public static string GetPlateType(string barcode)
        {
            return Field(barcode, 0, 1);
        }

        public static string GetPlateSerial(string barcode)
        {
            return Field(barcode, 1, 5);
        }

        public static string GetPlateLot(string barcode)
        {
            return Field(barcode, 6, 5);
        }

        public static string GetPlateOrientation(string barcode)
        {
            return string.IsNullOrEmpty(barcode) ? "" : barcode.Substring(barcode.Length - 1, 1);
        }

        /// <summary>The last day of the expiry month of the lot; DateTime.MaxValue when the lot holds no valid month.</summary>
        public static DateTime GetExpirationDate(string barcode, bool isCartridge = true)
        {
            string lot = Field(barcode, 6, 5);
            if (lot.Length < 4 || !int.TryParse(lot.Substring(0, 2), NumberStyles.None, CultureInfo.InvariantCulture, out int year)
                || !int.TryParse(lot.Substring(2, 2), NumberStyles.None, CultureInfo.InvariantCulture, out int month) || month < 1 || month > 12)
                return DateTime.MaxValue;
            var first = new DateTime(2000 + year, month, 1);
            return first.AddMonths(1).AddDays(-1);
        }

        public static bool IsExpired(string barcode, bool isCartridge = true)
        {
            return GetExpirationDate(barcode, isCartridge) < DateTime.Today;
        }

        /// <summary>The sensor group of the given type; an empty info for an empty code.</summary>
        public static BarcodeSensorInfo GetSensorInfo(string barcode, SensorType type)
        {
            var result = new BarcodeSensorInfo { SensorType = "" };
            if (string.IsNullOrEmpty(barcode))
                return result;
            int position = (int)type;
            int index = 11;
            double[] values = new double[4];
            for (int group = 0; group <= position; group++)
            {
                if (barcode[index] == '&')
                {
                    index++;
                    continue;
                }
                if (group == position)
                    result.SensorType = barcode.Substring(index, 1);
                index++;
                for (int slot = 0; slot < 4; slot++)
                {
                    if (barcode[index] == '*')
                    {
                        index++;
                        continue;
                    }
                    if (group == position)
                        values[slot] = Value(barcode.Substring(index, 6));
                    index += 6;
                }
                if (barcode[index] == '%')
                {
                    index++;
                }
                else
                {
                    if (group == position && int.TryParse(barcode.Substring(index, 3), NumberStyles.None, CultureInfo.InvariantCulture, out int target))
                        result.SensorTarget = target * 100.0;
                    index += 3;
                }
            }
            if (result.SensorType.Length == 0)
                return result;
            if (type == SensorType.solution)
                result.SensorOther = values[0];
            else
                result.SensorVariable0 = values[0];
            result.SensorVariable1 = values[1];
            result.SensorVariable2 = values[2];
            result.SensorVariable3 = values[3];
            return result;
        }

        /// <summary>A four-character signed mantissa and a two-character signed power of ten; 0 when they do not parse.</summary>
        private static double Value(string text)
        {
            if (!int.TryParse(text.Substring(0, 4), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int mantissa)
                || !int.TryParse(text.Substring(4, 2), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int exponent))
                return 0.0;
            return mantissa * Math.Pow(10, exponent);
        }

        private static string Field(string barcode, int start, int length)
        {
            return string.IsNullOrEmpty(barcode) ? "" : barcode.Substring(start, length);
        }
    }
}
