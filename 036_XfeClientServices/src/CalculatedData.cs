/*
 * Pairs a calculation type with its point matrix, outer index the well and inner the measurement
 * or tick. The list is kept as the reference passed in, and it can be set only by the constructor.
 */
using System.Collections.Generic;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay.Data;

namespace XFE.Client.Services
{
    /// <summary>An assay calculator's result: one series per well.</summary>
    public class CalculatedData : ICalculatedData
    {
        public CalculatedData(CalculationType dataType, List<List<DataPoint>> dataMatrix)
        {
            DataType = dataType;
            DataMatrix = dataMatrix;
        }

        public CalculationType DataType { get; private set; }

        public List<List<DataPoint>> DataMatrix { get; private set; }
    }
}
