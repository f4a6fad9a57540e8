/*
 * Keeps one shared record of the server's version string and of the options it reports, each
 * option name mapped to optional start and end date strings. Callers empty the table with
 * ClearOption, fill it with AddOption, then query it by name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public class ServerInfo
    {

        private static ServerInfo instance;

        private Dictionary<string, OptionDetail> optionsDic = new Dictionary<string, OptionDetail>();

        public static ServerInfo Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ServerInfo();
                }

                return instance;
            }
        }

        public string Virsion { get; set; }

        public void ClearOption()
        {
            this.optionsDic.Clear();
        }

        public void AddOption(string name, string startDate = null, string endDate = null)
        {
            OptionDetail detail = new OptionDetail();
            detail.startDate = startDate;
            detail.endDate = endDate;

            // A repeated name keeps its first entry, and the later dates are ignored.
            if (!this.optionsDic.ContainsKey(name))
            {
                this.optionsDic.Add(name, detail);
            }
        }

        /// <summary>
        /// Unknown names return null, so callers must check before reading the dates.
        /// </summary>
        public OptionDetail GetOptionDetail(string name)
        {
            if (this.optionsDic.ContainsKey(name))
            {
                return this.optionsDic[name];
            }

            return null;
        }

        public bool FindOption(string name)
        {
            return this.optionsDic.ContainsKey(name);
        }

        public List<string> GetOptions()
        {
            // Returns a new list on each call, so changing it leaves the table untouched.
            return this.optionsDic.Keys.ToList<string>();
        }

        public class OptionDetail
        {
            public string startDate;
            public string endDate;
        }
    }
}
