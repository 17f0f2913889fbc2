/*
 * Lets a WCF client read and change the Excel workbook that is active in the add-in. It can list
 * the workbook's sheets, pivot tables and slicer caches, read a slicer's item captions, set which
 * slicer items are visible, and return a pivot table's cells as delimited text rows. Each
 * operation first reports its call through DisplayInfoHandler and then works through
 * Globals.ThisAddIn.Application.ActiveWorkbook. Any exception is caught and its message is sent to
 * DisplayErrorHandler. The method then returns whatever it has gathered so far, or false. Both
 * handler fields must be assigned before any operation runs, because they are invoked without a
 * null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace PivotTableSvcAddIn
{
    /// <summary>
    /// One MyService instance serves every call, one call at a time, so the handler fields assigned
    /// on it apply to all requests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class MyService : IMyService
    {

        /// <summary>
        /// Plain delegate fields rather than events, so the hosting code assigns one target to
        /// each.
        /// </summary>
        public delegate void DisplayDelegate(string msg);
        public DisplayDelegate DisplayInfoHandler;
        public DisplayDelegate DisplayErrorHandler;

        /// <summary>
        /// Test function
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string ExcelTest(string name)
        {
            DisplayInfoHandler("ExcelTest/" + name);

            // Sends a fixed string to the error handler too, so a single test call reaches both
            // handlers.
            DisplayErrorHandler(",,,");

            return "Hello " + name;

        }

        /// <summary>
        /// Return a list of slicers and pivotables on the active workbook
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public List<String> ExcelInfo(string name)
        {
            List<String> info = new List<string>();

            DisplayInfoHandler("ExcelInfo/" + name);

            info.Add("Excel Workbook Info..." + DateTime.Now.ToString());

            try
            {
                info.Add("Book = " + Globals.ThisAddIn.Application.ActiveWorkbook.Name);

                // Excel collections are 1-based, so indexes run from 1 up to and including Count.
                for (int w = 1; w <= Globals.ThisAddIn.Application.ActiveWorkbook.Sheets.Count; w++)
                {
                    info.Add("Sheet = " + Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[w].Name);

                    int c = 1;
                    // Count is re-read on every pass, so this loop behaves like the for loops
                    // around it.
                    while (Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[w].PivotTables.Count >= c)
                    {
                        info.Add(" ... PivotTable = " + Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[w].PivotTables[c].Name);
                        c++;
                    }
                }


                // Slicer caches are listed after all sheets. A pivot table can appear again here,
                // once under each slicer it is connected to.
                for (int w = 1; w <= Globals.ThisAddIn.Application.ActiveWorkbook.SlicerCaches.Count; w++)
                {
                    info.Add("Slicer = " + Globals.ThisAddIn.Application.ActiveWorkbook.SlicerCaches[w].Name);

                    for (int x = 1; x <= Globals.ThisAddIn.Application.ActiveWorkbook.SlicerCaches[w].PivotTables.Count; x++)
                        info.Add(" ... PivotTable = " + Globals.ThisAddIn.Application.ActiveWorkbook.SlicerCaches[w].PivotTables[x].Name);
                }
            }
            catch (Exception e)
            {
                // Lines added before the failure are still returned, so a caller may get a partial
                // listing.
                DisplayErrorHandler("ExcelInfo/" + e.Message);
            }

            return info;

        }

        /// <summary>
        /// Return the items in a slicer
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public List<String> GetSlicerItems(string name)
        {
            List<String> captions = new List<string>();

            DisplayInfoHandler("GetSlicerItems/" + name);

            try
            {
                // Only the first cache level is read. An unknown slicer name throws, which leads
                // to an empty list and an error message.
                for (int v = 1; v <= Globals.ThisAddIn.Application.ActiveWorkbook.SlicerCaches[name].SlicerCacheLevels[1].SlicerItems.Count; v++)
                {
                    captions.Add(Globals.ThisAddIn.Application.ActiveWorkbook.SlicerCaches[name].SlicerCacheLevels[1].SlicerItems[v].Caption);
                }
            }
            catch (Exception e)
            {
                DisplayErrorHandler("GetSlicerItems/" + e.Message);
            }

            return captions;

        }

        /// <summary>
        /// Set the active filter for a slicer
        /// </summary>
        /// <param name="name"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public Boolean SetSlicerFilter(string name, string filter)
        {
            Boolean ret = true;

            DisplayInfoHandler("SetSlicerFilter/" + name + "/" + filter);

            try
            {
                // An empty filter removes the manual filter, so the slicer shows all of its items
                // again.
                if (filter == "")
                {
                    Globals.ThisAddIn.Application.ActiveWorkbook.SlicerCaches[name].ClearManualFilter();
                }
                else
                {
                    // add delimiters to both sides of filter = ~filter~
                    // then for each item find ~item~ in filter - if yes add to list

                    List<string> names = new List<string>();

                    // Example: filter "East~West" becomes "~East~West~". Caption "East" matches as
                    // "~East~", but "Eas" does not match as "~Eas~", so partial words are not
                    // selected.
                    string delimitedFilter = "~" + filter + "~";

                    for (int v = 1; v <= Globals.ThisAddIn.Application.ActiveWorkbook.SlicerCaches[name].SlicerCacheLevels[1].SlicerItems.Count; v++)
                    {
                        string itemfilter = "~" + Globals.ThisAddIn.Application.ActiveWorkbook.SlicerCaches[name].SlicerCacheLevels[1].SlicerItems[v].Caption + "~";
                        if (delimitedFilter.Contains(itemfilter))
                        {
                            // Matching uses the caption, but the list stores the item's Name,
                            // because that is what VisibleSlicerItemsList is given.
                            names.Add(Globals.ThisAddIn.Application.ActiveWorkbook.SlicerCaches[name].SlicerCacheLevels[1].SlicerItems[v].Name);
                        }

                    }

                   // If no caption matches, an empty array is assigned. If Excel rejects the
                   // assignment, the catch block returns false.
                   Globals.ThisAddIn.Application.ActiveWorkbook.SlicerCaches[name].VisibleSlicerItemsList = names.ToArray();

                }
            }
            catch (Exception e)
            {
                DisplayErrorHandler("SetSlicerFilter/" + e.Message);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Return the rows/columns of a pivot table
        /// </summary>
        /// <param name="sheetname"></param>
        /// <param name="tablename"></param>
        /// <param name="delimiter"></param>
        /// <returns></returns>
        public List<String> GetPivotTable(string sheetname, string tablename, string delimiter)
        {
            List<String> rows = new List<string>();

            DisplayInfoHandler("GetPivotTable/" + sheetname + "/" + tablename);

            try
            {
                // TableRange1 is the pivot table's body without page fields. Its address is then
                // resolved as a range on the named sheet.
                var address = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[sheetname].PivotTables[tablename].TableRange1.Address;
                var prange = Globals.ThisAddIn.Application.ActiveWorkbook.Sheets[sheetname].Range(address);
                foreach(var prow in prange.Rows)
                {
                    string row = "";
                    bool first = true;
                    foreach(var cell in prow.Columns)
                    {
                        // Text gives each cell's displayed, formatted value. With cells "Region",
                        // "1,200" and delimiter "|", the row becomes "Region|1,200". The first
                        // flag keeps a delimiter from leading the row.
                        row += ((first) ? "" : delimiter) + cell.Text;
                        first = false;
                    }
                    rows.Add(row);
                }
            }
            catch (Exception e)
            {
                DisplayErrorHandler("GetPivotTable/" + e.Message);
            }

            return rows;
        }
    }
}
