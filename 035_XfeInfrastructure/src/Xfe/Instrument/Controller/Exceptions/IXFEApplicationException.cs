namespace Xfe.Instrument.Controller.Exceptions
{
    public interface IXFEApplicationException
    {
    }
}
