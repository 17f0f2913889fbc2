// Stands in for Excel: opens a small workbook in the Excel stand-in, loads the add-in as Excel does, and for
// each line typed clicks the ribbon button with that label (URL, Start, Stop), then prints what the host shows.
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using PivotTableSvcAddIn;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Builds two sheets whose pivot tables cover their filled cells, a Notes sheet with no
        /// pivot table, and two slicer caches. Slicer_Region feeds both pivot tables and
        /// Slicer_Year feeds only SalesByRegion. The subject string is stored unchanged in
        /// Workbook.Subject.
        /// </summary>
        public static Workbook OpenWorkbook(string subject)
        {
            var book = new Workbook { Name = "Book1.xlsx", Subject = subject };
            var sales = AddSheet(book, "Sales", "SalesByRegion", "Region,Sales", "East,100", "North East,80", "West,120", "Grand Total,300");
            var costs = AddSheet(book, "Costs", "CostsByRegion", "Region,Costs", "East,60", "North East,50", "West,70", "Grand Total,180");
            book.Sheets.Add(new Worksheet { Name = "Notes" });
            book.SlicerCaches.Add(Slicer("Slicer_Region", "Region", new[] { sales, costs }, "East", "North East", "West"));
            book.SlicerCaches.Add(Slicer("Slicer_Year", "Year", new[] { sales }, "2025", "2026"));
            return book;
        }

        /// <summary>
        /// Each row string becomes one row of cells by splitting at commas. The pivot table spans
        /// columns A and B of every row given, so five rows give the range A1:B5. The pivot table
        /// is returned so that a slicer cache can be linked to it.
        /// </summary>
        static PivotTable AddSheet(Workbook book, string name, string table, params string[] rows)
        {
            var sheet = new Worksheet { Name = name };
            sheet.Cells.AddRange(rows.Select(row => row.Split(',')));
            var pivot = new PivotTable { Name = table, TableRange1 = sheet.Range("A1:B" + rows.Length) };
            sheet.PivotTables.Add(pivot);
            book.Sheets.Add(sheet);
            return pivot;
        }

        static SlicerCache Slicer(string name, string field, PivotTable[] tables, params string[] captions)
        {
            var level = new SlicerCacheLevel { Name = field };
            // Item names take the form [field].&[caption], for example [Region].&[East].
            // VisibleSlicerItemsList reports these names, not the captions.
            level.SlicerItems.AddRange(captions.Select(caption => new SlicerItem { Name = "[" + field + "].&[" + caption + "]", Caption = caption }));
            var cache = new SlicerCache { Name = name };
            cache.SlicerCacheLevels.Add(level);
            cache.PivotTables.AddRange(tables);
            return cache;
        }

        public static void Main(string[] args)
        {
            // With no argument the subject is an empty string.
            var excel = new Application { ActiveWorkbook = OpenWorkbook(args.Length > 0 ? args[0] : "") };
            var ribbon = new ThisAddIn(excel).CreateRibbonObjects();
            var controls = ribbon.Tabs.SelectMany(tab => tab.Groups).SelectMany(group => group.Items).ToList();
            for (string line; (line = Console.ReadLine()) != null;)
            {
                // The typed line is trimmed and must equal a button label exactly. A line that
                // matches no label clicks nothing, and a disabled button ignores the click, yet
                // the state is printed either way.
                foreach (var button in controls.OfType<RibbonButton>().Where(button => button.Label == line.Trim()))
                    button.PerformClick();
                foreach (var control in controls)
                    Console.WriteLine(control.Label + (control is RibbonEditBox box ? " " + box.Text : ""));
                // A slicer with no filter set lists every item name of its level.
                foreach (var slicer in excel.ActiveWorkbook.SlicerCaches)
                    Console.WriteLine(slicer.Name + ": " + string.Join(", ", slicer.VisibleSlicerItemsList));
                Console.WriteLine("Subject: " + excel.ActiveWorkbook.Subject);
            }
        }
    }
}
