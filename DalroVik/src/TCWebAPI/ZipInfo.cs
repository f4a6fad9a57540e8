/*
 * Zip file name paired with its entry name list and extraction folder.
 */
using System.Collections.Generic;

namespace TCWebAPI
{
    public class ZipInfo
    {
        public string ZipName = "";

        public List<string> EntryNames = new List<string>();

        public string ExtractFolder = "";
    }
}
