/*
 * Builds a MigraDoc document that reports third order intercept results: a header with title and
 * date, a page-numbered footer, the results graph image and a seven-column table with one row per
 * measurement point. CreateDocument runs defineStyles, createPage and fillContent in that order,
 * and they share the document and table through the two instance fields. createPage has to follow
 * defineStyles because the table uses the "Table" style, and fillContent can only run once
 * createPage has created _table.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Tables;
using System;
using System.Collections.Generic;
using ThirdOrderIntercept;

namespace BrateLor
{
    public class PdfDocumentForResults
    {
        Document _document;
        Table _table;

        static readonly Color border_gray = new Color((byte)0xAA, (byte)0xAA, (byte)0xAA);
        static readonly Color table_gray = new Color((byte)0xE1, (byte)0xE1, (byte)0xE1);
        static readonly Color table_blue = new Color((byte)0xE3, (byte)0xF2, (byte)0xFD);

        public PdfDocumentForResults()
        {
        }

        /// <summary>
        /// Returns a new document on each call; rendering it to PDF is left to the caller. An empty
        /// list yields a table with only the header row.
        /// </summary>
        public Document CreateDocument(List<MainWindow.InputPowerItem> inputPowerList)
        {
            // Create a new MigraDoc document
            this._document = new Document();
            this._document.Info.Title = "Third Order Intercept Results";

            defineStyles();
            createPage();
            fillContent(inputPowerList);

            return this._document;
        }

        void defineStyles()
        {
            // Get the predefined style Normal.
            Style style = this._document.Styles["Normal"];
            style.Font.Name = "Arial";

            // Derived from Normal, so it inherits Arial; createPage refers to it by this name when
            // styling the table.
            style = this._document.Styles.AddStyle("Table", "Normal");
            style.Font.Size = 9;
            style.ParagraphFormat.SpaceBefore = Unit.FromMillimeter(1);
            style.ParagraphFormat.SpaceAfter = Unit.FromMillimeter(1);
        }

        void createPage()
        {
            // Create a section in the document, add header with date field
            Section section = this._document.AddSection();
            // The clone keeps changes to this section's page setup from altering the document
            // default.
            section.PageSetup = this._document.DefaultPageSetup.Clone();

            Paragraph paragraph = section.Headers.Primary.AddParagraph();
            paragraph.Format.Font.Size = 13;
            paragraph.Format.Font.Bold = true;
            // The non-breaking spaces keep the dash attached to the date field that follows on the
            // same line.
            paragraph.AddFormattedText("THIRD ORDER INTERCEPT RESULTS\u00A0\u00A0–\u00A0\u00A0");
            paragraph.Format.Borders.Bottom.Visible = true;
            paragraph.Format.Borders.Bottom.Width = 3;
            paragraph.Format.Borders.Bottom.Color = border_gray;
            paragraph.AddDateField();

            paragraph = section.Footers.Primary.AddParagraph();
            paragraph.Format.Font.Size = 9;
            paragraph.Format.Alignment = ParagraphAlignment.Center;
            paragraph.AddText("Page ");
            paragraph.AddPageField();
            paragraph.AddText(" of ");
            paragraph.AddNumPagesField();
            paragraph.Format.Borders.Top.Visible = true;
            paragraph.Format.Borders.Top.Width = 3;
            paragraph.Format.Borders.Top.Color = border_gray;

            // Added to the section body before the table, so the graph appears above it; the file
            // path comes from MainWindow.
            Image image = section.AddImage(MainWindow.TempResultsGraphPngFilename);
            image.LockAspectRatio = true;

            // Add the table and set its properties.
            this._table = section.AddTable();
            this._table.Style = "Table";
            this._table.Borders.Width = Unit.FromPoint(0.5);
            this._table.Rows.LeftIndent = 0;

            // Define the columns
            Column column;

            column = this._table.AddColumn();
            column.Format.Alignment = ParagraphAlignment.Center;
            column = this._table.AddColumn();
            column.Format.Alignment = ParagraphAlignment.Center;
            column = this._table.AddColumn();
            column.Format.Alignment = ParagraphAlignment.Center;
            column = this._table.AddColumn();
            column.Format.Alignment = ParagraphAlignment.Center;
            column = this._table.AddColumn();
            column.Format.Alignment = ParagraphAlignment.Center;
            column = this._table.AddColumn();
            column.Format.Alignment = ParagraphAlignment.Center;
            column = this._table.AddColumn();
            column.Format.Alignment = ParagraphAlignment.Center;

            // Column columns to page width
            double width = (section.PageSetup.PageWidth - section.PageSetup.LeftMargin - section.PageSetup.RightMargin) / this._table.Columns.Count;
            foreach (Column _column in this._table.Columns)
            {
                _column.Width = width;
            }

            // Create the header of the table
            Row header = this._table.AddRow();
            // HeadingFormat makes MigraDoc repeat this row at the top of each page the table
            // spans.
            header.HeadingFormat = true;
            header.Format.Alignment = ParagraphAlignment.Left;
            header.Format.Font.Bold = true;
            header.Shading.Color = table_gray;
            header.Cells[0].AddParagraph("INPUT\nPOWER\n(dBm)");
            header.Cells[1].AddParagraph("CENTER\nFREQUENCY\n(MHz)");
            header.Cells[2].AddParagraph("LOWER\nIM3\n(dBm)");
            header.Cells[3].AddParagraph("TONE 1\nVNA Port 1 (dBm)");
            header.Cells[4].AddParagraph("TONE 2\nVNA Port 3 (dBm)");
            header.Cells[5].AddParagraph("UPPER\nIM3\n(dBm)");
            header.Cells[6].AddParagraph("\nOIP3\n(dBm)");
        }

        void fillContent(List<MainWindow.InputPowerItem> inputPowerList)
        {
            // An input power with several points repeats its value on each of their rows, and one
            // with no points adds no rows.
            foreach (MainWindow.InputPowerItem inputPowerItem in inputPowerList)
            {
                foreach (MainWindow.ThirdOrderInterceptMeasurementItem measurementPointItem in inputPowerItem.MeasurementPointList)
                {
                    Row row = this._table.AddRow();
                    // Forces a sign and at most one decimal: 5 gives "+5" and -3.24 gives "-3.2".
                    // Zero falls under the first section and gives "+0".
                    row.Cells[0].AddParagraph(String.Format("{0:+0.#;-0.#}", inputPowerItem.Value));
                    row.Cells[1].AddParagraph(DisplayUtilities.FormatFreqHzToMHz(measurementPointItem.CenterFreq));
                    row.Cells[2].AddParagraph(DisplayUtilities.FormatMagnitude(measurementPointItem.LoImMagnitude, false));
                    row.Cells[3].AddParagraph(DisplayUtilities.FormatMagnitude(measurementPointItem.Tone1Magnitude, false));
                    row.Cells[4].AddParagraph(DisplayUtilities.FormatMagnitude(measurementPointItem.Tone2Magnitude, false));
                    row.Cells[5].AddParagraph(DisplayUtilities.FormatMagnitude(measurementPointItem.HiImMagnitude, false));
                    row.Cells[6].AddParagraph(DisplayUtilities.FormatMagnitude(measurementPointItem.Ip3Magnitude, false));
                    // Only the OIP3 column of each data row gets the blue shading.
                    row.Cells[6].Shading.Color = table_blue;
                }
            }
        }
    }
}
