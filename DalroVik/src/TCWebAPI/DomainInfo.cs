using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CloudClass;
using Utility;

namespace TCWebAPI
{
    /// <summary>
    /// Contract record of the signed-in company (domain), read from signIn.xml,
    /// api_get_domain_info.php and operation_takeOutCost.php.
    /// ChargeCd (contract_cd) is a comma list of the contract items of the domain:
    /// "trial" (free trial, ends at EndDate), "prepaid" / "postpaid" (download point plans),
    /// "project" (quota per project), "cadhpgl" (CAD/plotter conversion option) and
    /// "photoalbum" (user-defined photo album formats), "blackboard" (photos with an electronic
    /// blackboard) and "print" (printing allowed, authority TS2P). An empty ChargeCd is no valid
    /// contract.
    /// </summary>
    public class DomainInfo
    {
        public enum DocMailTypeKind
        {
            // NORMAL is the default of a domain, mail with the file number.
            NORMAL = 1,
            FileNum = 1,
            FileName = 2,
        }

        public enum IsEnableDeliveryFolderType
        {
            OFF = 0,
            Use = 1,
            NotUse = 2,
        }

        public const string ChargeTrial = "trial";
        public const string ChargePrepaid = "prepaid";
        public const string ChargePostpaid = "postpaid";
        public const string ChargeProject = "project";
        public const string ChargeCadHpgl = "cadhpgl";
        public const string ChargePhotoAlbum = "photoalbum";
        public const string ChargeBlackboard = "blackboard";
        public const string ChargePrint = "print";

        private const string RegKeyDomain = @"Software\AlravioCloud\RenvaTra\";
        private const string RegNameDisplayed30Days = "Displayed30DaysMessage";

        public int ErrorCode;
        public string ErrorDetail;
        public string CorporationCode;
        public string CorporationName;
        public string StartDate;
        public string EndDate;
        public string ChargeCd;
        public string partnerUserLimit;
        public string EnableRecycle;
        public string AccountId;
        public double QuotaSizeM;
        public double PhysicalSizeM;
        public int AccountLimit;
        public int AccountPresent;
        public int DownloadPointLimit;
        public int DownloadPointPresent;
        public int DownloadPointCost;
        public int MonthlyPointPresent;
        public DocMailTypeKind DocMailType = DocMailTypeKind.NORMAL;
        public IsEnableDeliveryFolderType IsEnableDeliveryFolder = IsEnableDeliveryFolderType.OFF;
        public List<string> RawdataExtBlackListSystem = new List<string>();
        public List<string> RawdataExtBlackListDomain = new List<string>();

        public void SetRawdataExtBlackListSystem(string commaText)
        {
            Common.SetCommaText(commaText, RawdataExtBlackListSystem);
        }

        public void SetRawdataExtBlackListDomain(string commaText)
        {
            Common.SetCommaText(commaText, RawdataExtBlackListDomain);
        }

        public string GetRawdataExtBlackListDomain()
        {
            return Common.GetCommaText(RawdataExtBlackListDomain);
        }

        /// <summary>
        /// True when the extension of the path (or the extension itself) is on the system or the
        /// domain black list of raw data.
        /// </summary>
        public bool CheckBlackList(string pathOrExt)
        {
            if (string.IsNullOrEmpty(pathOrExt))
            {
                return false;
            }
            string ext = Path.GetExtension(pathOrExt).TrimStart('.');
            if (ext == "")
            {
                return false;
            }
            return RawdataExtBlackListSystem.Exists(x => string.Equals(x.Trim().TrimStart('.'), ext, StringComparison.OrdinalIgnoreCase))
                || RawdataExtBlackListDomain.Exists(x => string.Equals(x.Trim().TrimStart('.'), ext, StringComparison.OrdinalIgnoreCase));
        }

        private bool HasCharge(string item)
        {
            if (string.IsNullOrEmpty(ChargeCd))
            {
                return false;
            }
            List<string> items = new List<string>();
            Common.SetCommaText(ChargeCd, items);
            return items.Exists(x => string.Equals(x, item, StringComparison.OrdinalIgnoreCase));
        }

        public TrialStatus IsTrialUser()
        {
            if (string.IsNullOrEmpty(ChargeCd))
            {
                return TrialStatus.Error;
            }
            return HasCharge(ChargeTrial) ? TrialStatus.Free : TrialStatus.Charge;
        }

        /// <summary>
        /// Days of the trial left, the end date counted as a whole day; 0 when it has passed or
        /// the end date is unknown.
        /// </summary>
        public int GetTrialDays()
        {
            DateTime end;
            if (string.IsNullOrEmpty(EndDate)
                || !DateTime.TryParse(EndDate.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
            {
                return 0;
            }
            int days = (end.Date - DateTime.Today).Days + 1;
            return days < 0 ? 0 : days;
        }

        /// <summary>
        /// Whether the 30-day trial message was already shown for this domain; marks it shown once
        /// the trial is within its last 30 days.
        /// </summary>
        public bool ReadDisplayed30DaysMessageRegData()
        {
            string key = Microsoft.Win32.Registry.CurrentUser.Name + "\\" + RegKeyDomain + CorporationCode;
            string value = null;
            try
            {
                value = Microsoft.Win32.Registry.GetValue(key, RegNameDisplayed30Days, "0") as string;
                if (IsTrialUser() == TrialStatus.Free && GetTrialDays() <= 30)
                {
                    Microsoft.Win32.Registry.SetValue(key, RegNameDisplayed30Days, "1");
                }
            }
            catch
            {
            }
            return value != null && value != "0";
        }

        public bool EnableCadHpglOption()
        {
            return HasCharge(ChargeCadHpgl);
        }

        public bool HasPhotoAlbumUserDefine()
        {
            return HasCharge(ChargePhotoAlbum);
        }

        public bool HasBlackboard()
        {
            return HasCharge(ChargeBlackboard);
        }

        public bool HasPossibleToPrint()
        {
            return HasCharge(ChargePrint);
        }

        /// <summary>
        /// Text of the domain's document registration mail setting.
        /// </summary>
        public string GetDocMailTypeStr()
        {
            return DocMailType == DocMailTypeKind.FileName ? DalroVik.Properties.Resources.FileNameNotice : DalroVik.Properties.Resources.FileNumNotice;
        }

        public bool IsProjectUser()
        {
            return HasCharge(ChargeProject);
        }

        public bool IsPripaidUser()
        {
            return HasCharge(ChargePrepaid);
        }

        public bool IsPostpaidUser()
        {
            return HasCharge(ChargePostpaid);
        }

        /// <summary>
        /// Download points left of a prepaid domain, between 0 and DownloadPointLimit.
        /// </summary>
        public int RemainingPoint()
        {
            int rest = DownloadPointLimit - DownloadPointPresent;
            if (rest > DownloadPointLimit)
            {
                rest = DownloadPointLimit;
            }
            return rest < 0 ? 0 : rest;
        }

        public bool IsDeliveryFolderUse()
        {
            return IsEnableDeliveryFolder == IsEnableDeliveryFolderType.Use;
        }

        public void CopyTo(DomainInfo dest)
        {
            dest.ErrorCode = ErrorCode;
            dest.ErrorDetail = ErrorDetail;
            dest.CorporationCode = CorporationCode;
            dest.CorporationName = CorporationName;
            dest.StartDate = StartDate;
            dest.EndDate = EndDate;
            dest.ChargeCd = ChargeCd;
            dest.partnerUserLimit = partnerUserLimit;
            dest.EnableRecycle = EnableRecycle;
            dest.AccountId = AccountId;
            dest.QuotaSizeM = QuotaSizeM;
            dest.PhysicalSizeM = PhysicalSizeM;
            dest.AccountLimit = AccountLimit;
            dest.AccountPresent = AccountPresent;
            dest.DownloadPointLimit = DownloadPointLimit;
            dest.DownloadPointPresent = DownloadPointPresent;
            dest.DownloadPointCost = DownloadPointCost;
            dest.MonthlyPointPresent = MonthlyPointPresent;
            dest.DocMailType = DocMailType;
            dest.IsEnableDeliveryFolder = IsEnableDeliveryFolder;
            dest.RawdataExtBlackListSystem = new List<string>(RawdataExtBlackListSystem);
            dest.RawdataExtBlackListDomain = new List<string>(RawdataExtBlackListDomain);
        }
    }

    /// <summary>
    /// Notice of signIn.xml (notices/notice).
    /// </summary>
    public class Notice
    {
        public string Id;
        public string Type;
        public string Message;
        public string StartDateTime;
        public string EndDateTime;
    }
}
