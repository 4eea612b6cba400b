namespace peldarel.start
{
    /// <summary>
    /// 数据模型标记接口
    /// </summary>
    public interface IModel
    {
    }
}
