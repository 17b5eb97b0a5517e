/*
 * Lists every step WordFileForForm can record. The tests remove a step and its parameters at the
 * same index of listMethod and listParams, so the recorded steps and their parameter lists are
 * kept in step with each other.
 */
namespace ReportOpenXml.Methods
{
    /// <summary>
    /// WordFileForForm 记录的方法，与 WordFile 的同名方法对应
    /// </summary>
    public enum ListMethod
    {
        WordFile,
        SetMainDocumentPartAndStartPageNum,
        InitTable,
        InsertTableRow,
        InsertCell,
        InsertVerticalMergeCell,
        MergeCellsHorizontal,
        AddCellContent,
        InsertTable,
        InsertImage,
        InsertPara,
        InsertHeading1,
        InsertHeading2,
        InsertHeading3,
        InsertHeading4,
        InsertHeading5,
        InsertHeading6,
        InsertNewRow,
        InsertBreak,
        InsertHeader,
        AddHeaderText,
        InsertFooter,
        InsertFooterPageNumber,
        StartOrStopPageNum,
        EndPageNum,
        SetPageOrientation,
        DisposeWord,
        SetPageMargin,
        RecordPageMarginForPageNum
    }
}
