/*
 * Wraps another document paginator so that each page it returns carries a footer with a serial
 * number and page count, and shows the original content slightly shrunk. GetPage asks the wrapped
 * paginator for the page and for its total page count. It then places that page's visual in a
 * container scaled to 95% height, with the footer drawn above it. The static fields pzxh and
 * isLHJY are shared by every instance, so callers set them before printing. isLHJY selects one of
 * two footer layouts and is set back to true once the last page has been built.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace MelraFen
{
    public class PaginatorHeaderFooter : DocumentPaginator
    {
        /// <summary>
        /// The wrapped paginator; every page, count, size and source this class reports comes from
        /// it.
        /// </summary>
        private readonly DocumentPaginator m_paginator;
        /// <summary>
        /// Serial text written into every footer; being static, it is shared by all instances and
        /// has to be assigned before pages are requested.
        /// </summary>
        public static string pzxh;
        public PaginatorHeaderFooter(DocumentPaginator paginator)
        {
            m_paginator = paginator;
        }
        //20151217加载页码
        public static bool isLHJY = true;

        /// <summary>
        /// pageNumber is zero-based, so the footer shows pageNumber + 1. ComputePageCount is called
        /// on the wrapped paginator before the footer is built, so that PageCount is settled when
        /// the total is written into the text.
        /// </summary>
        public override DocumentPage GetPage(int pageNumber)
        {
            // 调用实际页面
            DocumentPage page = m_paginator.GetPage(pageNumber);

            // 添加页脚

            var newPage = new ContainerVisual();

            //20151217加载页码
            m_paginator.ComputePageCount();

            var pagenumber = new DrawingVisual();

            using (var pagenumberContext = pagenumber.RenderOpen())
            {
                //页眉
                FormattedText pagenumberText1 = new FormattedText(
                 "上海ABCD信息技术有限公司",
                    CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface("Courier New"),
                14,
                Brushes.Black);

                pagenumberContext.DrawText(
                    pagenumberText1,
                    new Point(page.ContentBox.Left, page.ContentBox.Top));

                // 画线 把页码和正文隔开
                pagenumberContext.DrawLine(
                    new Pen(Brushes.Black, .5),
                    new Point(page.ContentBox.Left, page.ContentBox.Top + 16),
                    new Point(page.ContentBox.Right, page.ContentBox.Top + 16));
            }
            // 打印流水号和页码
            var pagenumber2 = new DrawingVisual();
            using (var pagenumber2context1 = pagenumber2.RenderOpen())
            {
                //20151217加载页码
                if (!isLHJY) //联合进一
                {
                    FormattedText pagenumberText;
                    // With isLHJY false, seven tabs come before the serial, and the second line
                    // reads for example "第3页/共5页" when pageNumber is 2 of 5 pages.
                    pagenumberText = new FormattedText("\t\t\t\t\t\t\t" + pzxh + "\n第" + (pageNumber + 1) +
                            "页/共" + m_paginator.PageCount.ToString() + "页",
                                       CultureInfo.CurrentCulture,
                       FlowDirection.LeftToRight,
                       new Typeface("Courier New"),
                       14,
                       Brushes.Black);
                    // The point is the top-left corner of the text block: 525 units left of the
                    // content box's right edge and 20 units above its bottom.
                    pagenumber2context1.DrawText(
                        pagenumberText,
                        new Point(page.ContentBox.Right - 525, page.ContentBox.Bottom - 20));
                }
                else
                {
                    FormattedText pagenumberText;
                    // The default layout (isLHJY true) uses five tabs instead of seven and starts
                    // 346 units left of the right edge, so the serial lands at a different
                    // horizontal position.
                    pagenumberText = new FormattedText("\t\t\t\t\t" + pzxh + "\n第" + (pageNumber + 1) +
                            "页/共" + m_paginator.PageCount.ToString() + "页",
                                       CultureInfo.CurrentCulture,
                       FlowDirection.LeftToRight,
                       new Typeface("Courier New"),
                       14,
                       Brushes.Black);
                    pagenumber2context1.DrawText(
                        pagenumberText,
                        new Point(page.ContentBox.Right - 346, page.ContentBox.Bottom - 20));
                }

            }

            // 添加到页面
            if (pageNumber + 1 >= m_paginator.PageCount)
                isLHJY = true;
             // Reaching a page whose index is PageCount - 1 or more has just reset isLHJY to true,
             // so later jobs get the five-tab layout unless a caller clears it again.
             var pageContainer = new ContainerVisual();

            pageContainer.Children.Add(page.Visual);
            // The matrix keeps the width, scales the height to 0.95 and shifts down by 2.5% of the
            // content height; with a content height of 1000, content is drawn 950 tall and moved
            // 25 down.
            pageContainer.Transform = new MatrixTransform(
                1, 0, 0, 0.95, 
                0, 0.025 * page.ContentBox.Height);
            
            newPage.Children.Add(pageContainer);
            // The footer is added after the content container, so it is drawn on top of the page
            // content.
            newPage.Children.Add(pagenumber2);

            // Size, bleed box and content box are taken from the original page, so the new page
            // keeps the wrapped paginator's layout metrics.
            return new DocumentPage(newPage, page.Size, page.BleedBox, page.ContentBox);
        }

        public override bool IsPageCountValid
        {
            get
            {
                // Page count validity is reported straight from the wrapped paginator.
                return m_paginator.IsPageCountValid;
            }
        }

        public override int PageCount
        {
            get
            {
                return m_paginator.PageCount;
            }
        }

        public override Size PageSize
        {
            get { return m_paginator.PageSize; }
            // Setting the size writes to the wrapped paginator; this class keeps no size of its
            // own.
            set { m_paginator.PageSize = value; }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return m_paginator.Source; }
        }
    }
}
