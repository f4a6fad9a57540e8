/*
 * Holds the settings for filtering photos by photographer, shooting date, colour and comment, and
 * builds the list of people who wrote on the current page. CreateEditerList reads the page's
 * blocks from the XML file named by PdfViewData and collects each distinct author. It then looks
 * each author up in userList and sectionList to fill in names and sections, so those lists must be
 * assigned beforehand for anything beyond the raw ids to appear. ClearFilter turns the filters off
 * but does not touch their modes or dates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Imaging;
using DWORD = System.UInt32;
using System.Runtime.Remoting.Contexts;
using BelvoZo;
using Utility;
using TCWebAPI;

namespace DalroVik.fol_preview
{
    /// <summary>
    /// フォトアルバム写真抽出データクラス
    /// </summary>
    public class PhotoAlbumPhotoFilterData
    {
        /// <summary>
        /// 写真撮影者抽出が使用可能か
        /// </summary>
        public bool PhotographerFilterEnable { get; set; }

        /// <summary>
        /// 写真撮影者選択用フォーム 戻り値
        /// </summary>
        public List<String> FilterUserID = new List<String>();

        /// <summary>
        /// 写真撮影者選択用フォーム 戻り値
        /// </summary>
        public List<String> FilterUserName = new List<String>();

        /// <summary>
        /// 写真撮影者選択用フォーム 戻り値
        /// </summary>
        public Dictionary<String, string> FilterUser = new Dictionary<string, string>();

        /// <summary>
        /// ユーザー情報
        /// </summary>
        public List<TerioUser> userList;

        /// <summary>
        /// セクション情報
        /// </summary>
        public List<TerioSection> sectionList;

        /// <summary>
        /// 撮影者リスト作成
        /// </summary>
        public List<EditerInfo> editerList = new List<EditerInfo>();

        /// <summary>
        /// 写真撮影者絞込みモード
        /// </summary>
        public PhotographerFilterMode FilterMode { get; set; }

        /// <summary>
        /// 撮影日付の抽出が使用可能か
        /// </summary>
        public bool PhotoDateFilterEnable { get; set; }

        /// <summary>
        /// 開始日
        /// </summary>
        public bool PhotoDateStartEnable { get; set; }

        /// <summary>
        /// 開始日
        /// </summary>
        public DateTime PhotoDateStart { get; set; }

        /// <summary>
        /// 終了日
        /// </summary>
        public bool PhotoDateEndEnable { get; set; }

        /// <summary>
        /// 終了日
        /// </summary>
        public DateTime PhotoDateEnd { get; set; }

        /// <summary>
        /// 色情報
        /// </summary>
        public List<ColorInfo> photoColorList = new List<ColorInfo>();

        /// <summary>
        /// コメントの抽出が使用可能か
        /// </summary>
        public bool PhotoTypeFilterEnable { get; set; }

        /// <summary>
        /// 書き込み種別絞込みモード
        /// </summary>
        public PhotoTypeFilterMode PhotoTypeFilterMode { get; set; }

        /// <summary>
        /// コメント情報
        /// </summary>
        public List<string> commentFilterList = new List<string>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PhotoAlbumPhotoFilterData()
        {
            // Every filter starts disabled; the photographer mode defaults to Oneself and the type
            // mode to SphereImage.
            this.PhotographerFilterEnable = false;
            this.FilterMode = PhotographerFilterMode.Oneself;
            this.PhotoDateFilterEnable = false;
            this.PhotoDateStartEnable = false;
            // Both dates default to the moment of construction, time of day included, not to
            // midnight.
            this.PhotoDateStart = DateTime.Now;
            this.PhotoDateEndEnable = false;
            this.PhotoDateEnd = DateTime.Now;

            this.PhotoTypeFilterEnable = false;
            this.PhotoTypeFilterMode = PhotoTypeFilterMode.SphereImage;
        }

        /// <summary>
        /// ユーザーIDリスト初期化
        /// </summary>
        public bool CreateEditerList()
        {
            // Returns false if anything throws, such as a missing file, malformed XML or a block
            // with no author attribute; editerList then keeps whatever entries were collected
            // before the failure.
            bool ret = true;

            try
            {
                // Clearing first means each call rebuilds the list for the current PdfViewData
                // page rather than adding to earlier results.
                this.editerList.Clear();

                XmlDocument doc = new XmlDocument();
                doc.Load(PdfViewData.Instance.XmlName);

                foreach(XmlNode node in doc.DocumentElement.SelectNodes("mark/page"))
                {
                    int i = 0; ;
                    try
                    {
                        // A missing or non-numeric no attribute leaves i at 0, so such a page is
                        // matched only when PageNo is 0.
                        i = int.Parse(node.Attributes["no"].InnerText);
                    }
                    catch { }

                    if (PdfViewData.Instance.PageNo == i)
                    {
                        foreach (XmlNode child in node.SelectNodes("block"))
                        {
                            // A block is skipped only when deleteFlg is exactly "1"; a missing
                            // attribute counts as not deleted.
                            XmlAttribute a = child.Attributes["deleteFlg"];
                            if (a != null && "1" == child.Attributes["deleteFlg"].Value)
                            {
                                continue;
                            }

                            var id = child.Attributes["author"].InnerText;
                            // Each author id is added once, in first-seen order: blocks by A, B, A
                            // give two entries, A then B.
                            if (this.editerList.Find(x => x.AccountId == id) == null)
                            {
                                EditerInfo editer = new EditerInfo();
                                editer.AccountId = id;
                                this.editerList.Add(editer);
                            }
                        }
                    }
                }

                foreach(EditerInfo editer in this.editerList)
                {
                    // The account id serves as the name when userList is null or has no matching
                    // Id; SectionId is set only on a match.
                    editer.Name = editer.AccountId;
                    if (userList != null)
                    {
                        TerioUser user = userList.Find(x => x.Id == editer.AccountId);
                        if (user != null)
                        {
                            editer.Name = user.Name;
                            editer.SectionId = user.SectionID;
                        }
                    }

                    // SectionName is reset to empty and stays empty unless sectionList holds the
                    // editor's SectionId.
                    editer.SectionName = "";
                    if (sectionList != null)
                    {
                        TerioSection section = sectionList.Find(x => x.Id == editer.SectionId);
                        if (section != null)
                        {
                            editer.SectionName = section.Name;
                        }
                    }

                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 絞込み項目をすべてクリアする
        /// </summary>
        public void ClearFilter()
        {
            // Only the enable flags and the colour and comment lists are reset; FilterMode,
            // PhotoTypeFilterMode, both dates, editerList and the selected-user collections keep
            // their values.
            this.PhotographerFilterEnable = false;
            this.PhotoDateFilterEnable = false;
            this.PhotoDateStartEnable = false;
            this.PhotoDateEndEnable = false;
            this.PhotoTypeFilterEnable = false;
            this.photoColorList.Clear();
            this.commentFilterList.Clear();
        }

    }
}
