using System;
using System.Collections.Generic;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Assay.Groups;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Infrastructure.Interfaces;

namespace XFE.Client.Domain.Assay
{
    /// <summary>
    /// An assay: its protocol, plate and cartridge, and the data set a run fills in.
    /// </summary>
    public class XfeAssay : IXfeAssay
    {
        public XfeAssay()
        {
            AssayDataSet = new AssayDataSet();
            Protocol = new AssayProtocol();
            Plate = new XFE.Client.Domain.Plates.Plate();
            Cartridge = new XFE.Client.Domain.Cartridges.Cartridge();
            Groups = new List<WellGroup>();
            VersionStamp = "";
        }

        public string Name { get; set; }
        public string FileName { get; set; }
        /// <summary>The file a run saves its results to.</summary>
        public string ResultFileName { get; set; }
        /// <summary>The template file the assay was made from.</summary>
        public string AssayTemplate { get; set; }
        /// <summary>The instrument type the assay is for (IInstrumentType.InstrumentId).</summary>
        public Guid Instrument { get; set; }
        /// <summary>What the run keeps with the assay (the result file it is written to).</summary>
        public object Tag { get; set; }
        public string Notes { get; set; }
        /// <summary>The e-mail addresses told when the run ends, separated by ';'.</summary>
        public string NotificationList { get; set; }
        public string PrincipalInvestigator { get; set; }
        public string ProjectName { get; set; }
        /// <summary>Start of the last run; the data's time offsets count from it.</summary>
        public DateTime? LastRunOn { get; set; }
        public string CartridgeBarcode { get; set; }
        public string PlateBarcode { get; set; }
        public string InstrumentSerialNumber { get; set; }
        public decimal WellVolume { get; set; }
        public double AtmosphericPressure { get; set; }
        /// <summary>The version of the software that wrote the assay, "major.minor[.build...]".</summary>
        public string VersionStamp { get; set; }
        /// <summary>The user's notes on the data-QC results (RTF or plain text).</summary>
        public string DataQCNotes { get; set; }

        public AssayProtocol Protocol { get; set; }
        public XFE.Client.Domain.Plates.Plate Plate { get; set; }
        public XFE.Client.Domain.Cartridges.Cartridge Cartridge { get; set; }
        public AssayDataSet AssayDataSet { get; set; }
        public List<WellGroup> Groups { get; set; }

        /// <summary>Drops what a run recorded, so the assay can run again (AssayHelper.ClearAssay).</summary>
        public void ClearData()
        {
            AssayHelper.ClearAssay(this);
        }
    }
}
