/*
 * Stores the selected 団体 as its id under one registry key of the current user, and creates that
 * key even when only reading. A missing value reads as null, and setting null deletes the value
 * without error.
 */
using mm50simple;
using Microsoft.Win32;

namespace Norrevo.Multimarker.mm50UserSetting
{
  /// <summary>
  /// ユーザー設定（レジストリ）
  /// </summary>
  public static class mm設定管理R
  {
    const string path = @"Software\株式会社ウェルクル\mm50\Setting";

    /// <summary>
    /// 選択した団体。なければnull
    /// </summary>
    public static mm団体 選択団体
    {
      get
      {
        using( var k = Registry.CurrentUser.CreateSubKey( path ) )
        {
          var v = k.GetValue( "選択団体" );
          return v == null ? null : 団体一覧.get団体( ( int ) v );
        }
      }
      set
      {
        using( var k = Registry.CurrentUser.CreateSubKey( path ) )
        {
          if( value == null )
          {
            k.DeleteValue( "選択団体", false );
          }
          else
          {
            k.SetValue( "選択団体", value.id );
          }
        }
      }
    }
  }
}
