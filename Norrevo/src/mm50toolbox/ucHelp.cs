/*
 * A round "?" icon that passes mmHelpPath to Process.Start on click and takes its tooltip from
 * mmTitle. mmIconSize makes the control square and reads the width back.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace mm50toolbox
{
  /// <summary>
  /// ヘルプのアイコン。クリックすると mmHelpPath のヘルプを開く。
  /// </summary>
  public class ucHelp : UserControl
  {
    public enum mmSize_e
    {
      mm24 = 24,
      mm32 = 32,
      mm48 = 48,
    }

    ToolTip xToolTip = new ToolTip( );
    string xTitle = "";

    public ucHelp( )
    {
      Cursor = Cursors.Hand;
      Click += ( s, e ) => Process.Start( mmHelpPath );
    }

    public string mmHelpPath { get; set; } = "";

    public mmSize_e mmIconSize
    {
      // A width that is not in the enum still casts, giving an unnamed value.
      get { return ( mmSize_e ) Width; }
      set { Size = new Size( ( int ) value, ( int ) value ); }
    }

    public string mmTitle
    {
      get { return xTitle; }
      set
      {
        xTitle = value;
        xToolTip.SetToolTip( this, value + "のヘルプ" );
      }
    }

    protected override void OnPaint( PaintEventArgs e )
    {
      // Only Width sizes the circle, with 2 pixels of margin: width 32 gives a 28-pixel circle and
      // a 14-pixel "?", so a smaller height clips it.
      int n = Width - 4;
      e.Graphics.FillEllipse( Brushes.SteelBlue, 2, 2, n, n );
      using( var f = new Font( Font.FontFamily, n / 2f, FontStyle.Bold, GraphicsUnit.Pixel ) )
      {
        var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        e.Graphics.DrawString( "?", f, Brushes.White, new RectangleF( 2, 2, n, n ), sf );
      }
    }
  }
}
