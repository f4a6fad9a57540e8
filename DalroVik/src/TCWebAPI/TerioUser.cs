/*
 * Holds one user's account, contact, section and project data as public fields, plus error fields
 * for a returned result. Five string lists (authorities and project, managed project, available
 * project and group ids) are read and written as comma text through Common helpers, and can be
 * checked for membership. CopyTo copies fields and list contents into another instance, and Clone
 * builds a fresh copy that way. The access device limit is kept as a three-part comma string:
 * SetAccessDeviceLimit builds it, and GetDevicePC and GetDeviceMobile split it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;
using DalroVik.Properties;
using DalroVik;
using TCWebAPI;

namespace TCWebAPI
{
    public class TerioUser
    {
        /// <summary>
        /// Upper bound on the sum of PC and mobile device counts accepted by SetAccessDeviceLimit.
        /// A larger sum resets the limit to "0,0,0".
        /// </summary>
        public const int connectDeviceMax = 5;

        public const string Reset = "reset";

        public enum DocMailTypeKind
        {
            Domain,
            FileNum,
            FileName,
            None
        }

        public int ErrorCode = 0;
        public string ErrorDetail = "";

        public string ContractorId = "";
        public string Id = "";
        public string Password = "";
        public string PasswordOld = "";
        public string PasswordConfirmation = "";
        public string CorporationId = "";
        public string CorporationName = "";
        public string Mail = "";
        public string Name = "";
        public string Kana = "";
        public string Post = "";
        public string ProjectName = "";

        public List<string> Authority = new List<string>();
        public List<string> ProjectID = new List<string>();
        public List<string> GroupId = new List<string>();
        public List<string> ManageProjectId = new List<string>();
        public List<string> AvailableProjectId = new List<string>();

        public string SectionID = "";

        public string dummy = "";

        public string Section = "";

        public TreeNode Tnode;

        public int ReadOnly;

        public bool UpdateAccessDeviceLimit = false;

        public int DomainOwnerFrag = 0;

        /// <summary>
        /// Three comma-separated values: a flag, the PC count and the mobile count. The default
        /// equals the "0,0,0" that SetAccessDeviceLimit writes for rejected counts.
        /// </summary>
        public string AccessDeviceLimit = "0,0,0";
        public string ExpirationDate = "";

        public bool AddFlag;

        public string LastSignIn = "";

        private string status = "";

        public int isEnableUpdateMail = 1;

        public string infoUpdate = "";

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public DocMailTypeKind DocMailType { set; get; }

        string devicePC = "";

        string deviceMobile = "";

        /// <summary>
        /// Stored apart from AccessDeviceLimit, and SetAccessDeviceLimit does not update it.
        /// GetDevicePC only parses the string passed to it, not this field.
        /// </summary>
        public string DevicePC
        {
            get { return devicePC; }
            set { devicePC = value; }
        }

        public string DeviceMobile
        {
            get { return deviceMobile; }
            set { deviceMobile = value; }
        }

        /// <summary>
        /// Only the value 1 maps to the received text. 0 or any other value gives the not-received
        /// text.
        /// </summary>
        public string GetIsEnableUpdateMailText()
        {
            if(isEnableUpdateMail == 1)
            {
                return Resources.IsReceived;
            }

            return Resources.IsNotReceived;
        }

        /// <summary>
        /// Joins the Authority list through Common.GetCommaText. The four getters below do the same
        /// for their own lists.
        /// </summary>
        public string GetAuthorityCommaText()
        {
            return Common.GetCommaText(Authority);
        }

        public string GetProjectIDCommaText()
        {
            return Common.GetCommaText(ProjectID);
        }

        public string ManageProjectIdCommaText()
        {
            return Common.GetCommaText(ManageProjectId);
        }

        public string GetGroupIdCommaText()
        {
            return Common.GetCommaText(GroupId);
        }

        public string GetAvailableProjectIdCommaText()
        {
            return Common.GetCommaText(AvailableProjectId);
        }

        /// <summary>
        /// Writes into the existing Authority list through Common.SetCommaText rather than
        /// replacing the list object. The other Set methods do the same for their lists.
        /// </summary>
        public void SetAuthority(string commaText)
        {
            Common.SetCommaText(commaText, Authority);
        }

        public void SetProjectID(string commaText)
        {
            Common.SetCommaText(commaText, ProjectID);
        }

        public void SetManageProjectId(string commaText)
        {
            Common.SetCommaText(commaText, ManageProjectId);
        }

        public void SetGroupId(string commaText)
        {
            Common.SetCommaText(commaText, GroupId);
        }

        public void SetAvailableProjectId(string commaText)
        {
            Common.SetCommaText(commaText, AvailableProjectId);
        }

        /// <summary>
        /// Only fields that CopyTo assigns carry over. Tnode, AddFlag, LastSignIn, Status,
        /// UpdateAccessDeviceLimit and DomainOwnerFrag stay at the new instance's defaults.
        /// </summary>
        public TerioUser Clone()
        {
            TerioUser retUser = new TerioUser();
            CopyTo(retUser);

            return retUser;
        }

        /// <summary>
        /// Overwrites dest field by field. Dest keeps its own list objects, which are cleared and
        /// refilled, so later adds or removes on either user's lists do not affect the other.
        /// </summary>
        public void CopyTo(TerioUser dest)
        {
            dest.ErrorCode = ErrorCode;
            dest.ErrorDetail = ErrorDetail;
            dest.ContractorId = ContractorId;
            dest.Id = Id;
            dest.Password = Password;
            dest.PasswordOld = PasswordOld;
            dest.PasswordConfirmation = PasswordConfirmation;
            dest.CorporationId = CorporationId;
            dest.CorporationName = CorporationName;
            dest.Mail = Mail;
            dest.Name = Name;
            dest.Kana = Kana;
            dest.Post = Post;
            dest.SectionID = SectionID;
            dest.dummy = dummy;
            dest.ReadOnly = ReadOnly;
            dest.Section = Section;

            dest.Authority.Clear();
            foreach (string author in Authority)
            {
                dest.Authority.Add(author);
            }

            dest.ProjectID.Clear();
            foreach (string projecId in ProjectID)
            {
                dest.ProjectID.Add(projecId);
            }

            dest.ManageProjectId.Clear();
            foreach (string projecId in ManageProjectId)
            {
                dest.ManageProjectId.Add(projecId);
            }

            dest.AvailableProjectId.Clear();
            foreach (string projecId in AvailableProjectId)
            {
                dest.AvailableProjectId.Add(projecId);
            }


            dest.GroupId.Clear();
            foreach (string groupId in GroupId)
            {
                dest.GroupId.Add(groupId);
            }

            dest.isEnableUpdateMail = isEnableUpdateMail;

            dest.DevicePC = DevicePC;
            dest.DeviceMobile = DeviceMobile;

            dest.AccessDeviceLimit = AccessDeviceLimit;
            dest.ExpirationDate = ExpirationDate;

            dest.SectionID = SectionID;
            dest.Section = Section;
            dest.DocMailType = DocMailType;

            dest.infoUpdate = infoUpdate;

            dest.ProjectName = ProjectName;
        }

        /// <summary>
        /// Membership test via List.Find, which returns null when nothing matches. Because a match
        /// on a null entry also returns null, a null id always yields false.
        /// </summary>
        public bool IsProjectID(string id)
        {
            return ProjectID.Find(x => x == id) != null;
        }

        public bool IsGroupID(string id)
        {
            return GroupId.Find(x => x == id) != null;
        }

        public bool IsAuthority(string autho)
        {
            return Authority.Find(x => x == autho) != null;
        }

        /// <summary>
        /// True only when every entry of autho is in Authority. The loop stops at the first missing
        /// one, and an empty autho list yields true.
        /// </summary>
        public bool IsAuthority(List<string> autho)
        {
            bool result = true;
            foreach (string ath in autho)
            {
                if (Authority.Find(x => x == ath) == null)
                {
                    result = false;
                    break;
                }
            }
            
            return result;
        }

        /// <summary>
        /// 設定ファイル貰ってくるのがめんどくさいからここで切る
        /// </summary>
        public string SetAccessDeviceLimit(int devicePC, int deviceMobile)
        {
            //お互いに1以上
            if (devicePC < 1)
            {
                // A count below 1 on either side rejects the pair. Every rejected case stores and
                // returns "0,0,0".
                AccessDeviceLimit = "0,0,0";
            }
            else if (deviceMobile < 1)
            {
                AccessDeviceLimit = "0,0,0";
            }
            //両方が5以下
            else if (devicePC + deviceMobile > connectDeviceMax)
            {
                // Example: 3 PC plus 3 mobile is 6, above connectDeviceMax of 5, so the limit
                // becomes "0,0,0". 2 plus 3 is exactly 5 and passes.
                AccessDeviceLimit = "0,0,0";
            }
            else
            {//0 PC1 SP2 xxx
                // Accepted counts get 1 as the first field. For 2 PC and 3 mobile the stored and
                // returned string is "1,2,3".
                AccessDeviceLimit = string.Format("{0},{1},{2}"
                    , 1
                    , devicePC
                    , deviceMobile);
            }

            return AccessDeviceLimit;
            
        }
        /// <summary>
        /// Returns the second comma field, the PC count for strings built by SetAccessDeviceLimit.
        /// "1,2,3" gives "2", and a string with no comma gives "".
        /// </summary>
        public string GetDevicePC(string accessDeviceLimit)
        {
            string[] values = accessDeviceLimit.Split(',');

            if (values.Length > 1 )
            {
                return values[1];
            }
            return "";
        }

        /// <summary>
        /// Returns the third comma field, the mobile count. "1,2,3" gives "3", and a string with
        /// fewer than three fields gives "".
        /// </summary>
        public string GetDeviceMobile(string accessDeviceLimit)
        {
            string[] values = accessDeviceLimit.Split(',');

            if (values.Length > 2)
            {
                return values[2];
            }

            return "";
        }


    }
    
}
