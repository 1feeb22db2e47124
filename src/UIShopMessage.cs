/// <summary>
/// A window type with no behaviour of its own beyond what UIWindow provides.
/// </summary>
public class UIShopMessage : UIWindow
{ }
