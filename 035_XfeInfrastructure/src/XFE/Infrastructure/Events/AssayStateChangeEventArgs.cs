/*
 * Reports which change an assay went through, along with the assay itself.
 */
using XFE.Infrastructure.Interfaces;

namespace XFE.Infrastructure.Events
{
    public class AssayStateChangeEventArgs
    {
        public AssayStateChangeType ChangeType { get; set; }
        public IXfeAssay Assay { get; set; }
    }
}
