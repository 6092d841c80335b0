/// <summary>
/// Raised by PanelManager on every panel change.
/// </summary>
public delegate void ChangeUIPanel();
