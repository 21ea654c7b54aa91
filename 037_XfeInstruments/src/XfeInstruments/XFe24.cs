using System;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces;
using XfeInstrumentBase;

namespace XfeInstruments
{
    /// <summary>The 24-well instrument: a 4 x 6 plate read by 1 EO board(s); its settings carry the suffix "24".</summary>
    [Export(typeof(IInstrumentType))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XFe24 : XfeInstrumentType
    {
        protected override string DeviceSuffix => "24";

        public override string Name => "XFe24";

        public override Guid InstrumentId { get; } = new Guid("7a3f1978-123e-476d-a335-3e8d1fe8411f");

        public override InstrumentTypeID Device => InstrumentTypeID.xfe24;

        public override int NumEOBoards => 1;

        protected override int PlateRows => 4;

        protected override int PlateColumns => 6;
    }

    /// <summary>The 24-well instrument's configuration defaults, under the suffix "24".</summary>
    [Export(typeof(IConfigurationServicePart))]
    public class XFe24Configuration : InstrumentConfigurationBase
    {
        protected override string DeviceSuffix => "24";
    }
}
