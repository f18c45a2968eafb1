namespace Toolbar.Managers
{
    /// <summary>
    /// The two layouts VisibilityManager.SetEnabledState switches between.
    /// </summary>
    public enum ToolbarState
    {
        LoggedIn,
        LoggedOut
    }
}
