/*
 * Shows usage-time statistics for the search settings held in the shared StatisticsData object and
 * lets the user export them to CSV or open a graph. On load, when the search kind is time, UseTime
 * fetches sign-in and sign-out records through the Web API (GetUseTime) and calls LineUpUseTime.
 * That step pairs the records into sessions (CreateCsvList), sorts them with CompareUseTime, and
 * rolls them up per unit and per period (CreateViewList, using CreateDateTime and IsSamePeriod).
 * The grid then shows one total per unit. Every intermediate list lives on statisticsData rather
 * than on the form, so the CSV export writes UseTimeSortList as the load built it, and the export
 * depends on the load having run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utility;
using DalroVik.Properties;
using System.Globalization;
using TCWebAPI;

namespace DalroVik.fol_main
{
    /// <summary>
    /// Modal result form; the search settings must already be stored in StatisticsData before it is
    /// shown, because Statistics_Load only reads them.
    /// </summary>
    public class Statistics : Form
    {
        /// <summary>
        /// Source of both the search settings (kind, object, period, dates, deemed hours) and the
        /// result lists this form clears and refills: UseTimeList, UseTimeSortList,
        /// UseTimeSortDayList and UseTimeListViewList.
        /// </summary>
        StatisticsData statisticsData = StatisticsData.GetInstance();

        public Statistics()
        {
            // Controls are created with designer texts that Statistics_Load overwrites from
            // resources.
            InitializeComponent();
        }

        /// <summary>
        /// 画面初期化処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Statistics_Load(object sender, EventArgs e)
        {
            //ダイアログの表示文言はここで一括変更とすること
            this.Text = Resources.title_Statistics;

            //ラベルの文言を変更する
            Statistics_SearchKindLabel.Text =       Resources.msg_Statistics_SearchKind;
            // The label text comes straight from the stored setting, and the same string is
            // compared against resource values later to choose the processing path, so the two
            // must match exactly.
            Statistics_SearchKindValueLabel.Text =  statisticsData.SearchKind;
            Statistics_SearchObjectLabel.Text =     Resources.msg_Statistics_SearchObject;
            Statistics_SearchObjectValueLabel.Text = statisticsData.SearchObject;
            Statistics_SearchPeriodLabel.Text =     Resources.msg_Statistics_SearchPeriod;
            // ToShortDateString follows the current culture, and the period count and its unit
            // text are appended as plain strings, e.g. a count of 3 and unit text "M" give "3M".
            string strDisplay =                     statisticsData.SearchFromDate.ToShortDateString() + " - " 
                                                    + statisticsData.SearchToDate.ToShortDateString() + "   ("
                                                    + statisticsData.SearchFromDate.ToShortDateString() + " - "
                                                    + statisticsData.SearchPeriod_Value.ToString() + statisticsData.SearchPeriod + ")";
            Statistics_SearchPeriodValueLabel.Text = strDisplay;
            // Left empty unless the search kind is time, where the deemed-time explanation is
            // written into it.
            Statistics_CommentLabel.Text =          "";

            //ボタンの文言を変更する
            Statistics_CSVButton.Text =   Resources.button_CSV;
            Statistics_GraphButton.Text = Resources.button_Graph;
            Statistics_BackButton.Text =  Resources.button_Back;

            //リストを作成する
            try
            {
                // The progress dialog is a shared instance, shown before the Web API call and
                // closed in the finally block whether or not the fetch throws.
                ProgressDialog dialog = ProgressDialog.Instance;
                dialog.Show(this);
                dialog.Title = Resources.title_Statistics;       //ダイアログタイトルの設定
                dialog.Message = Resources.DuringGetData;        //処理名呼称の設定

                //検索の表示文言を変更する
                if (statisticsData.SearchKind == Resources.msg_Statistics_SearchKind_time)
                {
                    //見做し時間を使用する場合の文言置き換え処理
                    Statistics_CommentLabel.Text = string.Format(Resources.msg_Statistics_Comment_DeemedTime, statisticsData.DeemedTime);
                    // Only the time search kind fills the grid; for any other kind the form opens
                    // with an empty grid.
                    UseTime();
                }
            }
            catch (Exception ex)
            {
                //ログ出力処理
                string strWriteLog = "Statistics::Statistics_Load() Exception : " + ex.Message;
                // Failures are logged at level 1 and reported with a generic internal-error
                // message; any rows already added to the grid stay visible.
                Class_fuc.WriteLog(1, strWriteLog);
                MessageBox.Show(Resources.errorInternal, Resources.msg_Statistics_Search, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, so the progress dialog never outlives the load, even when no
                // data was fetched.
                ProgressDialog.Instance.Close();
            }
        }

        /// <summary>
        /// CSV出力するボタンをクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Statistics_CSVButton_Click(object sender, EventArgs e)
        {
            //初期状態のファイル名を現在日時に指定する
            SaveFileDialog sfDialog = new SaveFileDialog();
            // The default file name is built by the CSV writer from the current date and time, and
            // the dialog starts in the user's desktop folder.
            sfDialog.FileName = StatisticsCSVWriter.CreateDateTimeFileName();
            sfDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            sfDialog.Title = Resources.title_Statistics;
            sfDialog.Filter = Resources.msg_Statistics_File_Filter_CSV;

            //ヘッダー行の作成
            List<string> headerList = CreateHeaderCsv();

            //保存ダイアログを表示する
            if (sfDialog.ShowDialog() == DialogResult.OK)
            {
                // Nothing is written if the user cancels the save dialog.
                try
                {
                    
                    //リストを作成する
                    ProgressDialog dialog = ProgressDialog.Instance;
                    dialog.Show(this);
                    dialog.Title = Resources.title_Statistics;       //ダイアログタイトルの設定
                    dialog.Message = Resources.DuringGetData;        //処理名呼称の設定

                    // The using block disposes the writer even when a write throws, so the file is
                    // released before the error message appears.
                    using (StatisticsCSVWriter csvWriter = new StatisticsCSVWriter(sfDialog.FileName))
                    {
                        //ヘッダー行の出力
                        csvWriter.WriteRow(headerList);

                        // Data rows are written only for the time kind, and they come from
                        // UseTimeSortList, the sorted per-session list, not from the grid totals;
                        // for other kinds the file holds only the header.
                        if (statisticsData.SearchKind == Resources.msg_Statistics_SearchKind_time)
                        {
                            //見做し時間を使用する場合のCSV出力処理
                            csvWriter.WriteUseTime(statisticsData.UseTimeSortList);
                        }

                        // Flushes buffered rows before the using block disposes the writer.
                        csvWriter.Flush();
                    }
                }
                catch (Exception ex)
                {
                    //ログ出力処理
                    string strWriteLog = "Statistics::Statistics_CSVButton_Click() Exception : " + ex.Message;
                    Class_fuc.WriteLog(1, strWriteLog);
                    MessageBox.Show(Resources.errorInternal, Resources.msg_Statistics_Search, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    ProgressDialog.Instance.Close();
                }
            }
        }

        /// <summary>
        /// CSV出力データのヘッダー行の作成
        /// </summary>
        private List<string> CreateHeaderCsv()
        {
            // Builds the four column titles for the time kind (unit, sign-in, sign-out, time) and
            // returns an empty list for any other kind. The first title is read from the grid
            // header that UseTime set during load, so it matches the unit shown on screen.
            List<string> headerList = new List<string>();

            if (statisticsData.SearchKind == Resources.msg_Statistics_SearchKind_time)
            {
                headerList.Add((string)StatisticsDataGridView.Columns[0].HeaderCell.Value);
                headerList.Add(Resources.msg_Statistics_SearchKind_signin);
                headerList.Add(Resources.msg_Statistics_SearchKind_signout);
                headerList.Add(Resources.msg_Statistics_SearchKind_time);
            }

            return headerList;
        }

        /// <summary>
        /// グラフ表示ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Statistics_GraphButton_Click(object sender, EventArgs e)
        {
            //統計データ表示画面
            StatisticsGraph graphForm = new StatisticsGraph();
            // The graph form is prepared before it is shown modally over this form.
            graphForm.SetViewData();

            //グラフ表示を行う
            graphForm.ShowDialog(this);
        }

        /// <summary>
        /// 使用時間の一覧作成
        /// </summary>
        private void UseTime()
        {
            //見出しを変更する
            if (statisticsData.SearchObject == Resources.msg_Statistics_SearchObject_app)
            {
                // The first column's title depends on the search object, and any value other than
                // application or ID falls through to user group; GetUseTime and CreateCsvList use
                // the same three-way split and must stay in step with it.
                StatisticsDataGridView.Columns[0].HeaderCell.Value = Resources.msg_Statistics_SearchObject_app_str;
            }
            else if (statisticsData.SearchObject == Resources.msg_Statistics_SearchObject_id)
            {
                StatisticsDataGridView.Columns[0].HeaderCell.Value = Resources.msg_Statistics_SearchObject_id_str;
            }
            else
            {
                StatisticsDataGridView.Columns[0].HeaderCell.Value = Resources.msg_Statistics_SearchObject_usergroup_str;
            }
            StatisticsDataGridView.Columns[1].HeaderCell.Value = Resources.msg_Statistics_SearchKind_time;

            //Web API(GetStatisticsUseTime)を使用して、データを取得する
            if (GetUseTime())
            {
                //データの整形
                LineUpUseTime();

                // UseTimeListViewList holds one entry per unit, so the grid gets one row per unit
                // with its total time.
                foreach (StatisticsUseTimeSortView sortView in statisticsData.UseTimeListViewList)
                {
                    //見做し時間を日時から時間に
                    string strDisplay = ((((24 * sortView.useTime.Days) + sortView.useTime.Hours)).ToString("D2") + sortView.useTime.ToString(@"\:mm\:ss"));
                    StatisticsDataGridView.Rows.Add(sortView.unit, strDisplay);
                }
            }
        }

        /// <summary>
        /// Fetches the raw records for the current search into statisticsData.UseTimeList and
        /// returns whether the call succeeded. On failure it shows the server's message itself, so
        /// callers only need to skip further processing.
        /// </summary>
        private bool GetUseTime()
        {
            string resErrMsg = "";

            // Cleared before the request, so no records from an earlier search are left in the
            // list for LineUpUseTime to read.
            statisticsData.UseTimeList.Clear();

            //アプリケーション名, ログインID, ユーザーグループ別に見做し時間を取得する

            //見做し時間取得
            string searchObject = "";
            if (statisticsData.SearchObject == Resources.msg_Statistics_SearchObject_app)
            {
                // The search object is translated into the API's grouping keyword, using the same
                // three-way split as the column title.
                searchObject = "byApplication";
            }
            else if (statisticsData.SearchObject == Resources.msg_Statistics_SearchObject_id)
            {
                searchObject = "byId";
            }
            else
            {
                searchObject = "byUserGroup";
            }

            // Company and contractor IDs come from the signed-in user, and both dates are sent as
            // yyyy-MM-dd with no time part; the records arrive by ref into UseTimeList.
            bool result = Class_fuc.GetStatisticsUseTime(Class_fuc._WebApi.ThisUser.CorporationId, searchObject, Class_fuc._WebApi.ThisUser.ContractorId,
                 statisticsData.SearchFromDate.ToString("yyyy-MM-dd"), statisticsData.SearchToDate.ToString("yyyy-MM-dd"), ref resErrMsg, ref statisticsData.UseTimeList);

            if (!result)
            {
                //メッセージ表示
                MessageBox.Show(resErrMsg, Resources.msg_Statistics_Search, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return result;
        }

        /// <summary>
        /// 戻るボタンをクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Statistics_BackButton_Click(object sender, EventArgs e)
        {
            ReturnDialog();
        }


        /// <summary>
        /// 終了前処理
        /// </summary>
        private void ReturnDialog()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 使用時間のソート用Compareメソット
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareUseTime(StatisticsUseTimeSort x, StatisticsUseTimeSort y)
        {
            // Orders sessions by unit with a culture-sensitive string compare, where null units
            // come first, then by sign-in time. The nullable comparisons below both return false
            // if either time is null, so such a pair counts as equal.
            int iResult = string.Compare(x.unit, y.unit);

            if (iResult == 0)
            {
                //一致
                iResult = x.signInTime.Value.Date.CompareTo(y.signInTime.Value);
                if (x.signInTime > y.signInTime)
                {
                    return 1;
                }
                else if (x.signInTime < y.signInTime)
                {
                    return -1;
                }
                return 0;
            }

            return iResult;
        }

        /// <summary>
        /// 稼働時間表示用のデータ整形処理
        /// </summary>
        /// <returns></returns>
        private void LineUpUseTime()
        {
            //CSV用のリストを作成する
            statisticsData.UseTimeSortList.Clear();
            // All three derived lists are emptied before anything else, so an empty fetch leaves
            // no stale rows for the grid, CSV or graph.
            statisticsData.UseTimeSortDayList.Clear();
            statisticsData.UseTimeListViewList.Clear();

            //IIF基準の一覧作成
            if (statisticsData.UseTimeList.Count == 0)
            {
                // CreateCsvList reads element 0 without checking, so it must only run on a
                // non-empty list.
                return;
            }
            CreateCsvList();

            //見出し用のリストを作成する
            CreateViewList();
        }

        ///<summary>
        /// CSV出力/見出し出力用のリストを編集する
        /// </summary>
        /// <returns></returns>
        private bool CreateCsvList()
        {
            //よそ見フラグ
            bool isOsomi = false;
            // Turns the raw record stream into sessions in UseTimeSortList. Records are walked in
            // order and grouped by consecutive runs of the same login_id and mobile_flg. inout "1"
            // opens a session. Any other value closes the open one with a real duration and
            // deemedNum 0. A session still open when another sign-in arrives, when the key changes
            // or when the records end gets DeemedTime hours and deemedNum 1. isOsomi marks an open
            // session, and osomiNum counts the entries added, so osomiNum - 1 always indexes the
            // last one; this relies on the list having been cleared first.
            int osomiNum = 0;

            //比較用のIDと携帯フラグ
            string login_id = statisticsData.UseTimeList[0].login_id;
            // The comparison key is seeded from the first record, so that record goes through the
            // same-key branch.
            string mobile_flg = statisticsData.UseTimeList[0].mobile_flg;

            //IIF基準のデータを登録していく
            for (int cnt = 0; cnt < statisticsData.UseTimeList.Count; cnt++)
            {
                //一緒
                TCWebAPI.WebApi.ApiGetStatisticsUseTime chkTimeList = statisticsData.UseTimeList[cnt];

                // Same user and device as the previous record: this branch handles the record and
                // then skips the key-change code below.
                if (login_id == chkTimeList.login_id && mobile_flg == chkTimeList.mobile_flg)
                {
                    // No session is open, so only a sign-in matters here; a sign-out with nothing
                    // open is ignored.
                    if (!isOsomi)
                    {
                        //よそ見でない(新しいユーザーである)
                        if (chkTimeList.inout == "1")
                        {
                            //出勤時(出始める)
                            StatisticsUseTimeSort useTimeSort = new StatisticsUseTimeSort();

                            //表示先により出し分け
                            if (statisticsData.SearchObject == Resources.msg_Statistics_SearchObject_app)
                            {
                                // The unit a session is counted under depends on the search
                                // object: the mobile flag for application, the login ID for ID,
                                // and the group name for anything else.
                                useTimeSort.unit = statisticsData.UseTimeList[cnt].mobile_flg;
                            }
                            else if (statisticsData.SearchObject == Resources.msg_Statistics_SearchObject_id)
                            {
                                useTimeSort.unit = statisticsData.UseTimeList[cnt].login_id;
                            }
                            else
                            {
                                useTimeSort.unit = statisticsData.UseTimeList[cnt].mgp_nm;
                            }
                            try
                            {
                                // A timestamp that cannot be parsed drops this record only; no
                                // entry is added and the open state is unchanged.
                                useTimeSort.signInTime = DateTime.Parse(chkTimeList.time);
                            }
                            catch (Exception)
                            {
                                //処理できる形じゃない場合はこのデータを省く
                                continue;
                            }

                            //リストに登録
                            //よそ見フラグを立てる
                            statisticsData.UseTimeSortList.Add(useTimeSort);
                            // The entry is added only after its sign-in time parsed, so every
                            // entry in UseTimeSortList has a signInTime, which the casts in
                            // CreateViewList depend on.
                            osomiNum++;
                            isOsomi = true;
                        }
                    }
                    else
                    {
                        //よそ見フラグが立っている
                        if (chkTimeList.inout == "1")
                        {
                            //出勤時(出勤時したのに退勤していないパターン)
                            //前回のデータに対して、見做し時間を入れる

                            //見做し時間処理
                            statisticsData.UseTimeSortList[osomiNum - 1].useTime = new TimeSpan(statisticsData.DeemedTime, 0, 0);
                            // A second sign-in with no sign-out in between: the earlier session is
                            // closed at the fixed deemed length. For example, with DeemedTime 8,
                            // in 9:00, in 10:00, out 12:00 gives 8 h deemed for the first session
                            // and 2 h real for the second.
                            statisticsData.UseTimeSortList[osomiNum - 1].deemedNum = 1;

                            //今回のデータに対して出勤時間を書き込む
                            StatisticsUseTimeSort useTimeSort = new StatisticsUseTimeSort();

                            //表示先により出し分け
                            if (statisticsData.SearchObject == Resources.msg_Statistics_SearchObject_app)
                            {
                                useTimeSort.unit = statisticsData.UseTimeList[cnt].mobile_flg;
                            }
                            else if (statisticsData.SearchObject == Resources.msg_Statistics_SearchObject_id)
                            {
                                useTimeSort.unit = statisticsData.UseTimeList[cnt].login_id;
                            }
                            else
                            {
                                useTimeSort.unit = statisticsData.UseTimeList[cnt].mgp_nm;
                            }
                            try
                            {
                                useTimeSort.signInTime = DateTime.Parse(chkTimeList.time);
                            }
                            catch (Exception)
                            {
                                //処理できる形じゃない場合はこのデータを省く
                                continue;
                            }

                            //今回のデータをよそ見として見直す
                            statisticsData.UseTimeSortList.Add(useTimeSort);
                            osomiNum++;
                            isOsomi = true;
                        }
                        else
                        {
                            //退勤時
                            try
                            {
                                // The sign-out time is written onto the last opened entry; if it
                                // cannot be parsed, the session stays open and may later be
                                // deemed.
                                statisticsData.UseTimeSortList[osomiNum - 1].signOutTime = DateTime.Parse(chkTimeList.time);
                            }
                            catch (Exception)
                            {
                                // 処理できる形じゃない場合はこのデータを省く
                                continue;
                            }

                            // Both casts are valid because signInTime was set when the entry was
                            // added and signOutTime was just assigned.
                            statisticsData.UseTimeSortList[osomiNum - 1].useTime = (DateTime)statisticsData.UseTimeSortList[osomiNum - 1].signOutTime - (DateTime)statisticsData.UseTimeSortList[osomiNum - 1].signInTime;
                            statisticsData.UseTimeSortList[osomiNum - 1].deemedNum = 0;

                            // Closing the session here means a following sign-out for the same key
                            // falls into the ignored branch.
                            isOsomi = false;
                        }
                    }
                    // Skips the key-change handling below, which must only run when user or device
                    // differ.
                    continue;
                }

                //比較元のID及び携帯フラグ
                login_id = chkTimeList.login_id;
                mobile_flg = chkTimeList.mobile_flg;

                //違う場合
                if (isOsomi)
                {
                    //前回分のよそ見を返品して、見直す
                    statisticsData.UseTimeSortList[osomiNum - 1].useTime = new TimeSpan(statisticsData.DeemedTime, 0, 0);
                    // A session left open by the previous user or device is closed at the deemed
                    // length before the new key's record is processed.
                    statisticsData.UseTimeSortList[osomiNum - 1].deemedNum = 1;
                    isOsomi = false;
                }

                //違う場合
                if (chkTimeList.inout == "1")
                {
                    //出勤時
                    StatisticsUseTimeSort useTimeSort = new StatisticsUseTimeSort();

                    //表示先により出し分け
                    if (statisticsData.SearchObject == Resources.msg_Statistics_SearchObject_app)
                    {
                        // A new key starting with a sign-out is not recorded; only a sign-in opens
                        // a session.
                        useTimeSort.unit = statisticsData.UseTimeList[cnt].mobile_flg;
                    }
                    else if (statisticsData.SearchObject == Resources.msg_Statistics_SearchObject_id)
                    {
                        useTimeSort.unit = statisticsData.UseTimeList[cnt].login_id;
                    }
                    else
                    {
                        useTimeSort.unit = statisticsData.UseTimeList[cnt].mgp_nm;
                    }
                    try
                    {
                        useTimeSort.signInTime = DateTime.Parse(chkTimeList.time);
                    }
                    catch (Exception)
                    {
                        //処理できる形じゃない場合はこのデータを省く
                        continue;
                    }

                    //今回のデータをよそ見として見直す
                    statisticsData.UseTimeSortList.Add(useTimeSort);
                    osomiNum++;
                    isOsomi = true;
                }
            }

            //最終データがよそ見の場合補正
            if (isOsomi)
            {
                //前回分のよそ見を返品して、見直す
                statisticsData.UseTimeSortList[osomiNum - 1].useTime = new TimeSpan(statisticsData.DeemedTime, 0, 0);
                // Closes the session still open after the last record, again at the deemed length.
                statisticsData.UseTimeSortList[osomiNum - 1].deemedNum = 1;
                isOsomi = false;
            }

            //並べ替えを行う
            statisticsData.UseTimeSortList.Sort(CompareUseTime);

            // Sorting by unit and then sign-in time puts sessions of one unit together in time
            // order, which CreateViewList's single pass depends on.
            return true;
        }

        /// <summary>
        /// 一覧表示用リストの作成
        /// </summary>
        /// <returns></returns>
        private bool CreateViewList()
        {
            //データがない場合
            if (statisticsData.UseTimeSortList.Count == 0)
            {
                //データがない場合はなにもしない
                return true;
            }

            //稼働時間ありCSV用リストにて編集を行う
            StatisticsUseTimeSortView dataView = new StatisticsUseTimeSortView();

            //期間の日の掛け時間
            TimeSpan useTime = new TimeSpan(0, 0, 0);
            // daysDeemedNum and useTime accumulate the current unit's current period bucket, while
            // allUseTime and allDeemedNum accumulate the whole unit.
            int daysDeemedNum = 0;

            //合計の掛け時間
            TimeSpan allUseTime = new TimeSpan(0, 0, 0);
            int allDeemedNum = 0;

            //データ取得
            string unit =      statisticsData.UseTimeSortList[0].unit;
            // chkSomeday holds the start of the period of the previous entry, as given by
            // CreateDateTime, and each entry is compared against it.
            DateTime chkSomeday  = CreateDateTime((DateTime)statisticsData.UseTimeSortList[0].signInTime);

            int cnt;
            //データ作成
            for (cnt = 0; cnt < statisticsData.UseTimeSortList.Count; cnt++)
            {
                //データ合計処理
                if (unit == statisticsData.UseTimeSortList[cnt].unit)
                {
                    //合計時間の計算
                    allUseTime = allUseTime + statisticsData.UseTimeSortList[cnt].useTime;
                    // The unit total includes every session, real and deemed; deemedNum counts how
                    // many were deemed.
                    allDeemedNum += statisticsData.UseTimeSortList[cnt].deemedNum;

                    //日付計算
                    if (IsSamePeriod(chkSomeday, (DateTime)statisticsData.UseTimeSortList[cnt].signInTime))
                    {
                        //指定の時間内である
                        //合計時間の計算を行う
                        useTime = useTime + statisticsData.UseTimeSortList[cnt].useTime;
                        // Same period as the previous entry: this session is added to the open
                        // bucket.
                        daysDeemedNum += statisticsData.UseTimeSortList[cnt].deemedNum;
                    }
                    else
                    {
                        //指定時間外
                        //指定の時間内のデータとしてリストに格納する
                        StatisticsUseTimeSort statisticsUseTimeSort = new StatisticsUseTimeSort(unit, chkSomeday, chkSomeday, useTime, daysDeemedNum);
                        // Period changed within the unit: the finished bucket is stored under its
                        // period start. For example, with daily periods and sessions of 2 h and 1
                        // h on one day then 3 h on the next, this stores a 3 h bucket and the new
                        // bucket starts at 3 h.
                        statisticsData.UseTimeSortDayList.Add(statisticsUseTimeSort);

                        //日付が違うので、見做し時間を初期化する
                        useTime = statisticsData.UseTimeSortList[cnt].useTime;
                        // The new bucket starts from this session's values rather than zero,
                        // because this session is its first member.
                        daysDeemedNum = statisticsData.UseTimeSortList[cnt].deemedNum;
                    }
                    // Updated after every entry of the same unit; since entries are time-ordered,
                    // periods change monotonically within a unit.
                    chkSomeday = CreateDateTime((DateTime)statisticsData.UseTimeSortList[cnt].signInTime);
                }
                else
                {
                    //リストに出来るデータを登録する
                    dataView.unit = unit;
                    dataView.useTime = allUseTime;
                    dataView.deemedNum = allDeemedNum;
                    // Unit changed: the previous unit's total is stored, and a new view object is
                    // created so the stored one is not modified afterwards.
                    statisticsData.UseTimeListViewList.Add(dataView);

                    //対象データ作成
                    dataView = new StatisticsUseTimeSortView();
                    // The new unit's totals start from this first session's values.
                    dataView.unit = statisticsData.UseTimeSortList[cnt].unit;
                    allUseTime = statisticsData.UseTimeSortList[cnt].useTime;
                    allDeemedNum = statisticsData.UseTimeSortList[cnt].deemedNum;

                    //指定の時間内のデータとしてリストに格納する
                    StatisticsUseTimeSort statisticsUseTimeSort = new StatisticsUseTimeSort(unit, chkSomeday, chkSomeday, useTime, daysDeemedNum);
                    // The previous unit's last period bucket is stored under the old unit, because
                    // unit has not been reassigned yet.
                    statisticsData.UseTimeSortDayList.Add(statisticsUseTimeSort);

                    //日付が違うので、見做し時間を初期化する
                    useTime = statisticsData.UseTimeSortList[cnt].useTime;
                    daysDeemedNum = statisticsData.UseTimeSortList[cnt].deemedNum;

                    //データの作成処置を行う
                    unit = statisticsData.UseTimeSortList[cnt].unit;
                    chkSomeday = CreateDateTime((DateTime)statisticsData.UseTimeSortList[cnt].signInTime);
                }
            }

            //見直したカウントが0になることはないため0以上
            if (statisticsData.UseTimeSortList.Count >= 0)
            {
                // After the loop, the last unit's total and its last period bucket are still
                // pending and are stored here.
                dataView.unit = unit;
                dataView.useTime = allUseTime;
                dataView.deemedNum = allDeemedNum;
                statisticsData.UseTimeListViewList.Add(dataView);

                StatisticsUseTimeSort statisticsUseTimeSort = new StatisticsUseTimeSort(unit, chkSomeday, chkSomeday, useTime, daysDeemedNum);
                // UseTimeSortDayList ends with one entry per unit and period that had sessions.
                statisticsData.UseTimeSortDayList.Add(statisticsUseTimeSort);
            }

            return true;
        }

        /// <summary>
        /// 同期間であるか
        /// </summary>
        /// <param name="nowTime"></param>
        /// <param name="workTime"></param>
        /// <returns></returns>
        private bool IsSamePeriod(DateTime nowTime, DateTime workTime)
        {
            // Decides whether two times fall into the same reporting period. Month and day compare
            // calendar fields, and year compares the year. Week compares ISO-style week numbers
            // (weeks start on Monday, and the first week has at least four days) using only the
            // week number, without the year. An unrecognized period kind returns false, so every
            // session starts its own bucket.
            if (statisticsData.SearchPeriod == Resources.msg_Statistics_SearchPeriodKind_month)
            {
                if ((nowTime.Year == workTime.Year) && (nowTime.Month == workTime.Month))
                {
                    return true;
                }
            }
            else if (statisticsData.SearchPeriod == Resources.msg_Statistics_SearchPeriodKind_year)
            {
                if (nowTime.Year == workTime.Year)
                {
                    return true;
                }
            }
            else if (statisticsData.SearchPeriod == Resources.msg_Statistics_SearchPeriodKind_week)
            {
                Calendar cal = CultureInfo.CurrentCulture.Calendar;
                int iNowTimeWeek = cal.GetWeekOfYear(nowTime, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                int iWorkTimeWeek = cal.GetWeekOfYear(workTime, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                if (iNowTimeWeek == iWorkTimeWeek)
                {
                    return true;
                }
            }
            else if (statisticsData.SearchPeriod == Resources.msg_Statistics_SearchPeriodKind_day)
            {
                if ((nowTime.Year == workTime.Year) && (nowTime.Month == workTime.Month) && (nowTime.Day == workTime.Day))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 日時の調整を行う
        /// </summary>
        /// <param name="iif"></param>
        /// <returns></returns>
        private DateTime CreateDateTime(DateTime iif)
        {
            // Maps a time to the start of its reporting period: midnight for day, the 1st for
            // month, 1 January for year. Any other period kind is treated as week.
            if (statisticsData.SearchPeriod == Resources.msg_Statistics_SearchPeriodKind_day)
            {
                return new DateTime(iif.Year, iif.Month, iif.Day);
            }
            else if (statisticsData.SearchPeriod == Resources.msg_Statistics_SearchPeriodKind_month)
            {
                return new DateTime(iif.Year, iif.Month, 1);
            }
            else if (statisticsData.SearchPeriod == Resources.msg_Statistics_SearchPeriodKind_year)
            {
                return new DateTime(iif.Year, 1, 1);
            }
            else
            {
                // The week branch moves back to Monday and keeps the time of day, unlike the other
                // branches. For example, a Wednesday (DayOfWeek 3) shifts by -2 days.
                int wtoday = (int)iif.DayOfWeek;

                // DayOfWeek numbers Sunday as 0, so Sunday needs -6 days to reach the preceding
                // Monday; the general formula would give +1.
                if (wtoday == 0)
                {
                    //イレギュラー日曜日
                    return iif.AddDays(-6);
                }
                else
                {
                    //1(月曜日)から7(日曜日)に合わせる
                    return iif.AddDays(-((double)wtoday - 1));
                }
            }
        }

        #region Windows Form デザイナで生成されたコード

        // Windows フォーム デザイナ 用には、このコードが必要です。
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Statistics_GraphButton = new System.Windows.Forms.Button();
            this.Statistics_CSVButton = new System.Windows.Forms.Button();
            this.StatisticsDataGridView = new System.Windows.Forms.DataGridView();
            this.Statistics_DataGridHeader1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Statistics_DataGridHeader2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Statistics_SearchKindLabel = new System.Windows.Forms.Label();
            this.Statistics_SearchKindValueLabel = new System.Windows.Forms.Label();
            this.Statistics_SearchObjectLabel = new System.Windows.Forms.Label();
            this.Statistics_SearchObjectValueLabel = new System.Windows.Forms.Label();
            this.Statistics_SearchPeriodLabel = new System.Windows.Forms.Label();
            this.Statistics_SearchPeriodValueLabel = new System.Windows.Forms.Label();
            this.Statistics_BackButton = new System.Windows.Forms.Button();
            this.Statistics_CommentLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.StatisticsDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // Statistics_GraphButton
            // 
            this.Statistics_GraphButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Statistics_GraphButton.AutoSize = true;
            this.Statistics_GraphButton.Location = new System.Drawing.Point(299, 436);
            this.Statistics_GraphButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.Statistics_GraphButton.Name = "Statistics_GraphButton";
            this.Statistics_GraphButton.Size = new System.Drawing.Size(75, 23);
            this.Statistics_GraphButton.TabIndex = 2;
            this.Statistics_GraphButton.Text = "button2";
            this.Statistics_GraphButton.UseVisualStyleBackColor = true;
            this.Statistics_GraphButton.Click += new System.EventHandler(this.Statistics_GraphButton_Click);
            // 
            // Statistics_CSVButton
            // 
            this.Statistics_CSVButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Statistics_CSVButton.AutoSize = true;
            this.Statistics_CSVButton.Location = new System.Drawing.Point(138, 436);
            this.Statistics_CSVButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.Statistics_CSVButton.Name = "Statistics_CSVButton";
            this.Statistics_CSVButton.Size = new System.Drawing.Size(75, 23);
            this.Statistics_CSVButton.TabIndex = 1;
            this.Statistics_CSVButton.Text = "button1";
            this.Statistics_CSVButton.UseVisualStyleBackColor = true;
            this.Statistics_CSVButton.Click += new System.EventHandler(this.Statistics_CSVButton_Click);
            // 
            // StatisticsDataGridView
            // 
            this.StatisticsDataGridView.AllowUserToAddRows = false;
            this.StatisticsDataGridView.AllowUserToDeleteRows = false;
            this.StatisticsDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StatisticsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.StatisticsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Statistics_DataGridHeader1,
            this.Statistics_DataGridHeader2});
            this.StatisticsDataGridView.Location = new System.Drawing.Point(29, 177);
            this.StatisticsDataGridView.Name = "StatisticsDataGridView";
            this.StatisticsDataGridView.ReadOnly = true;
            this.StatisticsDataGridView.RowHeadersVisible = false;
            this.StatisticsDataGridView.RowTemplate.Height = 21;
            this.StatisticsDataGridView.Size = new System.Drawing.Size(610, 246);
            this.StatisticsDataGridView.TabIndex = 2;
            // 
            // Statistics_DataGridHeader1
            // 
            this.Statistics_DataGridHeader1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Statistics_DataGridHeader1.HeaderText = "header1";
            this.Statistics_DataGridHeader1.Name = "Statistics_DataGridHeader1";
            this.Statistics_DataGridHeader1.ReadOnly = true;
            // 
            // Statistics_DataGridHeader2
            // 
            this.Statistics_DataGridHeader2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Statistics_DataGridHeader2.HeaderText = "header2";
            this.Statistics_DataGridHeader2.Name = "Statistics_DataGridHeader2";
            this.Statistics_DataGridHeader2.ReadOnly = true;
            // 
            // Statistics_SearchKindLabel
            // 
            this.Statistics_SearchKindLabel.AutoSize = true;
            this.Statistics_SearchKindLabel.Location = new System.Drawing.Point(27, 12);
            this.Statistics_SearchKindLabel.Name = "Statistics_SearchKindLabel";
            this.Statistics_SearchKindLabel.Size = new System.Drawing.Size(35, 12);
            this.Statistics_SearchKindLabel.TabIndex = 3;
            this.Statistics_SearchKindLabel.Text = "label1";
            // 
            // Statistics_SearchKindValueLabel
            // 
            this.Statistics_SearchKindValueLabel.AutoSize = true;
            this.Statistics_SearchKindValueLabel.Location = new System.Drawing.Point(46, 34);
            this.Statistics_SearchKindValueLabel.Name = "Statistics_SearchKindValueLabel";
            this.Statistics_SearchKindValueLabel.Size = new System.Drawing.Size(35, 12);
            this.Statistics_SearchKindValueLabel.TabIndex = 4;
            this.Statistics_SearchKindValueLabel.Text = "label2";
            // 
            // Statistics_SearchObjectLabel
            // 
            this.Statistics_SearchObjectLabel.AutoSize = true;
            this.Statistics_SearchObjectLabel.Location = new System.Drawing.Point(27, 61);
            this.Statistics_SearchObjectLabel.Name = "Statistics_SearchObjectLabel";
            this.Statistics_SearchObjectLabel.Size = new System.Drawing.Size(35, 12);
            this.Statistics_SearchObjectLabel.TabIndex = 5;
            this.Statistics_SearchObjectLabel.Text = "label3";
            // 
            // Statistics_SearchObjectValueLabel
            // 
            this.Statistics_SearchObjectValueLabel.AutoSize = true;
            this.Statistics_SearchObjectValueLabel.Location = new System.Drawing.Point(46, 83);
            this.Statistics_SearchObjectValueLabel.Name = "Statistics_SearchObjectValueLabel";
            this.Statistics_SearchObjectValueLabel.Size = new System.Drawing.Size(35, 12);
            this.Statistics_SearchObjectValueLabel.TabIndex = 6;
            this.Statistics_SearchObjectValueLabel.Text = "label4";
            // 
            // Statistics_SearchPeriodLabel
            // 
            this.Statistics_SearchPeriodLabel.AutoSize = true;
            this.Statistics_SearchPeriodLabel.Location = new System.Drawing.Point(27, 112);
            this.Statistics_SearchPeriodLabel.Name = "Statistics_SearchPeriodLabel";
            this.Statistics_SearchPeriodLabel.Size = new System.Drawing.Size(35, 12);
            this.Statistics_SearchPeriodLabel.TabIndex = 7;
            this.Statistics_SearchPeriodLabel.Text = "label5";
            // 
            // Statistics_SearchPeriodValueLabel
            // 
            this.Statistics_SearchPeriodValueLabel.AutoSize = true;
            this.Statistics_SearchPeriodValueLabel.Location = new System.Drawing.Point(46, 134);
            this.Statistics_SearchPeriodValueLabel.Name = "Statistics_SearchPeriodValueLabel";
            this.Statistics_SearchPeriodValueLabel.Size = new System.Drawing.Size(35, 12);
            this.Statistics_SearchPeriodValueLabel.TabIndex = 8;
            this.Statistics_SearchPeriodValueLabel.Text = "label6";
            // 
            // Statistics_BackButton
            // 
            this.Statistics_BackButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Statistics_BackButton.AutoSize = true;
            this.Statistics_BackButton.Location = new System.Drawing.Point(455, 436);
            this.Statistics_BackButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.Statistics_BackButton.Name = "Statistics_BackButton";
            this.Statistics_BackButton.Size = new System.Drawing.Size(75, 23);
            this.Statistics_BackButton.TabIndex = 3;
            this.Statistics_BackButton.Text = "button3";
            this.Statistics_BackButton.UseVisualStyleBackColor = true;
            this.Statistics_BackButton.Click += new System.EventHandler(this.Statistics_BackButton_Click);
            // 
            // Statistics_CommentLabel
            // 
            this.Statistics_CommentLabel.AutoSize = true;
            this.Statistics_CommentLabel.Location = new System.Drawing.Point(27, 162);
            this.Statistics_CommentLabel.Name = "Statistics_CommentLabel";
            this.Statistics_CommentLabel.Size = new System.Drawing.Size(35, 12);
            this.Statistics_CommentLabel.TabIndex = 9;
            this.Statistics_CommentLabel.Text = "label7";
            // 
            // Statistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 471);
            this.Controls.Add(this.Statistics_CommentLabel);
            this.Controls.Add(this.Statistics_BackButton);
            this.Controls.Add(this.Statistics_SearchPeriodValueLabel);
            this.Controls.Add(this.Statistics_SearchPeriodLabel);
            this.Controls.Add(this.Statistics_SearchObjectValueLabel);
            this.Controls.Add(this.Statistics_SearchObjectLabel);
            this.Controls.Add(this.Statistics_SearchKindValueLabel);
            this.Controls.Add(this.Statistics_SearchKindLabel);
            this.Controls.Add(this.StatisticsDataGridView);
            this.Controls.Add(this.Statistics_CSVButton);
            this.Controls.Add(this.Statistics_GraphButton);
            this.MinimumSize = new System.Drawing.Size(680, 510);
            this.Name = "Statistics";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Statistics_Load);
            ((System.ComponentModel.ISupportInitialize)(this.StatisticsDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Nothing in InitializeComponent assigns it, so it can stay null; Dispose checks for null
        /// before using it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button Statistics_GraphButton;
        private System.Windows.Forms.Button Statistics_CSVButton;
        private System.Windows.Forms.DataGridView StatisticsDataGridView;
        private System.Windows.Forms.Label Statistics_SearchKindLabel;
        private System.Windows.Forms.Label Statistics_SearchKindValueLabel;
        private System.Windows.Forms.Label Statistics_SearchObjectLabel;
        private System.Windows.Forms.Label Statistics_SearchObjectValueLabel;
        private System.Windows.Forms.Label Statistics_SearchPeriodLabel;
        private System.Windows.Forms.Label Statistics_SearchPeriodValueLabel;
        private System.Windows.Forms.Button Statistics_BackButton;
        private System.Windows.Forms.Label Statistics_CommentLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn Statistics_DataGridHeader1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Statistics_DataGridHeader2;
    }
}
