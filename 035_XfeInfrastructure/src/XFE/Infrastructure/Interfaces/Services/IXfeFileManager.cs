namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Saves the running assay's file and turns it into the analysis file when the run ends.</summary>
    public interface IXfeFileManager
    {
        void SaveRuntimeFile(IXfeAssay assay);

        /// <summary>The analysis file's name.</summary>
        string ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(IXfeAssay assay);
    }
}
