/*
 * Builds an Open XML table and keeps parallel lists of each row's cells, paragraphs and cell
 * properties, so they can be reached later by row and column index. AppendRow opens a slot for a
 * row, and AppendCell fills the slot at a row index, so a row must be appended before cells are
 * added to it.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using System.Collections.Generic;
using System.Linq;

namespace ReportOpenXml
{
    public class TableClass
    {
        private Table table = new Table();

        public Table Table
        {
            get { return table; }
            set { table = value; }
        }
        private List<TableRow> rows = new List<TableRow>();

        public List<TableRow> Rows
        {
            get { return rows; }
            set { rows = value; }
        }
        private List<List<TableCell>> cellList = new List<List<TableCell>>();

        public List<List<TableCell>> CellList
        {
            get { return cellList; }
            set { cellList = value; }
        }
        private List<List<Paragraph>> cellParagraphList = new List<List<Paragraph>>();

        public List<List<Paragraph>> CellParagraphList
        {
            get { return cellParagraphList; }
            set { cellParagraphList = value; }
        }
        private List<List<TableCellProperties>> cellPropertiesList = new List<List<TableCellProperties>>();

        public List<List<TableCellProperties>> CellPropertiesList
        {
            get { return cellPropertiesList; }
            set { cellPropertiesList = value; }
        }
        private List<TableCell> cells = new List<TableCell>();

        public List<TableCell> Cells
        {
            get { return cells; }
            set { cells = value; }
        }
        /// <summary>
        /// Adding one empty list to each per-row list keeps index n in Rows matched with index n in
        /// CellList, CellParagraphList and CellPropertiesList.
        /// </summary>
        public void AppendRow(TableRow row)
        {
            rows.Add(row);
            Table.Append(row);
            CellList.Add(new List<TableCell>());
            CellParagraphList.Add(new List<Paragraph>());
            CellPropertiesList.Add(new List<TableCellProperties>());
        }
        /// <summary>
        /// The cell joins the table through its row. The paragraph and properties are only recorded
        /// here. A rowIndex with no earlier AppendRow throws from the list indexer.
        /// </summary>
        public void AppendCell(int rowIndex, TableCell cell, Paragraph para, TableCellProperties properties)
        {
            Rows[rowIndex].Append(cell);
            CellList[rowIndex].Add(cell);
            CellParagraphList[rowIndex].Add(para);
            CellPropertiesList[rowIndex].Add(properties);
        }
    }
}
