// Stand-ins for Word.Application, Excel.Application and Visio.InvisibleApp: the members that the
// print plugins call, on the files they open (see Document.cs for the page rule and printing).
// Word and Excel are found by their window class and caption, Visio by its window handle: each runs a
// placeholder process (Host.Window) that the plugin may kill when it is done.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ComHosts;

namespace Word
{
    [ProgId("Word.Application")]
    public class Application
    {
        internal string Printer = "";
        public object Caption { get { return m_caption; } set { m_caption = value.ToString(); Host.Window(m_caption, "OpusApp"); } }
        private string m_caption = "";
        public object Version { get { return "16.0"; } }
        public object DisplayAlerts { get; set; } = 0;
        public object FeatureInstall { get; set; } = 0;
        public object AutomationSecurity { get; set; } = 1;
        public object Options { get { return new object(); } }
        public object ActivePrinter { get { return Printer; } set { Printer = Host.Queue(value); } }
        public object Documents { get { return new Documents(this); } }
        /// <summary>
        /// Quit does nothing here, while Word's Quit ends the application. The placeholder process
        /// started by Caption keeps running.
        /// </summary>
        public void Quit(object SaveChanges) { }
    }

    public class Documents
    {
        private readonly Application m_app;
        internal Documents(Application app) { m_app = app; }
        public object Open(object FileName, object ConfirmConversions, object ReadOnly)
        {
            return new Document(m_app, FileName.ToString());
        }
    }

    public class Document
    {
        private readonly Application m_app;
        private readonly ComHosts.Document m_doc;
        internal Document(Application app, string path) { m_app = app; m_doc = new ComHosts.Document(path); }
        public void Repaginate() { }
        /// <summary>One section holds the whole document.</summary>
        public object Sections { get { return new Sections(m_doc.PageCount); } }
        public object Saved { get; set; } = true;
        /// <summary>
        /// Close does nothing here, unlike Word, which closes the document.
        /// </summary>
        public void Close() { }
        public void PrintOut(object Background) { m_doc.Print(m_app.Printer, m_doc.Text, 0, 0); }
        /// <summary>Pages such as "1-3,5"; Range 4 is wdPrintRangeOfPages.</summary>
        public void PrintOut(object Range, object Pages, object Background)
        {
            foreach (string part in Pages.ToString().Split(','))
            {
                string[] fromTo = part.Split('-');
                int first = int.Parse(fromTo[0]);
                m_doc.Print(m_app.Printer, m_doc.Text, first, fromTo.Length > 1 ? int.Parse(fromTo[1]) : first);
            }
        }
    }

    public class Sections
    {
        private readonly int m_pages;
        internal Sections(int pages) { m_pages = pages; }
        /// <summary>
        /// Always 1 here, while Word returns the document's real number of sections.
        /// </summary>
        public object Count { get { return 1; } }
        public object Item(object index) { return new Section(m_pages); }
    }

    public class Section
    {
        private readonly int m_pages;
        internal Section(int pages) { m_pages = pages; }
        public object Range { get { return new Range(m_pages); } }
    }

    public class Range
    {
        private readonly int m_pages;
        internal Range(int pages) { m_pages = pages; }
        /// <summary>Information(3) = wdActiveEndPageNumber: the last page of the range.</summary>
        [IndexerName("Information")]
        public object this[object type] { get { return m_pages; } }
    }
}

namespace Excel
{
    [ProgId("Excel.Application")]
    public class Application
    {
        internal Workbook Book;
        private string m_caption = "";
        public object Caption { get { return m_caption; } set { m_caption = value.ToString(); Host.Window(m_caption, "XLMAIN"); } }
        public object Version { get { return "16.0"; } }
        public object DisplayAlerts { get; set; } = true;
        public object EnableEvents { get; set; } = true;
        public object FeatureInstall { get; set; } = 0;
        public object AutomationSecurity { get; set; } = 1;
        public object Workbooks { get { return new Workbooks(this); } }
        /// <summary>GET.DOCUMENT(50): the page count of the selected worksheet.</summary>
        [IndexerName("ExecuteExcel4Macro")]
        public object this[object macro] { get { return Book.Selected.PageCount; } }
        public void Quit() { }
    }

    public class Workbooks
    {
        private readonly Application m_app;
        internal Workbooks(Application app) { m_app = app; }
        public object Open(object Filename, object UpdateLinks, object ReadOnly)
        {
            m_app.Book = new Workbook(Filename.ToString());
            return m_app.Book;
        }
    }

    public class Workbook
    {
        internal readonly ComHosts.Document Doc;
        internal readonly List<Worksheet> Sheets;
        internal Worksheet Selected;
        internal Workbook(string path)
        {
            Doc = new ComHosts.Document(path);
            Sheets = Doc.Text.Split('\v').Select((t, i) => new Worksheet(this, "Sheet" + (i + 1), t)).ToList();
            Selected = Sheets[0];
        }
        /// <summary>The sheet selected last (the first one when the book opens).</summary>
        public object ActiveSheet { get { return Selected; } }
        public object Worksheets { get { return new Worksheets(Sheets); } }
        public object Saved { get; set; } = true;
        /// <summary>
        /// Ignores SaveChanges and closes nothing, unlike Excel, which closes the workbook.
        /// </summary>
        public object Close(object SaveChanges) { return true; }
        public object PrintOut(object ActivePrinter)
        {
            Doc.Print(Host.Queue(ActivePrinter), string.Join("\f", Sheets.Select(s => s.Text)), 0, 0);
            return true;
        }
        public object PrintOut(object From, object To, object ActivePrinter)
        {
            Doc.Print(Host.Queue(ActivePrinter), string.Join("\f", Sheets.Select(s => s.Text)), Convert.ToInt32(From), Convert.ToInt32(To));
            return true;
        }
    }

    public class Worksheets
    {
        private readonly List<Worksheet> m_sheets;
        internal Worksheets(List<Worksheet> sheets) { m_sheets = sheets; }
        public object Count { get { return m_sheets.Count; } }
        [IndexerName("Item")]
        public object this[object index] { get { return m_sheets[Convert.ToInt32(index) - 1]; } }
    }

    public class Worksheet
    {
        private readonly Workbook m_book;
        internal readonly string Text;
        private readonly string m_name;
        internal Worksheet(Workbook book, string name, string text) { m_book = book; m_name = name; Text = text; }
        internal int PageCount { get { return m_book.Doc.Pages(Text).Count; } }
        /// <summary>XlSheetVisibility: -1 = xlSheetVisible.</summary>
        public object Visible { get { return -1; } }
        public object Name { get { return m_name; } }
        public void Select() { m_book.Selected = this; }
        public object PrintOut(object ActivePrinter)
        {
            m_book.Doc.Print(Host.Queue(ActivePrinter), Text, 0, 0);
            return true;
        }
    }
}

namespace Visio
{
    [ProgId("Visio.InvisibleApp")]
    public class InvisibleApp
    {
        internal string Printer = "";
        private readonly int m_window = Host.Window("Visio");
        public object Version { get { return "16.0"; } }
        public object EventsEnabled { get; set; } = true;
        public object WindowHandle32 { get { return m_window; } }
        public object ActivePrinter { get { return Printer; } set { Printer = Host.Queue(value); } }
        public object Documents { get { return new Documents(this); } }
        /// <summary>
        /// Quit does nothing here, while Visio's Quit ends the application, so the placeholder
        /// window process stays.
        /// </summary>
        public void Quit() { }
    }

    public class Documents
    {
        private readonly InvisibleApp m_app;
        internal Documents(InvisibleApp app) { m_app = app; }
        public object OpenEx(object FileName, object Flags) { return new Document(m_app, FileName.ToString()); }
    }

    public class Document
    {
        internal readonly InvisibleApp App;
        internal readonly ComHosts.Document Doc;
        internal Document(InvisibleApp app, string path) { App = app; Doc = new ComHosts.Document(path); }
        public object Pages { get { return new Pages(this); } }
        public object Saved { get; set; } = true;
        public void Close() { }
        public void Print() { Doc.Print(App.Printer, Doc.Text, 0, 0); }
        /// <summary>PrintRange 1 = visPrintFromTo.</summary>
        public void PrintOut(object PrintRange, object FromPage, object ToPage)
        {
            Doc.Print(App.Printer, Doc.Text, Convert.ToInt32(FromPage), Convert.ToInt32(ToPage));
        }
    }

    public class Pages
    {
        private readonly Document m_doc;
        internal Pages(Document doc) { m_doc = doc; }
        public object Count { get { return m_doc.Doc.PageCount; } }
        [IndexerName("Item")]
        public object this[object index] { get { return new Page(m_doc, Convert.ToInt32(index)); } }
    }

    public class Page
    {
        private readonly Document m_doc;
        private readonly int m_index;
        internal Page(Document doc, int index) { m_doc = doc; m_index = index; }
        public void Print() { m_doc.Doc.Print(m_doc.App.Printer, m_doc.Doc.Text, m_index, m_index); }
    }
}
