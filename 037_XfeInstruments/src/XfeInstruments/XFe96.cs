using System;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces;
using XfeInstrumentBase;

namespace XfeInstruments
{
    /// <summary>The 96-well instrument: a 8 x 12 plate read by 2 EO board(s); its settings carry the suffix "96".</summary>
    [Export(typeof(IInstrumentType))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XFe96 : XfeInstrumentType
    {
        protected override string DeviceSuffix => "96";

        public override string Name => "XFe96";

        public override Guid InstrumentId { get; } = new Guid("2b6c388f-24fc-43cf-826e-9e429791012d");

        public override InstrumentTypeID Device => InstrumentTypeID.xfe96;

        public override int NumEOBoards => 2;

        protected override int PlateRows => 8;

        protected override int PlateColumns => 12;
    }

    /// <summary>The 96-well instrument's configuration defaults, under the suffix "96".</summary>
    [Export(typeof(IConfigurationServicePart))]
    public class XFe96Configuration : InstrumentConfigurationBase
    {
        protected override string DeviceSuffix => "96";
    }
}
