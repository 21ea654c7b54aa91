/*
 * Answers plate-type questions from the Plate entries that ConsumableTypes holds: Find gives a
 * type's XML element or null, and Number gives one numeric attribute of it. Integer answers are
 * that number cast down, while the O2 method and the Leap flag are read straight from the
 * element's attributes. Both correction-data interfaces are served by one freshly built
 * O2PlateCorrectionData. As a MEF shared part, one instance serves every importer, and it keeps no
 * state of its own.
 */
using System;
using System.ComponentModel.Composition;
using System.Xml.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// The cell plate types of Consumables.xml; an unknown type has 0 wells, volumes, offset and mixing, the AKOS
    /// method and no correction data.
    /// </summary>
    [Export(typeof(IXfePlateService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XfePlateService : IXfePlateService
    {
        private const string Kind = "Plate";

        public bool IsPlateTypeAvailable(string plateType)
        {
            return ConsumableTypes.Find(Kind, plateType) != null;
        }

        public int NumberOfWellFromPlateType(string plateType)
        {
            // The cast truncates toward zero, so a stored 95.9 would give 95; every int member
            // here converts the same way.
            return (int)ConsumableTypes.Number(Kind, plateType, "Wells");
        }

        public double VolumeFromPlateType(string plateType)
        {
            return ConsumableTypes.Number(Kind, plateType, "Volume");
        }

        public double KVolumeFromPlateType(string plateType)
        {
            return ConsumableTypes.Number(Kind, plateType, "KVolume");
        }

        public int OffsetFromPlateType(string plateType)
        {
            return (int)ConsumableTypes.Number(Kind, plateType, "Offset");
        }

        public int MixSpeedFromPlateType(string plateType)
        {
            return (int)ConsumableTypes.Number(Kind, plateType, "MixSpeed");
        }

        public int MixStrokeLengthFromPlateType(string plateType)
        {
            return (int)ConsumableTypes.Number(Kind, plateType, "MixStrokeLength");
        }

        public O2CalculationMethod O2CalcMethodFromPlateType(string plateType)
        {
            XElement plate = ConsumableTypes.Find(Kind, plateType);
            // Enum.Parse is case-sensitive here; a known plate without O2CalcMethod passes null
            // and throws ArgumentNullException, and an unknown name throws ArgumentException.
            return plate == null ? O2CalculationMethod.AKOS : (O2CalculationMethod)Enum.Parse(typeof(O2CalculationMethod), (string)plate.Attribute("O2CalcMethod"));
        }

        public bool HasLeapParameters(string plateType)
        {
            XElement plate = ConsumableTypes.Find(Kind, plateType);
            // The explicit bool conversion accepts XML booleans (true, false, 1, 0) and throws
            // when a known plate lacks Leap; an unknown plate stops at the null test before the
            // attribute is read.
            return plate != null && (bool)plate.Attribute("Leap");
        }

        public IO2PlateCorrectionData AKOSPlateInfoFromPlateType(string plateType)
        {
            return CorrectionData(plateType);
        }

        public IO2TaberPlateCorrectionData TaberPlateInfoFromPlateType(string plateType)
        {
            return CorrectionData(plateType);
        }

        private static O2PlateCorrectionData CorrectionData(string plateType)
        {
            // Without this guard an unknown type would yield a record of zeros; null tells callers
            // the plate is missing.
            if (ConsumableTypes.Find(Kind, plateType) == null)
                return null;
            Func<string, double> number = attribute => ConsumableTypes.Number(Kind, plateType, attribute);
            return new O2PlateCorrectionData
            {
                ChamberVolume = number("ChamberVolume"),
                TauAC = number("TauAC"),
                TauAW = number("TauAW"),
                TauC = number("TauC"),
                TauP = number("TauP"),
                TauW = number("TauW"),
                ALams = number("ALams"),
                CalFactor = number("CalFactor"),
                DeltaT = number("DeltaT"),
                StartTicks = (int)number("StartTicks"),
                StopTicks = (int)number("StopTicks"),
                Residues = number("Residues")
            };
        }
    }
}
