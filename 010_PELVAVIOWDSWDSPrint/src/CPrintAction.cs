/*
 * Prints a block of text to a named printer, line by line, in a fixed font. SaveFile must run
 * first, because it loads the text into an in-memory reader. One of the two Print methods then
 * sets the font size and starts the job. Its page handler reads lines from that reader, page after
 * page, until the text runs out.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace PELVAVIO.WDS.WDSPrint
{
    public class CPrintAction
    {
        Font m_FontObj;
        /// <summary>
        /// Created by SaveFile and shared by every page of a job. It is never rewound, so a second
        /// print on the same instance starts at the end of the text.
        /// </summary>
        StreamReader m_StreamReaderObj;

        public CPrintAction()
        {
        }

        public void PrintCustomerDocument(string strPrinterName)
        {
            m_FontObj = new Font("宋体", 9);
            PrintDocument PrintDocumentObj = new PrintDocument();
            PrintDocumentObj.PrinterSettings.PrinterName = strPrinterName;
            PrintDocumentObj.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocumentObj_PrintPage);
            PrintDocumentObj.Print();
        }

        public void PrintClassDocument(string strPrinterName)
        {
            m_FontObj = new Font("宋体", 12);
            PrintDocument PrintDocumentObj = new PrintDocument();
            PrintDocumentObj.PrinterSettings.PrinterName = strPrinterName;
            PrintDocumentObj.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocumentObj_PrintPage);
            PrintDocumentObj.Print();
        }


        private void PrintDocumentObj_PrintPage(Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            float LinesPerPage = 0;
            float YPosition = 0;
            int nCount = 0;
            float LeftMargin = e.MarginBounds.Left - 95;
            float TopMargin = e.MarginBounds.Top - 100;
            String Line = null;

            float PageHeight = 969;

            // Example: with a line height of 18, 969 / 18 is about 53.8, so nCount runs from 0 to
            // 53 and 54 lines are drawn on this page.
            LinesPerPage = PageHeight / m_FontObj.GetHeight(e.Graphics);

            while (nCount < LinesPerPage && ((Line = m_StreamReaderObj.ReadLine()) != null))
            {
                YPosition = TopMargin + (nCount * m_FontObj.GetHeight(e.Graphics));
                e.Graphics.DrawString(Line, m_FontObj, System.Drawing.Brushes.Black, LeftMargin, YPosition, new StringFormat());//创建一个StringFormat类
                nCount++;
            }

            // A non-null Line means the loop stopped because the page was full, not because the
            // text ended, so Print raises this handler again for another page.
            if (Line != null)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }

        }


        public void SaveFile(string strDocument)
        {
            Byte[] inputBytes = Encoding.UTF8.GetBytes(strDocument); 
            MemoryStream m_streamReader = new MemoryStream(inputBytes, 0, inputBytes.Length); 
            m_StreamReaderObj = new StreamReader(m_streamReader, System.Text.Encoding.UTF8);

        }
    }
}
