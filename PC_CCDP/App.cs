using System.Linq;
using System.Windows.Forms;

namespace PC_CCDP
{
    public static class App
    {
        /// <summary>
        /// The program's main window: the open MainFrame (Program.Main runs one); null before it
        /// has opened.
        /// </summary>
        public static MainFrame MFrame
        {
            get { return Application.OpenForms.OfType<MainFrame>().FirstOrDefault(); }
        }
    }
}
