/*
 * A fixed-size About dialog that shows the product name and version on two lines. ucInfo may
 * replace that text via xLabel, and OK or Enter closes the dialog.
 */
using System.Windows.Forms;

namespace mm50toolbox
{
  /// <summary>
  /// ソフトについて：ソフトの名前とバージョン（ucInfo.mmInfoText があればそれ）を表示する。
  /// </summary>
  public class FormInfo : Form
  {
    internal Label xLabel = new Label( );

    public FormInfo( )
    {
      Text = "ソフトについて";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      MaximizeBox = false;
      MinimizeBox = false;
      ClientSize = new System.Drawing.Size( 320, 120 );
      xLabel.Dock = DockStyle.Fill;
      xLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      xLabel.Text = Application.ProductName + "\n" + Application.ProductVersion;
      var bt = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
      // Docking starts from the last-added control, so the button takes the bottom strip first and
      // the Fill label gets the rest.
      Controls.Add( xLabel );
      Controls.Add( bt );
      AcceptButton = bt;
    }
  }
}
