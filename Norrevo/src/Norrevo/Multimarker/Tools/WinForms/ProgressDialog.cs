/*
 * Modal dialog around a BackgroundWorker. The caller's work runs on a worker thread. Progress and
 * completion events update the bar, the label and DialogResult. Setting DialogResult closes the
 * dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Norrevo.Multimarker.Tools.WinForms
{
  /// <summary>
  /// 処理（work）を BackgroundWorker で実行する間、進み具合を表示するダイアログ。ShowDialog で開く。
  /// 終了すると OK、中止すると Cancel、処理が例外を投げるとそのメッセージを表示して Abort で閉じる。
  /// </summary>
  public class ProgressDialog : Form
  {
    BackgroundWorker xWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
    Label xLabel = new Label { Location = new Point( 12, 12 ), Size = new Size( 376, 40 ) };
    ProgressBar xBar = new ProgressBar { Location = new Point( 12, 56 ), Size = new Size( 376, 20 ) };
    Button xCancel = new Button { Text = "キャンセル", Location = new Point( 288, 84 ), Size = new Size( 100, 28 ) };
    bool xCancelClicked = false;

    public ProgressDialog( string message, DoWorkEventHandler work, object argument )
    {
      Text = message;
      xLabel.Text = message;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      // With no control box, the dialog closes only when the worker completes.
      ControlBox = false;
      ShowInTaskbar = false;
      ClientSize = new Size( 400, 120 );
      Controls.AddRange( new Control[ ] { xLabel, xBar, xCancel } );

      xWorker.DoWork += work;
      xWorker.ProgressChanged += ( s, e ) =>
      {
        // The percentage goes straight into a bar with the default 0–100 range, so work must
        // report values within it.
        xBar.Value = e.ProgressPercentage;
        if( e.UserState != null )
        {
          xLabel.Text = e.UserState.ToString( );
        }
      };
      xWorker.RunWorkerCompleted += ( s, e ) =>
      {
        // 中止を求めた後は、処理が中断の例外で終わっても Cancel（Mono は CancellationPending をここまでに戻すので、押されたことを覚えておく）
        if( e.Cancelled || xCancelClicked )
        {
          DialogResult = DialogResult.Cancel;
        }
        else if( e.Error != null )
        {
          MessageBox.Show( this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error );
          DialogResult = DialogResult.Abort;
        }
        else
        {
          DialogResult = DialogResult.OK;
        }
      };
      xCancel.Click += ( s, e ) =>
      {
        // CancelAsync only sets CancellationPending. The work has to check it and stop. Disabling
        // the button prevents repeated requests.
        xCancel.Enabled = false;
        xCancelClicked = true;
        xWorker.CancelAsync( );
      };
      // The worker starts in Shown, on the UI thread, so the form is visible before any completion
      // sets DialogResult, and the events run back on this thread.
      Shown += ( s, e ) => xWorker.RunWorkerAsync( argument );
    }
  }
}
