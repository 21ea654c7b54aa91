using System;
using XFE.Infrastructure;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces;
using XfeInstrumentBase;

namespace XfeInstruments
{
    /// <summary>The 8-well instrument: a 8 x 1 plate read by 1 EO board(s); its settings carry the suffix "8".</summary>
    [Export(typeof(IInstrumentType))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XFe8 : XfeInstrumentType
    {
        protected override string DeviceSuffix => "8";

        public override string Name => "XFe8";

        public override Guid InstrumentId => AppAndInstrumentLocator.AlretorGuid;

        public override InstrumentTypeID Device => InstrumentTypeID.xfe8;

        public override int NumEOBoards => 1;

        protected override int PlateRows => 8;

        protected override int PlateColumns => 1;
    }

    /// <summary>The 8-well instrument's configuration defaults, under the suffix "8".</summary>
    [Export(typeof(IConfigurationServicePart))]
    public class XFe8Configuration : InstrumentConfigurationBase
    {
        protected override string DeviceSuffix => "8";
    }
}
