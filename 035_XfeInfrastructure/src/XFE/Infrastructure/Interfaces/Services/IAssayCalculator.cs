using System;
using System.Collections.Generic;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay.Data;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>One calculation over the loaded assay: what to compute and how, then GetData.</summary>
    public interface IAssayCalculator
    {
        SourceType Source { get; set; }

        CalculationType DataType { get; set; }

        ErrorType ErrorType { get; set; }

        /// <summary>The measurement (1-based) to compute; 0 for all.</summary>
        int MeasurementPeriod { get; set; }

        /// <summary>The wells (row-major indexes) whose mean change is taken off every well when doCorrection is set.</summary>
        void SetBackgroundWells(bool doCorrection, List<int> wells);

        /// <summary>The measurements (1-based) whose mean rate each well's rates are given in percent of; empty for none.</summary>
        void SetBaseLineRates(List<int> measurements);

        /// <summary>Each well's rate is multiplied by scale and divided by its value; null values for none.</summary>
        void SetNormalizationRates(int scale, List<double> values);

        /// <summary>Computes and hands the data, or the exception that stopped it, to the callback before returning.</summary>
        void GetData(Action<ICalculatedData, Exception> callback);
    }
}
