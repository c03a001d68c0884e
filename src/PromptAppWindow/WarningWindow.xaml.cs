/*
 * Code-behind for a warning window whose message is set through SetWarningText after construction.
 */
using System.Windows;

namespace Solredex.CC.PromptAppWindow
{
    public partial class WarningWindow : Window
    {
        public WarningWindow()
        {
            InitializeComponent();
        }

        public void SetWarningText(string text)
        {
            this.textBlock_Warning.Text = text;
        }
    }
}
