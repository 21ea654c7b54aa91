using System.Windows.Controls;

namespace TalnoZa.Controls
{
    /// <summary>One well of the plate in the group editor: a button showing the group it is given.</summary>
    public class Well : Button
    {
    }
}
