/*
 * Looks up photo sizes through the admin API's getPhotoSize call, sending file IDs as indexed
 * fil_id[n] parameters to api/api_get_photo_size.php. The public single-file GetPhotoSize sends
 * one ID and, when RetCode is 0, hands the raw response to the private overload, which picks a
 * photo_size value from the returned rows. GetPhotoSizeMulti sends every ID in the list and adds
 * up photo_size across all returned rows. In both paths, XML that cannot be parsed sets ErrorCode
 * to -2006.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Xml.Linq;

namespace TCWebAPI
{
    using _TCWA = TCWebAPI.WebApi;

    //-----------------------------------------------
    //プロジェクト情報関係
    //-----------------------------------------------
    public partial class WebApi
    {

        ///////////////////////////////////////////////////////////////////
        ///
        ///		GetPhotoSize()
        ///
        ///////////////////////////////////////////////////////////////////
        public WebApiRetern GetPhotoSize(
           string fileId,
           ref string photoSize
        )
        {
            NameValueCollection param = new NameValueCollection();
            string resStr = null;

            // パラメータ設定
            param.Clear();
            param.Add("method", "getPhotoSize");

            // Only index 0 is sent, so the server is asked about exactly one file.
            param.Add("fil_id[0]", fileId);

            WebApiRetern result = null;

            // リクエストを送信する
            try
            {
                // Any exception from the call or from parsing is swallowed here, so if
                // AdminApiCall itself throws, result stays null and the caller receives null.
                result = this.AdminApiCall(param, "api/api_get_photo_size.php", ref resStr);

                if (result.RetCode == 0)
                {
                    // The private overload only runs when RetCode is 0. On any other code
                    // photoSize keeps the value the caller passed in.
                    this.GetPhotoSize(resStr, ref result, ref photoSize);
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// 選択中のフォルダを含む、複数ファイルの写真集サイズ合計取得機能
        /// </summary>
        /// <param name="fileList"></param>
        /// <param name="allPhotoSize"></param>
        /// <returns></returns>
        public WebApiRetern GetPhotoSizeMulti(
            List<TerioServiceFile> fileList,
            ref long allPhotoSize)
        {
            NameValueCollection param = new NameValueCollection();
            string resStr = null;

            // パラメータ設定
            param.Clear();
            param.Add("method", "getPhotoSize");

            // The IDs are numbered from 0 in list order, e.g. three files give fil_id[0],
            // fil_id[1] and fil_id[2]. An empty list sends only the method name.
            for (int i = 0; i < fileList.Count(); i++)
            {
                param.Add("fil_id[" + i.ToString() + "]", fileList[i].ID.ToString());
            }

            // The total is reset before the request, so a failed call reports 0. A parse error
            // partway through leaves the sum of the rows read so far.
            allPhotoSize = 0;
            // リクエストを送信する
            WebApiRetern result = AdminApiCall(param, "api/api_get_photo_size.php", ref resStr);
            // AdminApiCall sits outside this try, so its exceptions reach the caller. Only XML and
            // number parsing failures are turned into -2006 here.
            try
            {
                if (result.NoError())
                {
                    // XMLからファイル一覧情報取得取得
                    XElement xml = XElement.Parse(resStr);
                    foreach (var row in xml.Elements("row"))
                    {
                        // Every row adds to the total, e.g. rows with 100 and 250 give 350. A row
                        // without photo_size, or with a non-numeric value, throws and lands in the
                        // catch.
                        allPhotoSize += Int64.Parse(row.Element("photo_size").Value);
                    }
                }
            }
            catch (Exception)
            {
                result.ErrorCode = -2006;
                return result;
            }

            return result;
        }

                  
        ///////////////////////////////////////////////////////////////////
        ///
        ///		GetPhotoSize()
        ///
        ///////////////////////////////////////////////////////////////////
        private void GetPhotoSize(
            string res,
            ref WebApiRetern result,
            ref string photoSize
        )
        {
            // The raw response is stored before parsing, so it stays available on result even when
            // parsing fails.
            result.XML = res;

            // XMLから取得
            try
            {
                XElement xml = XElement.Parse(res);

                // A row without a photo_size element gives null here. The string cast then yields
                // null, which fails TryParse below.
                var data = from q in xml.Elements("row")
                           select new { photoSize = q.Element("photo_size") };

                // ファイルリストが空の場合を考慮する
                if (data.Count() == 0)
                {
                    // With no rows at all, the size is reported as "0" and ErrorCode is left as
                    // the call set it.
                    photoSize = "0";
                    return;
                }
                result.WarningCount = 0;

                // ゴミがある可能性を考慮
                foreach (var photo_file in data)
                {
                    long outInt;
                    // The first value that parses as a long is taken. Rows that fail set ErrorCode
                    // 999 but do not stop the scan. A value above long range also fails. If no row
                    // parses, photoSize keeps its incoming value.
                    if (!long.TryParse((string)photo_file.photoSize, out outInt))
                    {
                        result.ErrorCode = 999;
                        continue;
                    }

                    // The original text is stored rather than outInt, so a value such as " 12"
                    // that TryParse accepts is passed on with its spaces. An earlier 999 stays set
                    // even after this success.
                    photoSize = (string)photo_file.photoSize;
                    break;
                }
            }
            catch (Exception)
            {
                // Malformed XML ends up here, and photoSize keeps whatever value it had.
                result.ErrorCode = -2006;
                return;
            }

            return;
        }


    }
}
