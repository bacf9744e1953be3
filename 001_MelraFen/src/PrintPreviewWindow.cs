/*
 * Gets a FlowDocument's own paginator through IDocumentPaginatorSource and returns it wrapped in
 * PaginatorHeaderFooter, so every page is produced through the wrapper.
 */
using System.Windows.Documents;

namespace MelraFen
{
    /// <summary>
    /// 打印预览辅助
    /// </summary>
    public static class PrintPreviewWindow
    {
        /// <summary>
        /// 文档的分页器，外套PaginatorHeaderFooter加页眉、凭证小号和页码
        /// </summary>
        public static DocumentPaginator GetPaginator(FlowDocument document)
        {
            return new PaginatorHeaderFooter(((IDocumentPaginatorSource)document).DocumentPaginator);
        }
    }
}
