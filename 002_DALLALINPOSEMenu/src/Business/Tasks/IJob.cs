namespace DALLALIN.POS.EMenu.Business.Tasks;

/// <summary>
/// 任务的抽象类
/// </summary>
public interface IJob
{
    /// <summary>
    /// 任务的执行内容
    /// </summary>
    /// <returns></returns>
    Task Execute();

    /// <summary>
    /// 间隔，单位秒
    /// </summary>
    int Interval { get; set; }
}
