/*
 * Shows a borderless modal window over the application's main window while work runs, and lets
 * callers on any thread set its message, percent and indeterminate state. Every setter and the
 * interface Show and Close methods run their UI work through the window's dispatcher with Invoke,
 * so the caller waits until the window has been updated. show disables the owner, centres the
 * window and enters ShowDialog. close re-enables the owner, hides the window and resets it to
 * indeterminate at zero percent, so the same instance can be shown again.
 */
using Gets.Api.UIDevelopment.ViewModels;
using Gets.CrosscuttingConcerns.Extensions;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Gets.Api.UIDevelopment.Views
{
    /// <summary>
    /// busyindicatorWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class BusyIndicatorWindow : Window, IBusyIndicator, IBusyIndicatorState
    {
        /// <summary>
        /// Pattern passed to AsFormat for the percent label, with the current percent as its one
        /// argument.
        /// </summary>
        const string messageFormatter = "{0}%";
        string msg;
        double percent;

        public BusyIndicatorWindow()
        {
            InitializeComponent();
            messageTextBlock.Text = Localization.strWaitMessage;
        }

        public string Message
        {
            get
            {
                return msg;
            }
            set
            {
                // Skips the dispatcher round trip when the value is unchanged; Show(string) writes
                // the text block directly without touching msg, so Message returns the last value
                // set here, not the text shown.
                if (msg != value)
                {
                    msg = value;
                    Dispatcher.Invoke(() => messageTextBlock.Text = value);
                }
            }
        }

        /// <summary>
        /// 0~100
        /// </summary>
        public double ProgressPercent
        {
            get
            {
                Contract.Ensures(Contract.Result<double>() >= 0 && Contract.Result<double>() <= 100);
                return percent;
            }
            set
            {
                // The 0 to 100 range matches the bar's Minimum and Maximum in the markup, so the
                // bar is never set past either end.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= 100, "message");
                percent = value;
                Dispatcher.Invoke(() =>
                    {
                        progressBar.Value = percent;
                        // The label is visible only while IsIndeterminate is false.
                        progressPercentTextBlock.Text = messageFormatter.AsFormat(ProgressPercent);
                    });
            }
        }

        /// <summary>
        /// 不定状態か
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                return Dispatcher.Invoke(() => progressBar.IsIndeterminate);
            }
            set
            {
                Dispatcher.Invoke(() =>
                {
                    // The percent label is hidden while the bar is indeterminate, because the bar
                    // then shows no value.
                    progressPercentTextBlock.Visibility = 
                        value? Visibility.Hidden:Visibility.Visible;

                    progressBar.IsIndeterminate = value;
                });
            }
        }


        /// <summary>
        /// Text and show run in one dispatcher call, so the message is in place before ShowDialog
        /// starts its loop.
        /// </summary>
        void IBusyIndicator.Show(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");
            
            Dispatcher.Invoke(() =>
            {
                messageTextBlock.Text = message;
                show();
            });
        }

        void IBusyIndicator.Close()
        {
            Dispatcher.Invoke(close);
        }
        void IBusyIndicator.Show()
        {
            Dispatcher.Invoke(show);
        }

        void close()
        {
            // The owner is re-enabled before hiding, and the state is reset for the next show;
            // these setters call Invoke again, which on the UI thread runs inline.
            Owner.IsEnabled = true;
            Hide();
            IsIndeterminate = true;
            ProgressPercent = 0;
        }

        void show()
        {
            // Owner is read again on every show, so it follows whatever window is the
            // application's main window at that moment.
            Owner = Application.Current.MainWindow;

            System.Drawing.Rectangle rect;
            // A maximised owner is centred against the working area of the screen holding its
            // top-left point, otherwise against its own bounds; an owner at (100,50) sized 800x600
            // gives Left = 100 + (800-300)/2 = 350 and Top = 50 + (600-120)/2 = 290.
            if (Owner.WindowState == WindowState.Maximized)
            {
                //モニターサイズを取得
                rect = System.Windows.Forms.Screen.GetWorkingArea(new System.Drawing.Point((int)Owner.Left, (int)Owner.Top));
            }
            else
            {
                //オーナーウインドウの左上と大きさを取得
                rect = new System.Drawing.Rectangle((int)Owner.Left, (int)Owner.Top, (int)Owner.ActualWidth, (int)Owner.ActualHeight);
            }

            //センターになるように配置指定
            Left = rect.Left + (rect.Width - Width) / 2;
            Top = rect.Top + (rect.Height - Height) / 2;

            // ShowDialog runs a nested message loop and does not return while the dialog is up, so
            // the thread that called Show waits inside Dispatcher.Invoke; Close has to come from
            // another thread or from work that loop runs.
            Owner.IsEnabled = false;
            ShowDialog();
        }

        void window_Closing(object sender, CancelEventArgs e)
        {
            // Every close request is cancelled, so the window is only ever hidden by close() and
            // the instance stays reusable.
            e.Cancel = true; //キャンセル
        }

    }
}
