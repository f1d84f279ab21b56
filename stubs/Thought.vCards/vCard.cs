// Stand-in for the vCard library Thought.vCards (not served by the package registry here): own code, only the members InfoMail calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Thought.vCards
{
    /// <summary>
    /// One card read from a text reader. Only N, TITLE, ORG and EMAIL are read; absent values are "".
    /// </summary>
    public class vCard
    {
        /// <summary>
        /// Reads one card from the reader's current position: lines before BEGIN:VCARD are skipped,
        /// reading stops after END:VCARD or at the end of the reader. Folded lines (starting with a
        /// space or tab) are joined to the previous line.
        /// </summary>
        public vCard(TextReader reader)
        {
            FamilyName = "";
            GivenName = "";
            Title = "";
            Organization = "";
            EmailAddresses = new List<vCardEmailAddress>();

            List<string> lines = new List<string>();
            bool inCard = false;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (!inCard)
                {
                    inCard = line.Trim().Equals("BEGIN:VCARD", StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                if (line.Length > 0 && (line[0] == ' ' || line[0] == '\t') && lines.Count > 0)
                {
                    lines[lines.Count - 1] += line.Substring(1);
                    continue;
                }
                if (line.Trim().Equals("END:VCARD", StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }
                lines.Add(line);
            }

            foreach (string l in lines)
            {
                ReadProperty(l);
            }
        }

        public string FamilyName { get; private set; }

        public string GivenName { get; private set; }

        public string Title { get; private set; }

        public string Organization { get; private set; }

        public List<vCardEmailAddress> EmailAddresses { get; private set; }

        private void ReadProperty(string line)
        {
            int colon = line.IndexOf(':');
            if (colon < 0)
            {
                return;
            }
            // Parameters after the first ';' of the name part (e.g. EMAIL;TYPE=INTERNET) are ignored.
            string name = line.Substring(0, colon).Split(';')[0].Trim().ToUpperInvariant();
            List<string> parts = Components(line.Substring(colon + 1));
            switch (name)
            {
                case "N":
                    FamilyName = parts[0];
                    GivenName = parts.Count > 1 ? parts[1] : "";
                    break;
                case "TITLE":
                    Title = string.Join(";", parts);
                    break;
                case "ORG":
                    Organization = parts[0];
                    break;
                case "EMAIL":
                    EmailAddresses.Add(new vCardEmailAddress(string.Join(";", parts)));
                    break;
            }
        }

        /// <summary>
        /// Splits a value at unescaped ';' and decodes the escapes \, \; \\ and \n in each part.
        /// Always returns at least one part.
        /// </summary>
        private static List<string> Components(string value)
        {
            List<string> parts = new List<string>();
            StringBuilder current = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '\\' && i + 1 < value.Length)
                {
                    char next = value[i + 1];
                    if (next == ',' || next == ';' || next == '\\')
                    {
                        current.Append(next);
                        i++;
                        continue;
                    }
                    if (next == 'n' || next == 'N')
                    {
                        current.Append('\n');
                        i++;
                        continue;
                    }
                }
                if (c == ';')
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            parts.Add(current.ToString());
            return parts;
        }
    }

    public class vCardEmailAddress
    {
        public vCardEmailAddress(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }
    }
}
