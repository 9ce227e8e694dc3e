/*
 * Window that shows a paginated document. The Document property reads and writes the viewer's
 * document directly, keeping no copy of its own.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;

namespace GraphViewer.Print
{
    public partial class PrintPreview : Window
    {
        public PrintPreview()
        {
            InitializeComponent();
        }

        public IDocumentPaginatorSource Document
        {
            get
            {
                return this._viewer.Document;
            }
            set
            {
                this._viewer.Document = value;
            }
        }
    }
}
