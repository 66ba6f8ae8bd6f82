/*
 * Starts the WPF application with MainWindow; closing that window ends the application.
 */
using System;
using System.Windows;

namespace WPFTest
{

public class WPFTest_Program
{
    /// <summary>
    /// WPF needs its UI thread in a single-threaded apartment.
    /// </summary>
    [STAThread]
    public static void Main(string[] args)
    {
        Application app = new Application();
        app.ShutdownMode = ShutdownMode.OnMainWindowClose;
        MainWindow window = new MainWindow();
        app.MainWindow = window;
        window.Show();
        app.Run();
    }
}

}
