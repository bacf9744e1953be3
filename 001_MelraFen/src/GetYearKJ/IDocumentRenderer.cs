using System;
using System.Windows.Documents;

namespace MelraFen.GetYearKJ
{
  
    /// <summary>
    /// IDocumentRenderer
    /// </summary>
    public interface IDocumentRenderer
    {
        /// <summary>
        /// Render
        /// </summary>
        /// <param name="doc"></param>
        void Render(FlowDocument doc, Object data);
    }
}
