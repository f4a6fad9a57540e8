/*
 * Holds a user ID, project tree data and a user list, and GetGroupCdList returns the Id of each
 * group in PrjData.GroupList.
 */
using System.Collections.Generic;
using System.Linq;
using TCWebAPI;
using WebAPI;

namespace DalroVik.fol_kanri
{
    public class TakingReleaseModel
    {
        public string UserId { get; set; }

        public TreePrjData PrjData { get; set; }

        public List<TerioUser> UserList { get; set; }

        public List<string> GetGroupCdList()
        {
            return PrjData.GroupList.Select(row => row.Id).ToList<string>();
        }
    }
}
