/*
 * Shows a title and message in a window that closes from its OK button and can be dragged by
 * pressing the left mouse button anywhere on it.
 */
using System.Windows;

namespace MelnoZa.UserControl
{
    /// <summary>
    /// AlertWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AlertWindow : Window
    {
        public AlertWindow(AlertType type, string title, string content)
        {
            // Must run first, because it creates the txtTitle and txtContent elements used below.
            InitializeComponent();
            // 标题与内容
            this.Title = title;
            txtTitle.Text = title;
            txtContent.Text = content;

            // 窗口拖拽
            this.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(moveWindow);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void moveWindow(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // DragMove needs the left button held down, which the MouseLeftButtonDown subscription
            // guarantees.
            this.DragMove();
        }
    }
}
