/*
 * Holds one sheet's keywords and checks them: numbered Index values must run without gaps, and no
 * keyword's cell range may pass the PageEnd keyword's cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PhotoAlbum
{
	[DataContract]
	public class SheetAnalysisResultBook : SheetAnalysisResult
	{
		[DataMember]
		public List<PhotoAlbumKeywordInfo> keywordList = new List<PhotoAlbumKeywordInfo>(); // シート内キーワード一覧
		[DataMember]
		public List<PhotoAlbumKeywordInfo> duplicationKeywordList = new List<PhotoAlbumKeywordInfo>(); // 写真帳キーワード重複一覧

		/// <summary>
		/// Sorts keywordList in place, Index 0 first and then ascending, and returns the last
		/// Index, so {3,0,1} gives 3. An empty list makes the index access throw.
		/// </summary>
		public int GetIndexMax()
		{
			keywordList.Sort(delegate(PhotoAlbumKeywordInfo x, PhotoAlbumKeywordInfo y)
			{
				if (x.Index == 0 && y.Index == 0) return 0;
				if (x.Index == 0) return -1;
				if (y.Index == 0) return 1;
				if (x.Index == y.Index) return 0;
				return x.Index < y.Index ? -1 : 1;
			});
			return keywordList[keywordList.Count-1].Index;
		}

		/// <summary>
		/// Returns the first Index in 1..max-1 that no keyword has, or 0 if none is missing;
		/// {1,2,4} gives 3.
		/// </summary>
		public int CheckIndex()
		{
			int errorIndex = 0;
			int max = GetIndexMax();
			for (int i = 1; i < max; i++)
			{
				if (keywordList.Find(delegate(PhotoAlbumKeywordInfo item){
						return item.Index == i;
					}) == null)
				{
					errorIndex = i;
					break;
				}
			}
			return errorIndex;
		}

		public PhotoAlbumKeywordInfo CheckPos()
		{
			PhotoAlbumKeywordInfo ret = null;
			
			PhotoAlbumKeywordInfo pageEnd = keywordList.Find(delegate(PhotoAlbumKeywordInfo x) { return x.Keyword == "PageEnd"; });
			if (pageEnd != null)
			{
				foreach(PhotoAlbumKeywordInfo item in keywordList)
				{
					// Last column and row the keyword covers; column 5 with width 3 ends at 7,
					// which is returned if PageEnd sits in column 6.
					int columRight = item.ColumnIndex + item.ColumnWidth - 1;
					int rowBottom = item.RowIndex + item.RowHeight - 1;
					if (columRight > pageEnd.ColumnIndex || rowBottom > pageEnd.RowIndex)
					{
						ret = item;
						break;
					}
				}
			}

			return ret;
		}
	}
}
