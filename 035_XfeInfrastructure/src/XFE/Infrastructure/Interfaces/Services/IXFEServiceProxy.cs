namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The controller service the programs use (MEF export of ControllerBase).</summary>
    public interface IXFEServiceProxy
    {
        bool IsTrayOpen { get; }

        /// <summary>Lets the running assay go on past the step that waits for the user.</summary>
        void ContinueAssay(int ContinueCondition);
    }
}
