using XFE.Infrastructure.Events;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>A plate load: the prompt shown, and whether a protocol run asked for it.</summary>
    public class LoadPlateInfo
    {
        public LoadPlateInfo(string message, ClientAttentionRequest request)
        {
            Message = message;
            Request = request;
        }

        public string Message { get; set; }

        public ClientAttentionRequest Request { get; set; }

        public bool CalledFromProtocol { get; set; }
    }
}
