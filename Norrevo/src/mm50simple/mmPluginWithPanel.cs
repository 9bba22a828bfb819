namespace mm50simple;

/// <summary>
/// Base for plugins that contribute a single toolbar gadget, which links back to its plugin.
/// </summary>
public abstract class mmPluginWithPanel : mmPluginBase
{

  /// <summary>
  /// 拡張機能からツールバーにボタンを追加するためのメソッド。派生クラスは、このメソッドを処理して下さい。
  /// 作成できるのは１個のボタンのみです。幅（標準24程度推奨）、高さ（標準24程度推奨）で、Imageは24x24で正方形にして下さい。
  /// </summary>
  protected abstract mmGadgetFromPlugin xGetGadget( );
  private mmGadgetFromPlugin xGadget = null;

  /// <summary>
  /// 拡張機能からツールバーにボタンを追加するためのメソッド。派生クラスからは、このメソッドを呼ばないで下さい。
  /// 作成できるのは１個のボタンのみです。幅（標準24程度推奨）、高さ（標準24程度推奨）で、Imageは24x24で正方形にして下さい。
  /// </summary>
  public mmGadgetFromPlugin Gadget
  {
    get
    {
      // The gadget is built and cached on first access, and xGetGadget must return non-null.
      if( xGadget == null )
      {
        xGadget = xGetGadget( );
        xGadget.mmPlugin = this;
      }
      return xGadget;
    }
  }
}
