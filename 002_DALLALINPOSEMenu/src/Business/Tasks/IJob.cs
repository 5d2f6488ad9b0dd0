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
    /// An integer value that every job must expose and allow to be set.
    /// </summary>
    int Interval { get; set; }
}
