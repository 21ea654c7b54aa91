namespace XFE.Infrastructure.Interfaces
{
    /// <summary>One image file of an image set, labelled by its well.</summary>
    public interface ICycloneImage
    {
        long ID { get; set; }
        long ImageSetID { get; set; }
        string Path { get; set; }
        string Label { get; set; }
        string Notes { get; set; }
    }
}
