using System.Collections.Generic;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay.Data;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Computes the running assay's levels or rates for the run view.</summary>
    public interface IRunTimeCalculator
    {
        /// <summary>Fills wellData with one series per well of channels (all wells when empty).</summary>
        void Calculate(IXfeAssay assay, CalculationType type, ref ICalculatedResult wellData, ref ICalculatedResult groupData,
            bool doBackgroundCorrection, List<int> channels);
    }
}
