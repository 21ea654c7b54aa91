/*
 * Lists calculation commands; RecalculateHypoxia is its only member.
 */
using XFE.Client.Domain.Assay.Protocol.Commands;

namespace XfeInstrumentBase.Model
{
    public enum CalculateCommand
    {
        RecalculateHypoxia,
    }
}
