/*
 * Keeps a four-part version as settable whole-number properties that XmlSerializer can write, and
 * prints it in dotted form.
 */
namespace XFE.Infrastructure.Update
{
    /// <summary>A version number that XmlSerializer can write.</summary>
    public class SerializableVersion
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; every part then stays 0.
        /// </summary>
        public SerializableVersion()
        {
        }

        public SerializableVersion(int major, int minor, int build, int revision)
        {
            Major = major;
            Minor = minor;
            Build = build;
            Revision = revision;
        }

        public int Major { get; set; }

        public int Minor { get; set; }

        public int Build { get; set; }

        public int Revision { get; set; }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", Major, Minor, Build, Revision);
        }
    }
}
