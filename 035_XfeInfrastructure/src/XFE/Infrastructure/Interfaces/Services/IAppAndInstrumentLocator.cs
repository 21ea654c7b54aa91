using System;
using System.Collections.Generic;
using XFE.Infrastructure.Instrument.Controller;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>
    /// Finds the application's parts and instruments.
    /// </summary>
    public interface IAppAndInstrumentLocator
    {
        /// <summary>The instrument types found in the Instruments folder.</summary>
        IEnumerable<IInstrumentType> Instruments { get; }

        /// <summary>The instrument type with that id, or null.</summary>
        IInstrumentType GetInstrument(Guid instrumentId);

        /// <summary>The controller of that name (its assembly name) from the Controllers folder.</summary>
        IInstrumentController GetController(string controllerName);

        /// <summary>The diagnostic tests found in the Tests folder.</summary>
        IEnumerable<ITestInterface> Tests { get; }

        /// <summary>The diagnostic test with that id, or null.</summary>
        ITestInterface GetTest(Guid testId);

        /// <summary>The data-QC tests found in the DataQCTests folder.</summary>
        IEnumerable<IDataQCTestInterface> DataQCTests { get; }

        /// <summary>The data-QC test with that id, or null.</summary>
        IDataQCTestInterface GetDataQCTest(Guid testId);
    }
}
