/*
 * A round "i" icon that, on each click, opens mmForm modally, owned by the form containing the
 * icon. If mmForm is a FormInfo and mmInfoText is set, that text first replaces its label. A null
 * mmForm makes the click do nothing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace mm50toolbox
{
  /// <summary>
  /// ソフトの情報のアイコン。クリックすると mmForm を開く（FormInfo なら mmInfoText を表示する）。
  /// </summary>
  public class ucInfo : UserControl
  {
    ToolTip xToolTip = new ToolTip( );
    string xToolTips = "";

    public ucInfo( )
    {
      Cursor = Cursors.Hand;
      Click += ( s, e ) =>
      {
        if( mmInfoText != null && mmForm is FormInfo f )
        {
          f.xLabel.Text = mmInfoText;
        }
        mmForm?.ShowDialog( FindForm( ) );
      };
    }

    public string mmInfoText { get; set; }

    public Form mmForm { get; set; }

    public string mmToolTips
    {
      get { return xToolTips; }
      set
      {
        xToolTips = value;
        xToolTip.SetToolTip( this, value );
      }
    }

    protected override void OnPaint( PaintEventArgs e )
    {
      // The smaller side sizes the circle, so a 40×32 control draws a 28-pixel circle with a
      // 14-pixel letter.
      int n = System.Math.Min( Width, Height ) - 4;
      e.Graphics.FillEllipse( Brushes.SeaGreen, 2, 2, n, n );
      using( var f = new Font( FontFamily.GenericSerif, n / 2f, FontStyle.Bold, GraphicsUnit.Pixel ) )
      {
        var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        e.Graphics.DrawString( "i", f, Brushes.White, new RectangleF( 2, 2, n, n ), sf );
      }
    }
  }
}
