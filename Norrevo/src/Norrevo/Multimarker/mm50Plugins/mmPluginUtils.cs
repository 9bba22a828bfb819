/*
 * Loads a plugin DLL from a path and returns an instance of its entry type as mmPluginBase, with
 * Util forwarding to the same routine. Each failure is rethrown as a plain Exception with a prefix
 * and the path appended.
 */
using mm50simple;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Norrevo.Multimarker.mm50Plugins
{
  public class mmPluginUtils
  {
    public static mmPluginBase doLoadPlugin( string path )
    {
      try
      {
        if( !File.Exists( path ) )
        {
          throw new Exception( string.Format( "DLLファイルが見つかりませんでした。" ) );
        }

        mmPluginBase retval = null;
        var asm = Assembly.LoadFile( path );
        foreach( var t in asm.GetTypes( ) )
        {
          Debug.WriteLine( t.Name + "," + t.FullName );
          // Only the simple name is compared, so an mmPlugin type in any namespace qualifies. The
          // first one found is created and needs a parameterless constructor.
          if( t.Name == "mmPlugin" )
          {
            retval = ( mmPluginBase ) Activator.CreateInstance( t );  // new で、上を拾ってくる
            return retval;
          }
        }
        if( retval == null )
        {
          throw new Exception( "拡張機能ではありません。" );
        }
      }
      catch( ReflectionTypeLoadException e )
      {
        // GetTypes throws this when some types fail to load, and only the first loader message is
        // kept.
        throw new Exception( "（読み込み不能）" + e.LoaderExceptions[ 0 ].Message + Environment.NewLine + path );
      }
      catch( Exception e )
      {
        throw new Exception( "（読み込み不能）" + e.Message + Environment.NewLine + path );
      }
      return null;
    }
  }

  public static class Util
  {
    public static mmPluginBase doLoadPlugin( string path )
    {
      return mmPluginUtils.doLoadPlugin( path );
    }
  }
}
