/*
 * Kinds of alert window, named by the buttons each one offers.
 */
namespace MelnoZa.UserControl
{
    // 提示窗口的类型
    public enum AlertType
    {
        OkWindow    // 只有“确定”按钮
    }
}
