/*
 * Bundles the seven options of one cartridge unload; unlike DoStripCartridge, it supplies no
 * defaults, not even the remove-plate message.
 */
using XFE.Infrastructure.Events;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>A cartridge unload: the user prompt, plate ejection, and what to do on abort and failure.</summary>
    public class StripCartridgeInfo
    {
        /// <summary>
        /// Stores each argument unchecked, so a null message stays null, and every property stays
        /// settable afterwards.
        /// </summary>
        public StripCartridgeInfo(bool needUser, bool ejectPlate, string message, ClientAttentionRequest request, bool doHomeIfAbort, bool reportErrors, bool askForUtilityPlate)
        {
            NeedUser = needUser;
            EjectPlate = ejectPlate;
            Message = message;
            Request = request;
            DoHomeIfAbort = doHomeIfAbort;
            ReportErrors = reportErrors;
            AskForUtilityPlate = askForUtilityPlate;
        }

        public bool NeedUser { get; set; }
        public bool EjectPlate { get; set; }
        public string Message { get; set; }
        public ClientAttentionRequest Request { get; set; }
        public bool DoHomeIfAbort { get; set; }
        public bool ReportErrors { get; set; }
        public bool AskForUtilityPlate { get; set; }
    }
}
