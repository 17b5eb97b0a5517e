using System;
using MicrosoftWord = Microsoft.Office.Interop.Word;
using System.Drawing.Printing;

namespace ReportOpenXml
{
    /// <summary>
    /// 后台使用office进行处理
    /// </summary>
    public class UseOffice
    {
        //word 应用程序实例 
        MicrosoftWord.Application wordApp;
        //打开的 word 文档  
        MicrosoftWord.Document wordDoc;
        /// <summary>
        /// 将doc文档创建一次文档目录，这样才能在下次word打开文档时，显示文档目录
        /// </summary>
        public void OpenWord(string path)
        {
            try
            {
                // Any failure here, including Word not being installed, reaches the caller, so it
                // knows when the tables of contents were not refreshed.
                wordApp = new MicrosoftWord.ApplicationClass();
                wordDoc = wordApp.Documents.Open(path);
                    int tocCount = wordDoc.TablesOfContents.Count;//获取文档目录数量 
                for (int i = 0; i < tocCount; i++)
                {
                    // Word collections are 1-based, hence i + 1.
                    wordDoc.TablesOfContents[i + 1].Update();//更新文档目录  
                }
                wordDoc.Save();
            }
            finally
            {
                // The document and the Word instance are closed after each call, whether it
                // succeeded or not.
                if (wordDoc != null)
                    wordDoc.Close();
                if (wordApp != null)
                    wordApp.Quit();
                wordDoc = null;
                wordApp = null;
            }
        }
    }
}
