namespace www.Core.Entity.Data
{
    /// <summary>Kind of a category in the menus: Html (0) is a top-level one, with no parent.</summary>
    public enum MenuType
    {
        Html = 0
    }
}
