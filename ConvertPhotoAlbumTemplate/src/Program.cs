/*
 * Splits a workbook in the user's roaming application data folder into one workbook per layout
 * sheet, then deletes the source. Sheet names come from ExcelUtility. Names starting with "Cover_"
 * (case-insensitive) form the cover list. The rest, minus four named layouts, are each written to
 * their own file in a second folder, and each write is given the full cover list. Any exception
 * ends the run silently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Utility;

namespace ConvertPhotoAlbumTemplate
{
    class Program
    {
        static void Main(string[] args)
        {
            //! Check Exception
            try
            {
                //! First
                {
                    Console.WriteLine("アプリケーション構成中です。");
                    Console.WriteLine("しばらくお待ちください。");
                }

                //! Base template path
                string base_tmpl_path = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData );
                                                       // The path is joined with a literal backslash rather
                                                       // than Path.Combine, so it relies on Windows
                                                       // separators.
                                                       base_tmpl_path += @"\SII\TerioCloudClient"; 

                //! Excel file path
                string base_excel_path = Path.Combine( base_tmpl_path, "data.xlsx" );
                // With no source workbook, nothing is created or deleted, so a rerun after a
                // successful run does nothing.
                if(File.Exists(base_excel_path))
                {
                    //! Get all sheet name
                    List<string> list = new List<string>();
                    // ExcelUtility fills the list through the ref argument.
                    ExcelUtility.GetSheetName( base_excel_path, ref list );

                    //! Filter template
                    List<string> tmpl_list = list.FindAll( x => 
                        (!x.StartsWith("Cover_", true,null)) && 
                        ( string.Compare( x, "Vertical3Left", true ) != 0 ) &&
                        ( string.Compare( x, "Vertical3Right", true ) != 0 ) &&
                        ( string.Compare( x, "Vertical6Up", true ) != 0 ) &&
                        ( string.Compare( x, "Horizontal8Up", true ) != 0 )
                    );
                    
                    //! Filter cover template
                    List<string> cover_list = list.FindAll( x => (x.StartsWith("Cover_", true,null)) );

                    if(tmpl_list != null)
                    {
                        //! Create base template directory
                        string tmpl_path = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData );
                                                        tmpl_path += @"\SII\PhotoAlbumTemplate";
                        if(!Directory.Exists(tmpl_path))
                        {
                            Directory.CreateDirectory(tmpl_path);
                        }

                        //! Create Template
                        foreach(string sheetname in tmpl_list)
                        {
                            // A sheet named "Square4", for example, becomes "Square4.xlsx" in the
                            // PhotoAlbumTemplate folder.
                            string excelpath = Path.Combine( tmpl_path, string.Concat( sheetname, ".xlsx" ) );
                            ExcelUtility.CreateBook( base_excel_path, excelpath, sheetname, cover_list );
                        }
                    }
                    // This runs only after every sheet is written; an exception before it leaves
                    // data.xlsx in place.
                    File.Delete(base_excel_path);
                }
            }
            catch
            {}
        }
    }
}
