using System;
using System.Diagnostics;

namespace M4CustomApplication
{
    public class Application : System.Windows.Application
    {
        private bool _contentLoaded;

        public Application()
        {
            Startup += OnApplicationStartup;
            Exit += OnApplicationExit;
            DispatcherUnhandledException += ApplicationDispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += OnAppDomainUnhandledException;
        }

        private void OnApplicationStartup(object sender, System.Windows.StartupEventArgs e)
        {
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
                M4.M4App.AppProperties.AssemblyVersion = System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion;
            else
                M4.M4App.AppProperties.AssemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            M4ControlerWpf.AppControler.StartApplication();
        }

        public void OnApplicationExit(object sender, System.Windows.ExitEventArgs e)
        {
            if (e != null && e.ApplicationExitCode == 99) return;
            CloseApplication();
        }

        public static void CloseApplication()
        {
            if (M4.M4App.Session.IsOpen)
            {
                M4.M4App.EditLockAdapter.TryClearSessionLocks(M4.M4App.Session.SessionID);
                M4.M4App.OpenLockAdapter.TryClearSessionLocks(M4.M4App.Session.SessionID);
                M4.M4App.Session.CloseSession();
            }
            M4.M4App.SaveUserDBDefinitions();
            M4.M4App.SaveUserSettings();
        }

        private void ApplicationDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            OnUnhandledException(e.Exception);
            e.Handled = true;
        }

        private void OnAppDomainUnhandledException(object sender, System.UnhandledExceptionEventArgs args)
        {
            OnUnhandledException(new Exception(args.ExceptionObject.ToString()));
        }

        private void OnUnhandledException(Exception exception)
        {
            ShowExceptionMessage("Unexpected exception.", exception.Message);
            M4.Tools.LogManager.LogException("Unexpected exception.", exception);
            try
            {
                CloseApplication();
            }
            catch (Exception ex)
            {
                LogException("Exception on Application.CloseApplication.", ex);
            }

            Dispatcher.Invoke(() => System.Windows.Application.Current.Shutdown(99));
        }

        private void LogException(string sMessage, Exception exception)
        {
            try
            {
                M4.Tools.LogManager.LogException(sMessage, exception);
            }
            catch (Exception ex)
            {
                ShowExceptionMessage("Error writing exception report", ex.Message);
            }
        }

        private void ShowExceptionMessage(string title, string message)
        {
            try
            {
                System.Windows.MessageBox.Show(title + ": \r\n\r\n" + message, M4.M4App.AppProperties.AppName, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            catch (Exception) { }
        }

        internal Microsoft.VisualBasic.ApplicationServices.AssemblyInfo Info
        {
            [DebuggerHidden]
            get => new Microsoft.VisualBasic.ApplicationServices.AssemblyInfo(System.Reflection.Assembly.GetExecutingAssembly());
        }

        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
                return;
            this._contentLoaded = true;
            global::System.Uri resourceLocater = new global::System.Uri("/M4CustomApplication;component/application.xaml", UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [STAThread]
        [DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public static void Main()
        {
            Application app = new Application();
            app.InitializeComponent();
            app.Run();
        }
    }
}
