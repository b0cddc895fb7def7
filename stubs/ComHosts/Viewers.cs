// Stand-ins for AcroExch.AVDoc (with its PDDoc) and InternetExplorer.Application: the members that
// the Acrobat and HTML plugins call. Both print to the CUPS default printer (see Document.cs).
using System;
using System.Runtime.InteropServices;
using ComHosts;

namespace AcroExch
{
    [ProgId("AcroExch.AVDoc")]
    public class AVDoc
    {
        private Document m_doc;
        public object Open(object path, object title)
        {
            m_doc = new Document(path.ToString());
            return true;
        }
        public object GetPDDoc() { return new PDDoc(m_doc); }
        /// <summary>Pages are 0-based here, as in the host's API.</summary>
        public object PrintPages(object first, object last, object psLevel, object binaryOk, object shrink)
        {
            m_doc.Print("", m_doc.Text, Convert.ToInt32(first) + 1, Convert.ToInt32(last) + 1);
            return true;
        }
        public object Close(object noSave) { m_doc = null; return true; }
    }

    public class PDDoc
    {
        private readonly Document m_doc;
        internal PDDoc(Document doc) { m_doc = doc; }
        public object GetNumPages() { return m_doc.PageCount; }
    }
}

namespace InternetExplorer
{
    [ProgId("InternetExplorer.Application")]
    public class Application
    {
        private Document m_doc;
        public void Navigate(object url) { m_doc = new Document(url.ToString()); }
        public object Busy { get { return false; } }
        /// <summary>cmdID 6 = OLECMDID_PRINT: prints the page that was navigated to.</summary>
        public void ExecWB(object cmdID, object cmdexecopt, object pvaIn, object pvaOut)
        {
            if (Convert.ToInt32(cmdID) == 6) m_doc.Print("", m_doc.Text, 0, 0);
        }
        /// <summary>There is no browser window here to end.</summary>
        public void Quit() { }
    }
}
