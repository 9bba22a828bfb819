/*
 * Reads the installed Excel version from the registry. It maps the major number in the CurVer
 * class key to a product year, and reads the service pack number for that major version.
 */
using System;
using Microsoft.Win32;

namespace Norrevo.Multimarker.ExcelLib
{
  /// <summary>
  /// インストールされているエクセルのバージョン
  /// </summary>
  public class mmExcelVersionInfo
  {
    public int ExcelProductNumber;
    public int ExcelServicePackNumber;

    /// <summary>
    /// エクセルがレジストリに記録したバージョンを読む。
    /// HKCR\Excel.Application\CurVer（ex. "Excel.Application.16"）と HKLM\SOFTWARE\Microsoft\Office\16.0\Excel の ServicePack。
    /// </summary>
    public static mmExcelVersionInfo getVersionFromRegistory( )
    {
      string curVer = null;
      using( RegistryKey k = Registry.ClassesRoot.OpenSubKey( @"Excel.Application\CurVer" ) )
      {
        // A missing key gives null, which leads to the exception below.
        curVer = k?.GetValue( "" ) as string;
      }
      int major;
      // The text after the last dot is parsed. "Excel.Application.16" gives 16.
      if( curVer == null || !int.TryParse( curVer.Substring( curVer.LastIndexOf( '.' ) + 1 ), out major ) )
      {
        throw new ApplicationException( "エクセルがインストールされていません。" );
      }
      var v = new mmExcelVersionInfo( );
      switch( major )
      {
        case 12: v.ExcelProductNumber = 2007; break;
        case 14: v.ExcelProductNumber = 2010; break;
        case 15: v.ExcelProductNumber = 2013; break;
        case 16: v.ExcelProductNumber = 2016; break;
        // Unknown major numbers are kept as they are, so 17 would be reported as 17.
        default: v.ExcelProductNumber = major; break;
      }
      using( RegistryKey k = Registry.LocalMachine.OpenSubKey( string.Format( @"SOFTWARE\Microsoft\Office\{0}.0\Excel", major ) ) )
      {
        // A missing key or value gives 0.
        v.ExcelServicePackNumber = Convert.ToInt32( k?.GetValue( "ServicePack", 0 ) ?? 0 );
      }
      return v;
    }
  }
}
