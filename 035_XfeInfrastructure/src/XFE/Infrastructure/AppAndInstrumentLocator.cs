using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Infrastructure
{
    /// <summary>
    /// The hosts' way to the plug-ins their MEF container holds: the instrument types (Instruments folder), the
    /// controllers (Controllers folder), the diagnostic tests (Tests folder) and the data-QC tests (DataQCTests folder), a controller being asked for by its assembly name.
    /// </summary>
    [Export(typeof(IAppAndInstrumentLocator))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AppAndInstrumentLocator : IAppAndInstrumentLocator
    {
        /// <summary>The id of the 8-well instrument type the touchscreen program drives.</summary>
        public static readonly Guid AlretorGuid = new Guid("1ca1f3e7-a48c-4d7c-b872-a246ea39e065");

        /// <summary>The id of the touchscreen instrument's second type, whose templates the program also lists.</summary>
        public static readonly Guid AlretorHGuid = new Guid("e409c882-626c-44c7-bfa0-5c0ab9581bf1");

        [ImportMany(typeof(IInstrumentType), AllowRecomposition = true)]
        public IEnumerable<IInstrumentType> Instruments { get; set; }

        [ImportMany(typeof(IInstrumentController), AllowRecomposition = true)]
        public IEnumerable<Lazy<IInstrumentController>> Controllers { get; set; }

        [ImportMany(typeof(IDataQCTestInterface), AllowRecomposition = true)]
        public IEnumerable<IDataQCTestInterface> DataQCTests { get; set; }

        /// <summary>The data-QC test with that id; null when no such test was loaded.</summary>
        public IDataQCTestInterface GetDataQCTest(Guid testId)
        {
            return DataQCTests.FirstOrDefault(t => t.Id == testId);
        }

        [ImportMany(typeof(ITestInterface), AllowRecomposition = true)]
        public IEnumerable<ITestInterface> Tests { get; set; }

        /// <summary>The test with that id; null when no such test was loaded.</summary>
        public ITestInterface GetTest(Guid testId)
        {
            return Tests.FirstOrDefault(t => t.TestId == testId);
        }

        /// <summary>The instrument type with that id; null when no such type was loaded.</summary>
        public IInstrumentType GetInstrument(Guid instrumentId)
        {
            return Instruments.FirstOrDefault(i => i.InstrumentId == instrumentId);
        }

        /// <summary>The controller whose assembly has that name; null when no such controller was loaded.</summary>
        public IInstrumentController GetController(string controllerName)
        {
            return Controllers.Select(c => c.Value)
                .FirstOrDefault(c => string.Equals(c.GetType().Assembly.GetName().Name, controllerName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
