// Stand-in for Gen5's Experiment and Plates automation objects, and the protocol they are made from. A protocol here is
// text, one "Key=Value" a line: "Plate=<rows>x<columns>" (8x12 when absent) and "Export=<picture export name>" (any
// number of them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Gen5
{
    public class Experiment
    {
        private readonly Protocol protocol;
        private readonly Plates plates;

        internal Experiment(Application application, Protocol protocol)
        {
            this.protocol = protocol;
            plates = new Plates(new Plate(application, protocol));
        }

        public object Plates => plates;

        public void SaveAs(string path)
        {
            try
            {
                File.WriteAllText(path, protocol.Text);
            }
            catch (Exception e)
            {
                throw Application.Error("Cannot save the experiment: " + e.Message, Application.BadRequest);
            }
        }

        /// <summary>Closing the experiment ends its read.</summary>
        public void Close()
        {
            plates.First.Stop();
        }
    }

    public class Plates
    {
        internal Plates(Plate first)
        {
            First = first;
        }

        internal Plate First { get; }

        /// <summary>Plates are numbered from 1; an experiment here holds one.</summary>
        public object GetPlate(int index)
        {
            if (index != 1)
            {
                throw Application.Error("No plate " + index + ".", Application.BadRequest);
            }
            return First;
        }
    }

    internal class Protocol
    {
        public string Text;
        public int Rows = 8;
        public int Columns = 12;
        public readonly List<string> Exports = new List<string>();

        public static Protocol Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                throw Application.Error("The protocol is empty.", Application.BadProtocol);
            }
            var protocol = new Protocol { Text = text };
            foreach (string line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                string[] pair = line.Split(new[] { '=' }, 2);
                string[] size = pair[0] == "Plate" && pair.Length == 2 ? pair[1].Split('x') : null;
                if (size != null && size.Length == 2 && int.TryParse(size[0], out protocol.Rows) && int.TryParse(size[1], out protocol.Columns)
                    && protocol.Rows > 0 && protocol.Rows <= 26 && protocol.Columns > 0)
                {
                    continue;
                }
                if (pair[0] == "Export" && pair.Length == 2 && pair[1].Trim().Length > 0)
                {
                    protocol.Exports.Add(pair[1].Trim());
                    continue;
                }
                throw Application.Error("Not a protocol line: " + line, Application.BadProtocol);
            }
            return protocol;
        }

        /// <summary>The plate's wells, row by row: A1, A2, ...</summary>
        public IEnumerable<string> Wells()
        {
            for (int row = 0; row < Rows; row++)
            {
                for (int column = 1; column <= Columns; column++)
                {
                    yield return (char)('A' + row) + column.ToString();
                }
            }
        }
    }
}
