namespace mm50simple;

/// <summary>
/// パネル付き拡張機能が渡すガジェット。自分を作った拡張機能を持つ。
/// </summary>
public class mmGadgetFromPlugin : mmGadgetBase
{
  /// <summary>
  /// このガジェットを作った拡張機能。mmPluginWithPanel.Gadget が設定する。
  /// </summary>
  public mmPluginWithPanel mmPlugin { get; set; }
}
