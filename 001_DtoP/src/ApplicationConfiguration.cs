using System.Windows.Forms;

namespace DtoP
{
    /// <summary>
    /// What newer SDKs generate for Windows Forms apps, limited to what net48 offers.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
