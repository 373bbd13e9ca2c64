/// <summary>
/// Parameterless void callback types, one for level loading and one for the pause menu.
/// </summary>
public delegate void LoadingLevelDelegate();

public delegate void PauseMenuDelegate();
