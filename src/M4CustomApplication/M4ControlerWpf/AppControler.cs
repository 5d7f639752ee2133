/*
 * Opens a session, then shows a window titled with the app name and startup-set version.
 */
using M4;

namespace M4ControlerWpf
{
    public static class AppControler
    {
        public static void StartApplication()
        {
            M4App.Session.OpenSession();
            new System.Windows.Window { Title = M4App.AppProperties.AppName + " " + M4App.AppProperties.AssemblyVersion }.Show();
        }
    }
}
