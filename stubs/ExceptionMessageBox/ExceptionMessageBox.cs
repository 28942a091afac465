/*
 * Stand-in for Microsoft.SqlServer.MessageBox.ExceptionMessageBox and ExceptionMessageBoxSymbol
 * (SQL Server Management Objects), which no package registry here serves; compiled only into the
 * net10.0-windows build of Gets.Api.UIDevelopment. It holds the members MessageBoxUserInteraction
 * uses: a box built from an exception, with Caption and Symbol, shown over a Win32 owner. The text
 * is the message of the exception and of each inner exception, one a line; the owner is a
 * Windows Forms IWin32Window, so it is handed on to System.Windows.Forms.MessageBox.
 */
namespace Microsoft.SqlServer.MessageBox
{
    using System;
    using System.Text;
    using System.Windows.Forms;

    internal enum ExceptionMessageBoxSymbol
    {
        None,
        Error,
    }

    internal class ExceptionMessageBox
    {
        private readonly Exception exception;

        public ExceptionMessageBox(Exception exception)
        {
            this.exception = exception;
        }

        public string Caption { get; set; }

        public ExceptionMessageBoxSymbol Symbol { get; set; }

        public DialogResult Show(IWin32Window owner)
        {
            var text = new StringBuilder();
            for (var e = this.exception; e != null; e = e.InnerException)
            {
                text.AppendLine(e.Message);
            }

            return System.Windows.Forms.MessageBox.Show(owner, text.ToString(), this.Caption, MessageBoxButtons.OK,
                this.Symbol == ExceptionMessageBoxSymbol.Error ? MessageBoxIcon.Error : MessageBoxIcon.None);
        }
    }
}
