using System.Diagnostics;
using System.IO;

namespace TalnoZaServices.Tests
{
    public static class Script
    {
        /// <summary>Writes an executable shell script (a program the services start, standing in for a Windows one).</summary>
        public static string Write(string file, string body)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "#!/bin/sh\n" + body + "\n");
            Process.Start("chmod", "+x '" + file + "'").WaitForExit();
            return file;
        }
    }
}
