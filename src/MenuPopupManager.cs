/// <summary>
/// The menu's popups: help and ads removed, both held by FMPopupManager.
/// </summary>
public class MenuPopupManager : FMPopupManager
{
}
