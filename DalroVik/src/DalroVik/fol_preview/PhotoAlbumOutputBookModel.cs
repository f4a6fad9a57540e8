/*
 * Extends PhotoAlbumOutputData so it can choose an album layout by form name and render every page
 * of a file into the inherited image table. SetPhotoAlbumObj finds the form name in the format
 * table by primary key and loads the matching layout at the given dpi. CreateFormatImage asks the
 * book model for all page bitmaps and stores them as rows numbered from 1, recording the lowest
 * and highest page numbers.
 */
using PhotoAlbum;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DalroVik.fol_preview
{
    public class PhotoAlbumOutputBookModel : PhotoAlbumOutputData
    {
        public bool OutputTamperDetectionMessage { get; set; }

        public PhotoAlbumOutputBookModel()
            : base()
        {
        }

        public override bool SetPhotoAlbumObj(String formName, float dpi)
        {
             System.Data.DataRow row
                = PhotoAlbumFormatManagementBook.Instance.photoAlbumFormatTable.Rows.Find(formName);
             if (row != null)
             {
                photoAlbumObj
                    = PhotoAlbumBookModel.Instance.GetPhotoAlbumObj((String)row["FileName"], dpi);
            }
            // If the form name is not found, photoAlbumObj keeps its previous value, so this
            // returns false only when that value is still null.
            if (photoAlbumObj == null)
            {
                return false;
            }

            return true;
        }

        public virtual bool CreateFormatImage(String file)
        {
            SortedList<int, System.Drawing.Bitmap> bitmapList = new SortedList<int, System.Drawing.Bitmap>();
            ClearPhotoAlbumImageTable();

            int pageNo = 1;
            // Starting values for the min/max scan; when no pages are produced they stay at
            // MaxValue and 0.
            pageMin = Int32.MaxValue;
            pageMax = 0;
            if (PhotoAlbumBookModel.Instance.CreateImageAllPage(file, ref bitmapList))
            {
                foreach (KeyValuePair<int, Bitmap> bitmap in bitmapList)
                {
                    System.Data.DataRow dataRow
                        = photoAlbumImageTable.NewRow();
                    // Pages are renumbered 1, 2, 3 in the sorted list's key order, whatever keys
                    // it held.
                    dataRow[PhotoAlbumImageTablePageNo] = pageNo;
                    dataRow[PhotoAlbumImageTableImage] = bitmap.Value;
                    photoAlbumImageTable.Rows.Add(dataRow);
                    if (pageNo < pageMin)
                    {
                        pageMin = pageNo;
                    }
                    if (pageNo > pageMax)
                    {
                        pageMax = pageNo;
                    }
                    pageNo++;
                }
            }
            photoAlbumImageTable.AcceptChanges();

            // Returns true even when rendering fails and the table stays empty.
            return true;
        }
    }
}
