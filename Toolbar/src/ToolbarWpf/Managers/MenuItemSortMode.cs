namespace ToolbarWpf.Managers
{
    /// <summary>
    /// How the items of a folder menu are ordered: as the server sends them, or by title.
    /// </summary>
    public enum MenuItemSortMode
    {
        NONE,
        ALPHA
    }
}
