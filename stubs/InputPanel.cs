// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the phone's soft keyboard. A desktop has
// its own keyboard, so this only keeps the Enabled flag that the program sets.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled { get; set; }
    }
}
