// Stand-in for Excel's object model, the add-in's host, which no registry serves: a workbook that the
// host lays out in memory. A pivot table is a named range of cells that the host filled; nothing is computed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Named
    {
        public string Name { get; set; }
    }

    public class Items<T> : List<T> where T : Named
    {
        public new T this[int index] => base[index - 1];

        /// <summary>
        /// An unknown name throws ArgumentException in this stub, whereas Excel's interop
        /// collections throw a COMException with the message "Invalid index.", so a catch for
        /// COMException alone would not see it here.
        /// </summary>
        public T this[string name] => Find(item => item.Name == name) ?? throw new ArgumentException("Invalid index: " + name);
    }

    public class Application
    {
        public Workbook ActiveWorkbook { get; set; }
    }

    public class Workbook : Named
    {
        public string Subject { get; set; } = "";
        public Items<Worksheet> Sheets { get; } = new Items<Worksheet>();
        public Items<SlicerCache> SlicerCaches { get; } = new Items<SlicerCache>();
    }

    public class Worksheet : Named
    {
        public List<string[]> Cells { get; } = new List<string[]>();
        public Items<PivotTable> PivotTables { get; } = new Items<PivotTable>();

        public Range Range(string address)
        {
            var corners = address.Replace("$", "").Split(':').Select(Cell).ToArray();
            return new Range(this, corners[0][0], corners[0][1], corners.Last()[0], corners.Last()[1]);
        }

        static int[] Cell(string address)
        {
            int letters = address.TakeWhile(char.IsLetter).Count();
            return new[] { int.Parse(address.Substring(letters)), address.Take(letters).Aggregate(0, (column, letter) => column * 26 + char.ToUpper(letter) - 'A' + 1) };
        }
    }

    public class Range
    {
        readonly Worksheet sheet;
        readonly int top, left, bottom, right;

        public Range(Worksheet sheet, int top, int left, int bottom, int right)
        {
            this.sheet = sheet; this.top = top; this.left = left; this.bottom = bottom; this.right = right;
        }

        public string Address => "$" + Column(left) + "$" + top + ":$" + Column(right) + "$" + bottom;
        public IEnumerable<Range> Rows => Enumerable.Range(top, bottom - top + 1).Select(row => new Range(sheet, row, left, row, right));
        public IEnumerable<Range> Columns => Enumerable.Range(left, right - left + 1).Select(column => new Range(sheet, top, column, bottom, column));
        public string Text => top <= sheet.Cells.Count && left <= sheet.Cells[top - 1].Length ? sheet.Cells[top - 1][left - 1] : "";

        static string Column(int number) => number == 0 ? "" : Column((number - 1) / 26) + (char)('A' + (number - 1) % 26);
    }

    public class PivotTable : Named
    {
        public Range TableRange1 { get; set; }
    }

    public class SlicerItem : Named
    {
        public string Caption { get; set; }
    }

    public class SlicerCacheLevel : Named
    {
        public Items<SlicerItem> SlicerItems { get; } = new Items<SlicerItem>();
    }

    public class SlicerCache : Named
    {
        string[] visible;

        public Items<PivotTable> PivotTables { get; } = new Items<PivotTable>();
        public Items<SlicerCacheLevel> SlicerCacheLevels { get; } = new Items<SlicerCacheLevel>();

        public string[] VisibleSlicerItemsList
        {
            get => visible ?? SlicerCacheLevels[1].SlicerItems.Select(item => item.Name).ToArray();
            set => visible = value;
        }

        public void ClearManualFilter() => visible = null;
    }
}
