using System;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using log4net;
using log4net.Config;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.WebService;

namespace RocketLauncher.UI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// Starts the web service and the main window. While BaseWindow and the ini files load, a
    /// splash window shows what is being loaded (AddSplashMessage) until LoadComplete.
    /// </summary>
    public partial class App : System.Windows.Application
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static SplashForm splash;

        /// <summary>
        /// The web service. It exists before the main window, which reads isRunning, and is started
        /// at once when RocketLauncherUI.ini enables it.
        /// </summary>
        public static BaseServer server { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The log4net section of RocketLauncherUI.exe.config
            XmlConfigurator.Configure();
            logger.Info("Starting RocketLauncherUI");

            // The same ini the main window loads, read here for the web service settings.
            RocketLauncherUIIni rluiIni = new RocketLauncherUIIni();
            server = new BaseServer(rluiIni.getWebServicePortNumber());
            if (rluiIni.enablewebservice)
            {
                logger.Info("Starting Web Service on port " + rluiIni.getWebServicePortNumber());
                server.startServer();
            }

            // The splash closes before the main window shows, so the application must not end
            // with it.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            splash = new SplashForm();
            splash.Show();

            // BaseWindow registers process-wide metadata in its constructor, so it is created once.
            BaseWindow window = new BaseWindow();
            MainWindow = window;
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            window.Show();
        }

        /// <summary>
        /// Shows the message on the splash window and lets it repaint, since loading runs on the UI
        /// thread. Does nothing once loading is complete.
        /// </summary>
        public static void AddSplashMessage(string message)
        {
            if (splash != null)
            {
                splash.setMessage(message);
                splash.Dispatcher.Invoke(DispatcherPriority.Render, new Action(delegate { }));
            }
        }

        /// <summary>
        /// Closes the splash window. Called by the main window when its loading ends.
        /// </summary>
        public static void LoadComplete()
        {
            if (splash != null)
            {
                splash.Close();
                splash = null;
            }
        }
    }
}
