/// <summary>
/// The menu's buttons, by their sibling index in the menu.
/// </summary>
public enum MenuViewState
{
    Book,
    Option,
    Cover,
    RoleSelector
}
