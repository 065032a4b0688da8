/// <summary>
/// Parameterless callback used by alerts and panels.
/// </summary>
public delegate void MessageCallBack();
