// Stand-in for Microsoft Word's interop assembly. Word is a host program that no package
// registry serves; this replacement holds only the members UseOffice calls. It reads and
// writes the .docx with the Open XML SDK, working on a copy in memory that Save writes back:
// the tables of contents are the TOC fields the document holds, and Update marks the
// document's fields to be updated when it is next opened.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public interface Application
    {
        Documents Documents { get; }

        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Documents documents = new Documents();

        public Documents Documents
        {
            get { return documents; }
        }

        /// <summary>Ends the application: the documents still open are closed unsaved.</summary>
        public void Quit()
        {
            documents.CloseAll();
        }
    }

    public class Documents
    {
        private readonly List<Document> open = new List<Document>();

        public Document Open(string fileName)
        {
            Document document = new Document(fileName);
            open.Add(document);
            return document;
        }

        internal void CloseAll()
        {
            open.ForEach(document => document.Close());
            open.Clear();
        }
    }

    public class Document
    {
        private readonly string fileName;
        private readonly MemoryStream content = new MemoryStream();
        private readonly WordprocessingDocument package;
        private readonly TablesOfContents tablesOfContents;

        internal Document(string fileName)
        {
            this.fileName = fileName;
            byte[] bytes = File.ReadAllBytes(fileName);
            content.Write(bytes, 0, bytes.Length);
            package = WordprocessingDocument.Open(content, true);
            tablesOfContents = new TablesOfContents(this, package.MainDocumentPart.Document.Body
                .Descendants<FieldCode>().Where(code => code.Text.TrimStart().StartsWith("TOC")).Count());
        }

        public TablesOfContents TablesOfContents
        {
            get { return tablesOfContents; }
        }

        internal void MarkFieldsForUpdate()
        {
            DocumentSettingsPart settingsPart = package.MainDocumentPart.DocumentSettingsPart
                ?? package.MainDocumentPart.AddNewPart<DocumentSettingsPart>();
            if (settingsPart.Settings == null)
            {
                settingsPart.Settings = new Settings();
            }
            if (settingsPart.Settings.GetFirstChild<UpdateFieldsOnOpen>() == null)
            {
                settingsPart.Settings.PrependChild(new UpdateFieldsOnOpen() { Val = true });
            }
        }

        public void Save()
        {
            package.MainDocumentPart.Document.Save();
            package.Save();
            File.WriteAllBytes(fileName, content.ToArray());
        }

        /// <summary>Closes the document without saving what Save has not written.</summary>
        public void Close()
        {
            package.Dispose();
            content.Dispose();
        }
    }

    public class TablesOfContents
    {
        private readonly List<TableOfContents> items = new List<TableOfContents>();

        internal TablesOfContents(Document document, int count)
        {
            for (int i = 0; i < count; i++)
            {
                items.Add(new TableOfContents(document));
            }
        }

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>1-based, as Word's collections are.</summary>
        public TableOfContents this[int index]
        {
            get { return items[index - 1]; }
        }
    }

    public class TableOfContents
    {
        private readonly Document document;

        internal TableOfContents(Document document)
        {
            this.document = document;
        }

        public void Update()
        {
            document.MarkFieldsForUpdate();
        }
    }
}
