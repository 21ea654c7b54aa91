namespace XFE.Infrastructure.Interfaces
{
    public interface IViewModel
    {
    }
}
