/*
 * Reads the version, title and description strings from the assembly-level attributes of whichever
 * assembly calls these methods, so each caller gets its own metadata.
 */
using System;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;

namespace Norrevo.Multimarker.Utils
{
  public class mm50DllUtils
  {
    /// <summary>
    /// メインマーカーのバージョンと同じ文字列を返します。
    /// </summary>
    public static string myAppVersion( )
    {
      // GetCallingAssembly resolves to the immediate caller's assembly, which must declare the
      // attribute because its value is read directly.
      Assembly asm = Assembly.GetCallingAssembly( );
      var attr = ( AssemblyFileVersionAttribute ) Attribute.GetCustomAttribute( asm, typeof( AssemblyFileVersionAttribute ) );
      return attr.Version;
    }

    /// <summary>
    /// メインマーカーのtitleと同じ文字列を返します。
    /// </summary>
    public static string myAppTitle( )
    {
      Assembly asm = Assembly.GetCallingAssembly( );
      var attr = ( AssemblyTitleAttribute ) Attribute.GetCustomAttribute( asm, typeof( AssemblyTitleAttribute ) );
      return attr.Title;
    }

    /// <summary>
    /// メインマーカーのdestriptionと同じ文字列を返します。
    /// </summary>
    public static string myAppDescription( )
    {
      Assembly asm = Assembly.GetCallingAssembly( );
      var attr = ( AssemblyDescriptionAttribute ) Attribute.GetCustomAttribute( asm, typeof( AssemblyDescriptionAttribute ) );
      return attr.Description;
    }
  }
}
