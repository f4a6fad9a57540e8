/*
 * Popup that shows one project's storage use and user count against their limits. The caller
 * constructs it with a project id, sets WebApi, then calls LoadServerData, which fetches the
 * project and domain information and fills the storage group and then the user group. A negative
 * project limit falls back to the domain-wide value, unless the domain reports a project user; in
 * that case the quantity is shown without any limit or bar. Sizes are handled as megabytes and
 * shown in GB from 1000 upward.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WebAPI;
using TCWebAPI;

namespace DalroVik.fol_main
{
    public partial class ProjectLimit : Form
    {
        public TCWebAPI.WebApi WebApi { set { this._webApi = value; } }
        private TCWebAPI.WebApi _webApi = null;
        /// <summary>
        /// Project whose figures LoadServerData requests; set only by the constructor.
        /// </summary>
        private string _projectId = null;
        
        public ProjectLimit(string projectId)
        {
            InitializeComponent();

            this._projectId = projectId;

            //ユーザーID/ユーザーID上限
            groupBoxUserID.Text = Properties.Resources.userNum;
            //利用容量/利用可能容量上限値
            groupBoxStorage.Text = Properties.Resources.availableCapacityLimit;
            //データ保管フォルダ
            labelDeliveryFolder.Text = Properties.Resources.dataSaveFolder;
            //図書
            labelDocument.Text = Properties.Resources.books;

            // Both branches of LoadServerData overwrite this text, so it only shows until the data
            // has loaded.
            storageValue.Text = "(" + Properties.Resources.books + ": 50 GB + " + Properties.Resources.dataSaveFolder + ": 50 GB ) / 150 GB";

            this.Text = Properties.Resources.projectInfo;
        }

        /// <summary>
        /// Every branch reads alravioProjectList[0], so GetProject must add at least one project;
        /// an empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public void LoadServerData()
        {
            List<WebAPI.TerioProject> alravioProjectList = new List<WebAPI.TerioProject>();

            alravioProjectList.Clear();
            // GetProject fills the list passed in; only its first element is read below.
            _webApi.GetProject(this._projectId, "", "", alravioProjectList);

            _webApi.GetDomainInfo();

            bool restrictedStorage = false;
            bool restrictedUsercnt = false;

            // The domain check uses Class_fuc._WebApi, not the _webApi set on this form. A limit
            // is treated as restricted only for a project user with a negative project limit.
            if (Class_fuc._WebApi.Domain.IsProjectUser()) 
            {
                if (alravioProjectList[0].MaxStorageM < 0)
                {
                    restrictedStorage = true;
                }
                if (alravioProjectList[0].MaxUserNumber < 0)
                {
                    restrictedUsercnt = true;
                }
            }
            
            if (!restrictedStorage) {
                double maxstrage = 0;
                // A negative project limit here means there is no project limit, so the domain
                // quota is used instead.
                if (alravioProjectList[0].MaxStorageM >= 0) {
                    maxstrage = alravioProjectList[0].MaxStorageM;
                } else {
                    maxstrage = _webApi.Domain.QuotaSizeM;
                }
                int useStrage = alravioProjectList[0].UsedStorageM;
                // Usage above the limit raises the limit to the usage so the bar's maximum covers
                // it, and the text turns red.
                if (useStrage > maxstrage) {
                    maxstrage = useStrage;
                    storageValue.ForeColor = Color.Red;
                }

                //データ保管フォルダが使用され、データ保管フォルダと図書の合計容量が
                //利用可能上限を超えている場合は図書容量の表示を赤色に変更する
                int deliveryStrage = alravioProjectList[0].DeliveryFolderUsedSize;
                // The delivery folder size is not added to maxstrage, so going over here only
                // turns the text red.
                if (alravioProjectList[0].IsDeliveryFolderUse()
                    && (useStrage + deliveryStrage > maxstrage))
                {
                    storageValue.ForeColor = Color.Red;
                }
                
                string TooltipStrage;
                
                decimal rate;
                rate = 1;

                //グラフを表示
                ShowProgressBarStorage(true);
                multipleValueProgressBarStorage.Maximum = (int)maxstrage;
                multipleValueProgressBarStorage.Minimum = 0;

                //ユーザ使っている総容量を設定(緑)
                multipleValueProgressBarStorage.AddValue(useStrage, Color.ForestGreen);
                
                //データ保管フォルダが使用される場合
                if (alravioProjectList[0].IsDeliveryFolderUse())
                {
                    //データ保管フォルダ使っている容量を設定(青)
                    multipleValueProgressBarStorage.AddValue(deliveryStrage, Color.RoyalBlue);
                    // Each figure switches to GB from 1000 upward, dividing by 1024 and printing
                    // up to two decimals. For example, 1536 gives 1.5 GB, 1000 gives 0.98 GB, and
                    // 999 stays 999 MB.
                    if (useStrage >= 1000)
                    {
                        rate = (decimal)useStrage / 1024;
                        // The resource text is part of the custom numeric format string, so it
                        // must hold no format characters such as 0, #, a period, a comma or %, or
                        // they are read as placeholders.
                        TooltipStrage = rate.ToString("( " + Properties.Resources.books + ": #,0.##") + " GB + ";
                    }
                    else
                    {
                        TooltipStrage = useStrage.ToString("( " + Properties.Resources.books + ": #,0.##") + " MB + ";
                    } 
                    
                    if (deliveryStrage >= 1000)
                    {
                        rate = (decimal)deliveryStrage / 1024;
                        TooltipStrage += rate.ToString(Properties.Resources.dataSaveFolder + ": #,0.##") + " GB ) / ";
                    }
                    else
                    {
                        TooltipStrage += deliveryStrage.ToString(Properties.Resources.dataSaveFolder + ": #,0.##") + " MB ) / ";
                    }

                    if (maxstrage >= 1000)
                    {
                        rate = (decimal)maxstrage / 1024;
                        TooltipStrage += rate.ToString("#,0.##") + " GB";
                    }
                    else
                    {
                        TooltipStrage += maxstrage.ToString("#,0.##") + " MB";
                    }

                    // Result shape for 1536, 200 and 2048: "( <books>: 1.5 GB + <folder>: 200 MB )
                    // / 2 GB".
                    storageValue.Text = TooltipStrage;
                }
                else
                {
                    //データ保管フォルダが使用されない場合(凡例非表示)
                    pictureBoxLegendDocument.Visible = false;
                    // The legend is hidden in this case because only the green usage segment was
                    // added to the bar.
                    labelDocument.Visible = false;
                    pictureBoxLegendDeleiveryFolder.Visible = false;
                    labelDeliveryFolder.Visible = false;

                    if (useStrage >= 1000)
                    {
                        rate = (decimal)useStrage / 1024;
                        TooltipStrage = rate.ToString("#,0.##") + " GB / ";
                    }
                    else
                    {
                        TooltipStrage = useStrage.ToString("#,0.##") + " MB / ";
                    }

                    if (maxstrage >= 1000)
                    {
                        rate = (decimal)maxstrage / 1024;
                        TooltipStrage += rate.ToString("#,0.##") + " GB";
                    }
                    else
                    {
                        TooltipStrage += maxstrage.ToString("#,0.##") + " MB";
                    }

                    storageValue.Text = TooltipStrage;
                }
            } else {
                //利用可能容量上限が無効な場合

                //利用可能容量上限
                groupBoxStorage.Text = Properties.Resources.UseCapacity;
                
                ShowProgressBarStorage(false);//図書、データ保管フォルダーのグラフが表示しない
                
                string TooltipString;
                decimal rate;
                rate = 0;

                // No limit is known here, so the text lists only usage. For 1536 and 200 with a
                // delivery folder it reads "<books>: 1.5 GB + <folder>: 200 MB", without
                // parentheses or a "/ limit" part.
                int useStrage = alravioProjectList[0].UsedStorageM;
                int deliveryStrage = alravioProjectList[0].DeliveryFolderUsedSize;
                
                //データ保管フォルダが使用される場合
                if (alravioProjectList[0].IsDeliveryFolderUse())
                {
                    if (useStrage >= 1000)
                    {
                        rate = (decimal)useStrage / 1024;
                        TooltipString = rate.ToString(Properties.Resources.books + ": #,0.##") + " GB + ";
                    }
                    else
                    {
                        TooltipString = useStrage.ToString(Properties.Resources.books + ": #,0.##") + " MB + ";
                    }

                    if (deliveryStrage >= 1000)
                    {
                        rate = (decimal)deliveryStrage / 1024;
                        TooltipString += rate.ToString(Properties.Resources.dataSaveFolder + ": #,0.##") + " GB";
                    }
                    else
                    {
                        TooltipString += deliveryStrage.ToString(Properties.Resources.dataSaveFolder + ": #,0.##") + " MB";
                    }
                }
                else
                {
                    if (useStrage >= 1000)
                    {
                        rate = (decimal)useStrage / 1024;
                        TooltipString = rate.ToString("#,0.##") + " GB";
                    }
                    else
                    {
                        TooltipString = useStrage.ToString("#,0.##") + " MB";
                    }
                }

                storageValue.Text = TooltipString;

                //容量表示の位置をユーザー数表示に合わせる
                System.Drawing.Point pointStoargeValue = storageValue.Location;
                // With the bar hidden, the text is moved to the user label's X so both figures
                // line up; only X changes and Y stays.
                pointStoargeValue.X = userValue.Location.X;
                storageValue.Location = pointStoargeValue;
            }



            if (!restrictedUsercnt) {
                int maxcnt = 0;
                // Same fallback as for storage: a negative project limit uses the domain
                // AccountLimit.
                if (alravioProjectList[0].MaxUserNumber >= 0) {
                    maxcnt = alravioProjectList[0].MaxUserNumber;
                } else {
                    maxcnt = _webApi.Domain.AccountLimit;
                }
                int usecnt = alravioProjectList[0].UserCount;
                // Raising maxcnt to usecnt keeps Value within Maximum, which ProgressBar requires.
                // For example, 12 users against a limit of 10 shows "12 / 12" in red.
                if (usecnt > maxcnt) {
                    maxcnt = usecnt;
                    userValue.ForeColor = Color.Red;
                }
                // Maximum is assigned before Value so the new Value is checked against the new
                // range.
                userPB.Maximum = maxcnt;
                userPB.Value = usecnt;
                userValue.Text = userPB.Value.ToString() + " / " + userPB.Maximum.ToString();
            } else {
                //ユーザー数上限
                groupBoxUserID.Text = Properties.Resources.UserCount;
                userPB.Visible = false;
                // Restricted user count: no bar, only the count followed by " ID".
                userValue.Text = alravioProjectList[0].UserCount.ToString() + " ID";
            }
        }


        //図書、データ保管フォルダーのグラフを表示(true)/非表示(false)にする関数
        private void ShowProgressBarStorage(bool visible)
        {
            // Toggles the bar and both legend entries together; the non-delivery path in
            // LoadServerData later hides only the legends again.
            multipleValueProgressBarStorage.Visible = visible;
            pictureBoxLegendDocument.Visible = visible;
            labelDocument.Visible = visible;
            pictureBoxLegendDeleiveryFolder.Visible = visible;
            labelDeliveryFolder.Visible = visible;
        }
    }
}
