using System;
using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces
{
    /// <summary>An assay kit plug-in, which provides templates for an instrument type.</summary>
    public interface IKit
    {
        /// <summary>Gives the kit's templates for the instrument to the callback (or the exception that stopped it).</summary>
        void GetTemplates(IInstrumentType instrument, Action<List<IXfeAssayFileInfo>, Exception> callback);
    }
}
