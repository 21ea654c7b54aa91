/*
 * Wraps the Gen5 COM Application in a lazily created singleton through which the reader, incubator
 * and tray are driven. Connect creates the COM object, checks its version against ReqVersionStr,
 * configures a USB reader and enables data export. Every other method except Disconnect first
 * checks that this connection exists and throws CycloneStateException otherwise. Disconnect only
 * drops the reference, so calls after it fail the same way as calls before Connect. Temperature
 * queries pass values through VariantWrapper so the COM ref parameters can be filled, and carrier
 * moves report COM failures as the code -601 instead of throwing.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

using Gen5;

using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Exceptions;
using XFE.Infrastructure.Interfaces.Services;

namespace Cyclone.Services.PlateReader.Gen5
{
    using ServiceLocator = Microsoft.Practices.ServiceLocation.ServiceLocator;

    internal class Gen5Proxy
    {
        /// <summary>
        /// Compared with the result of TestReaderCommunication; any other value is only logged.
        /// </summary>
        private const int BTI_OK = 1; // defined in Bti_COM.h
        private const int Cytation5 = 21; // Defined in Plate_Reader.h
        private const int Cytation1 = 26; // Defined in Plate_Reader.h
        private const int Cytation3 = 19; // Defined in Plate_Reader.h

        /// <summary>
        /// Parsed with System.Version, so versions compare by numeric parts: an installed "3.10.0"
        /// counts as newer than 3.4.12.
        /// </summary>
        private const string ReqVersionStr = "3.04.12";

        private const int OneDegreeDifferenceGradient = 1; // 0 is 2 degrees of difference, 1 is 1 degrees, 2 is 4 degrees.

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode creates the single instance once, on first use of
        /// Instance, even when several threads ask at once.
        /// </summary>
        private static readonly Lazy<Gen5Proxy> _instance = new Lazy<Gen5Proxy>();

        /// <summary>
        /// Null until Connect succeeds and again after Disconnect; the guard in each method tests
        /// this field.
        /// </summary>
        internal Application gen5App;
        internal PlateReadMonitor gen5Monitor;

        internal static Gen5Proxy Instance
        {
            get { return _instance.Value; }
        }

        internal void Connect()
        {
            try
            {
                gen5App = (Application)ComActivator.CreateInstance(new Guid("9B3B05F7-143C-4DAF-93D8-726A7BA3321A"));
                if (gen5App == null)
                {
                    ServiceLocator.Current.GetInstance<IDialogService>().ShowMessage("Gen5 is not installed on this XFe Controller. Please contact Agilent Technologies Support", "");
                    throw new CycloneApplicationException("Gen5 not Installed");

                }

                var versionString = gen5App.Gen5VersionString;
                // Throws on a version string that is not in dotted numeric form; the catch below
                // logs and rethrows it.
                var installedVersion = new Version(versionString);
                var requiredVersion = new Version(ReqVersionStr);
                if (installedVersion >= requiredVersion)
                {
                    TraceHelper.WriteInfo("Gen5 Application Version " + versionString + " (" + gen5App.Gen5AppPath + ")");
                }
                else
                {
                    ServiceLocator.Current.GetInstance<IDialogService>().ShowOnDesktop("Gen5 Out of Date",
                        "Gen5 version 3.04.12 or greater is required on this XFe Controller. Please contact Agilent Technologies Support",
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Asterisk);
                    throw new CycloneApplicationException("Older Gen5 version");
                }

                gen5App.ConfigureUSBReader(-1, "");

                int status = gen5App.TestReaderCommunication();
                if (status != BTI_OK)
                {
                    // This failure is only logged; Connect still finishes and enables data export.
                    TraceHelper.WriteError("No reader connected.");
                }

                gen5App.DataExportEnabled = true;

                TraceHelper.WriteInfo("Gen5 Application Connected to Cytation instrument.");
            }
            catch (Exception e)
            {
                TraceHelper.WriteError("Unexpected error in Gen5 Connect: " + e.Message);
                // Every failure, including the exceptions raised above, is logged here and passed
                // on unchanged to the caller.
                throw;
            }
        }

        internal void Disconnect()
        {
            gen5App = null;
            TraceHelper.WriteInfo("Gen5 Application Released.");
        }

        internal Tuple<double, int> GetCurrentTemperature()
        {
            if (gen5App == null)
            {
                throw new CycloneStateException("Gen5 Application is not initialized.");
            }

            var tempReading = 0.0;
            var status = 0;

            // The COM method fills ref VARIANT arguments, so the values are wrapped in
            // VariantWrapper and read back from the same objects after the call.
            object tempReadingWrap = new VariantWrapper(tempReading);
            object statusWrap = new VariantWrapper(status);
            gen5App.GetCurrentTemperature(ref tempReadingWrap, ref statusWrap);

            // A conversion failure is only logged; the tuple then holds whatever converted before
            // it, e.g. the temperature with status 0.
            try
            {
                tempReading = Convert.ToDouble(tempReadingWrap);
                status = Convert.ToInt32(statusWrap);
            }
            catch (Exception e)
            {
                TraceHelper.WriteError("Error reading temperature: " + e.Message);
            }

            return new Tuple<double, int>(tempReading, status);
        }
        
        internal void SetTemperature(double input_temperature)
        {
            if (gen5App == null)
            {
                throw new CycloneStateException("Gen5 Application is not initialized.");
            }
            // Rounds to one decimal and then to a whole degree with Convert's round-half-to-even:
            // 36.96 gives 37, 37.5 gives 38 and 36.5 gives 36. The result must fit in a short.
            var inputTemp = Convert.ToInt16(Convert.ToInt32(Math.Round(input_temperature, 1)));
            var differenceInHundredths = Convert.ToInt16(OneDegreeDifferenceGradient);
            gen5App.SetTemperatureSetPoint(true, inputTemp, differenceInHundredths);
        }

        internal double GetTemperatureSetPoint()
        {
            if (gen5App == null)
            {
                throw new CycloneStateException("Gen5 Application is not initialized.");
            }

            var tempReading = 0.0;
            var status = 0;

            object tempReadingWrap = new VariantWrapper(tempReading);
            object statusWrap = new VariantWrapper(status);
            // The status is read into statusWrap but not returned; only the set point is
            // converted.
            gen5App.GetTemperatureSetPoint(ref tempReadingWrap, ref statusWrap);

            try
            {
                tempReading = Convert.ToDouble(tempReadingWrap);
            }
            catch (Exception e)
            {
                TraceHelper.WriteError("Error reading temperature: " + e.Message);
            }
            return tempReading;
        }

        internal void TurnIncubatorOff()
        {
            if (gen5App == null)
            {
                throw new CycloneStateException("Gen5 Application is not initialized.");
            }

            // Same call as SetTemperature, but with the first argument false and both values zero.
            gen5App.SetTemperatureSetPoint(false, 0, 0);
        }

        internal void TurnIncubatorOn(double currentsetpoint)
        {
            if (gen5App == null)
            {
                throw new CycloneStateException("Gen5 Application is not initialized.");
            }
            // Convert.ToInt16 rounds half to even directly, without the one-decimal step in
            // SetTemperature, so 36.96 gives 37 and 36.5 gives 36.
            var inputTemp = Convert.ToInt16(currentsetpoint);
            var differenceInHundredths = Convert.ToInt16(OneDegreeDifferenceGradient);
            gen5App.SetTemperatureSetPoint(true, inputTemp, differenceInHundredths);
        }

        internal int CarrierIn()
        {
            if (gen5App == null)
            {
                throw new CycloneStateException("Gen5 Application is not initialized.");
            }

            try
            {
                gen5App.CarrierIn();
                return 0;
            }
            catch( COMException )
            {
                return -601;
            }
        }

        internal int CarrierOut()
        {
            if (gen5App == null)
            {
                throw new CycloneStateException("Gen5 Application is not initialized.");
            }
            
            try
            {
                gen5App.CarrierOut();
                return 0;
            }
            catch(COMException )
            {
                return -601;
            }
        }

        internal int CarrierInEx(string platetype)
        {
            if (gen5App == null)
            {
                throw new CycloneStateException("Gen5 Application is not initialized.");
            }

            try
            {
                gen5App.CarrierInEx(platetype, true);
                return 0;
            }
            catch (Exception)
            {
                return -601;
            }
        }

        internal int GetReaderStatus()
        {
            if (gen5App == null)
            {
                throw new CycloneStateException("Gen5 Application is not initialized.");
            }

            try
            {
                return gen5App.GetReaderStatus();
            }
            catch (COMException e)
            {
                TraceHelper.WriteError($"COM Exception in GetReaderStatus: [{e.ErrorCode}]: {e.Message}");
                throw new CycloneApplicationException($"[{e.ErrorCode}]: {e.Message}");
            }
        }

        internal Experiment NewExperiment(string protocolPath)
        {
            if (gen5App == null)
            {
                throw new CycloneStateException("Gen5 Application is not initialized.");
            }

            // An empty or null path is only logged; File.Exists then returns false and the path
            // goes to NewExperimentEx.
            if ( string.IsNullOrEmpty(protocolPath))
            {
                TraceHelper.WriteError("NewExperiment: Protocol may not be null");
            }

            // An existing file is opened as a protocol; otherwise the string is passed to
            // NewExperimentEx in eFromProtocolMetadata mode.
            if ( File.Exists(protocolPath))
            {
                return (Experiment)gen5App.NewExperiment(protocolPath);
            }
            else
            {
                return (Experiment)gen5App.NewExperimentEx(Gen5NewExperimentMode.eFromProtocolMetadata, protocolPath);
            }
            
        }

    }
}
