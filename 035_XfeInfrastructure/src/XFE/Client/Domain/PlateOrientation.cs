/*
 * The two ways a plate can lie on the instrument, horz or vert.
 */
namespace XFE.Client.Domain
{
    public enum PlateOrientation
    {
        horz,
        vert
    }
}
