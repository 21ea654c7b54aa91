/*
 * A WCF service contract served by the automation host: control operations return a bool, status
 * operations return text, and GetData sits in a separate test region.
 */
using System.ServiceModel;

namespace XFeAutomationService
{
    /// <summary>
    /// The Namespace value becomes the contract's XML namespace, so clients built against this
    /// contract must use the same string.
    /// </summary>
    [ServiceContract(Namespace = "XFeAutomationService")]
    public interface IAutomationService
    {
        #region Test methods

        [OperationContract]
        string GetData(int value);

        #endregion Test methods

        #region Control Methods
        [OperationContract]
        bool LoadTemplate(string name);

        [OperationContract]
        bool Run();

        [OperationContract]
        bool OpenTray();

        [OperationContract]
        bool LoadCartridge();

        [OperationContract]
        bool LoadCellPlate();

        [OperationContract]
        bool UnloadCartridge();

        #endregion

        #region Status Methods
        [OperationContract]
        string GetStatus();

        [OperationContract]       
        string GetTrayStatus();

        [OperationContract]
        string GetErrors();
        #endregion
    }
}
