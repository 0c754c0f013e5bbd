// Stand-in for the MapCore renderer: a button of a message box, handed back when it is pressed.
namespace MapCore
{
    /// <summary>
    /// 消息框按钮
    /// </summary>
    public class CControl
    {
    }
}
