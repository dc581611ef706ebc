// Stand-in for Microsoft.Office.Interop.Excel, which is not served and drives the Excel program
// itself. It holds only what the CSV export calls: a workbook is a file that, once the
// application is made visible, opens in the program the system associates with it.
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private bool visible;

        public Workbooks Workbooks { get; } = new Workbooks();

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                if (value && !visible)
                {
                    foreach (var workbook in Workbooks.Opened)
                    {
                        Process.Start(workbook.FullName);
                    }
                }
                visible = value;
            }
        }

        /// <summary>
        /// Closes the workbooks; none of them is opened any more.
        /// </summary>
        public void Quit()
        {
            Workbooks.Opened.Clear();
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Opened = new List<Workbook>();

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            var workbook = new Workbook(Filename);
            Opened.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        public Workbook(string fullName)
        {
            FullName = fullName;
            Worksheets = new Sheets();
        }

        public string FullName { get; }

        public Sheets Worksheets { get; }
    }

    /// <summary>
    /// A text file holds one sheet, so every index gives it.
    /// </summary>
    public class Sheets
    {
        private readonly Worksheet sheet = new Worksheet();

        public object this[object index] => sheet;
    }

    public class Worksheet
    {
        public Range Columns { get; } = new Range();
    }

    public class Range
    {
        /// <summary>
        /// A CSV file keeps no column widths, so the program that opens it sizes its columns.
        /// </summary>
        public object AutoFit()
        {
            return true;
        }
    }
}
