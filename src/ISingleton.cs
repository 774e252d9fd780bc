/// <summary>
/// 单例基类
/// </summary>
public class ISingleton
{
}
