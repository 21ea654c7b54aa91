// Stand-in for Microsoft.VisualBasic.PowerPacks.FillStyle: how a shape's inside is painted.
namespace Microsoft.VisualBasic.PowerPacks
{
    public enum FillStyle
    {
        Transparent = 0,
        Solid = 1
    }
}
