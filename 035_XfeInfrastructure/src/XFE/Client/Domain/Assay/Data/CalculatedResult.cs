/*
 * Holds a matrix of data points as a list of point lists. It starts empty, and the outer list
 * cannot be replaced from outside.
 */
using System.Collections.Generic;

namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>A run-time calculation's series of points.</summary>
    public class CalculatedResult : ICalculatedResult
    {
        public CalculatedResult()
        {
            DataMatrix = new List<List<DataPoint>>();
        }

        public List<List<DataPoint>> DataMatrix { get; private set; }
    }
}
