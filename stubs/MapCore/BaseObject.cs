// Stand-in for the MapCore renderer: the root classes its shapes derive from.
namespace MapCore
{
    /// <summary>
    /// 对象基类
    /// </summary>
    public class BaseObject
    {
    }

    /// <summary>
    /// 实体基类
    /// </summary>
    public class BaseEntity : BaseObject
    {
    }
}
