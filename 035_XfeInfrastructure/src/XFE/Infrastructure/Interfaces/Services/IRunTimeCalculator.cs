namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Works out how long an assay protocol runs.</summary>
    public interface IRunTimeCalculator
    {
    }
}
