namespace Xfe.Instrument.Controller.Exceptions
{
    /// <summary>An application error of the controller.</summary>
    public interface IXFEApplicationException
    {
    }
}
