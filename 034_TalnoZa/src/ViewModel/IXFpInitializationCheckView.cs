namespace TalnoZa.ViewModel
{
    /// <summary>A page of checks (system check, consumable check) that the check screens select, start and cancel.</summary>
    public interface IXFpInitializationCheckView
    {
        bool AreTestsRunning { get; }
        bool SelectAll { get; set; }
        bool DisplaySelectAll { get; }
        bool HasHelp { get; }
        bool HasRun { get; }
        bool IsSelectable { get; set; }
        int NumTestsCompleted { get; }
        int NumTestsSelected { get; }
        void DoSelectAll();
        void CheckSelectAll();
        void StartTests();
        void CancelTests();
        void ShowHelp();
    }
}
