using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// The run view's levels and rates of the running assay, well by well, computed as the assay calculator does.
    /// The assay model holds no well groups, so the group result is left as given, and no background wells are known
    /// to correct with.
    /// </summary>
    [Export(typeof(IRunTimeCalculator))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class RunTimeCalculator : IRunTimeCalculator
    {
        [Import]
        public IConfigurationService ConfigurationService { get; set; }

        public void Calculate(IXfeAssay assay, CalculationType type, ref ICalculatedResult wellData, ref ICalculatedResult groupData,
            bool doBackgroundCorrection, List<int> channels)
        {
            var calculator = new AssayCalculator((XfeAssay)assay, ConfigurationService.Get<double>(ConfigurationSetting.TabMultiplierComputation))
            {
                DataType = type
            };
            calculator.SetBackgroundWells(doBackgroundCorrection, new List<int>());
            ICalculatedData data = null;
            Exception error = null;
            calculator.GetData((result, exception) => { data = result; error = exception; });
            if (error != null)
                throw error;
            for (int well = 0; well < data.DataMatrix.Count; well++)
            {
                if (channels == null || channels.Count == 0 || channels.Contains(well))
                    wellData.DataMatrix.Add(data.DataMatrix[well]);
            }
        }
    }
}
