/*
 * Runs a console firmware update: it parses the command line, composes the modules to obtain the
 * instrument manager, then connects to the instrument and uploads the baseboard firmware file,
 * each step on its own task with its own timeout. The static fields carry the parsed options and
 * the manager between Main and the task bodies, so Main must set them before starting either task.
 * Any failure returns exit code 1 and success returns 0. Messages always go to the trace and reach
 * the console only with -v.
 */
using ControllerBase;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Threading.Tasks;
using XFE.Infrastructure;

namespace FirmwareLoader
{
    class Program
    {
        static String baseBoardFirmawareFile;

        static double baseBoardNewRevision = 0.0;

        static bool verbose = false;

        public static ModuleHandler _modHandler = null;

        public static InstrumentManager mf = null;

        static String Banner = "*****************************************************\r\n" +
                               "* Firmware Update Utility                           *\r\n" +
                               "*****************************************************";

        static int Main(string[] args)
        {
            // -v turns on console output; -lb takes the next argument as the file even if it is
            // another switch, so "-lb -v" sets the file to "-v" and leaves verbose off. A trailing
            // -lb leaves the file null, and a repeated -lb keeps the last one.
            for (int argCounter = 0; argCounter < args.Length; argCounter++)
            {
                if (args[argCounter] == "-v")
                {
                    verbose = true;
                }
                if (args[argCounter] == "-lb")
                {
                    argCounter++;
                    if (args.Length > argCounter)
                    {
                        baseBoardFirmawareFile = args[argCounter];
                    }
                }
            }

            Console.Title = "Firmware Update Utility -- DO NOT CLOSE THIS WINDOW";

            // Modules are composed before the usage check, so a missing module folder throws here
            // even when -lb was not given.
            _modHandler = new ModuleHandler();
            _modHandler.InitializeModules();
            WriteToConsole(Banner);

            // Without -v this usage error is written only to the trace.
            if (baseBoardFirmawareFile == null)
            {
                WriteToConsole(String.Format("Error in command usage: -lb filename"));
                return 1;
            }

            // The cast fails unless the composed Host is an InstrumentManager.
            mf = (InstrumentManager)_modHandler.Host;

            WriteToConsole(String.Format("Command Upgrade Baseboard Firmware      filename:{0}", baseBoardFirmawareFile));

            //Initialize the board

            var loader = new Task(() => { if (Initialize() == false) throw new ApplicationException("Initialize() returned false."); });
            try
            {
                WriteToConsole("Connecting to Instrument...");
                // Initialize turns exceptions into false, and the task body turns false into
                // ApplicationException, so every connection failure reaches the catch as an
                // AggregateException.
                loader.Start();
                // Waits at most three minutes; on timeout the method returns 1 without stopping
                // the task.
                if (loader.Wait(new TimeSpan(0, 3, 0)) == false)
                {
                    WriteToConsole("ERROR: Timeout while connecting to instrument.");
                    return 1;
                }
            }
            catch (AggregateException ae)
            {
                // Returning true marks each inner exception handled, so Handle does not rethrow
                // and Main exits with 1.
                ae.Handle((ex) =>
                {
                    WriteToConsole(String.Format("ERROR: {0} while connecting to instrument.\r\n{1}", ex.Message, ex.StackTrace));
                    return true;
                });
                return 1;
            }


            // Unlike Initialize, LoadNewFirmware does not catch, so its own exceptions also arrive
            // wrapped in an AggregateException.
            var task = new Task(() => { if (LoadNewFirmware() == false) throw new ApplicationException("LoadNewFirmware() returned false."); });
            try
            {
                WriteToConsole("Uploading firmware. Please wait...");
                task.Start();
                // The upload gets up to ten minutes.
                if (task.Wait(new TimeSpan(0, 10, 0)) == false)
                {
                    WriteToConsole("ERROR: Timeout while loading firmware.");
                    return 1;
                }
            }
            catch (AggregateException ae)
            {
                ae.Handle((ex) =>
                {
                    WriteToConsole(String.Format("ERROR: {0} while loading firmware.\r\n{1}", ex.Message, ex.StackTrace));
                    // Blocks for Enter so the error stays visible before the process exits.
                    Console.ReadLine();
                    return true;
                });
                return 1;
            }

            WriteToConsole("Firmware Update complete.");

            return 0;
        }

        private static bool Initialize()
        {
            Boolean res = false;

            WriteToConsole(String.Format("Initializing Instrument"));

            try
            {
                res = mf.InitializeInstrument();
            }
            catch (Exception x)
            {
                WriteToConsole(String.Format("Error in MainWindow {0}", x.Message));
                res = false;
            }

            return res;
        }

        public static bool LoadNewFirmware()
        {
            // Both checks below only clear ret, so the load is still attempted and the manager
            // still disposed when either one fails.
            Boolean ret = true;

                string loadImage = baseBoardFirmawareFile.ToString();

                WriteToConsole("Loading file " + loadImage);

                if (loadImage.Length == 0)
                {
                    WriteToConsole("Error No File name was specified");
                    ret = false;
                }


                // A true result from LoadFirmwareFile is treated here as a failure.
                if (mf.GetController().LoadFirmwareFile(loadImage, false))
                {
                    WriteToConsole("Error during load of firmware");
                    ret = false;
                }

                //This is an old HEX file
                if (loadImage.ToUpper().EndsWith(".HEX"))
                {
                    // Files ending in .HEX in any letter case need a power cycle; this notice is
                    // printed whatever ret holds.
                    WriteToConsole("You need to cycle power on the instrument.");
                }


                // Releases the manager after the attempt; this line is not reached if
                // LoadFirmwareFile throws.
                mf.Dispose();
            return ret;
        }

        public static void WriteToConsole(String msg)
        {
            // Every message goes to the trace; console output depends on the verbose flag set by
            // -v.
            XFE.Infrastructure.Diagnostics.TraceHelper.WriteInfo(msg);
            if (verbose)
            {
                Console.WriteLine(msg);
            }

        }
    }
}
