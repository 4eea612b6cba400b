namespace peldarel.start
{
    /// <summary>
    /// 配置模型标记接口(App_Data中以XML保存的ModelConfig*实现此接口)
    /// </summary>
    public interface IConfig
    {
    }
}
