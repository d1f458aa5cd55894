namespace Survival.Map;

/// <summary>
/// Named by IslandsManager, which calls nothing on it.
/// </summary>
public class MarkerManager { }
