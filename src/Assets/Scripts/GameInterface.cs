/// <summary>
/// 界面接口
/// </summary>
public interface IUIManager
{
    /// <summary>
    /// Finds child nodes; Show and Hide rely on what it sets.
    /// </summary>
    void Init();
    void Show();
    void Hide();
}

/// <summary>
/// 管理器接口
/// </summary>
public interface IGameManager
{
    void InitInfo();
}
