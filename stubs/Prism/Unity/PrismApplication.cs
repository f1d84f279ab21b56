// Stand-in for Prism (not served by the package registry here): own code, only the members InfoMail calls.
using System.Windows;
using CommonServiceLocator;
using Prism.Ioc;
using Unity;

[assembly: System.Windows.Markup.XmlnsDefinition("http://prismlibrary.com/", "Prism.Unity")]

namespace Prism.Unity
{
    /// <summary>
    /// Application base: on startup it creates the Unity container, lets the app register its
    /// types, points ServiceLocator at the container, then creates and shows the shell.
    /// </summary>
    public abstract class PrismApplication : Application
    {
        public IContainerProvider Container { get; private set; }

        protected abstract Window CreateShell();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            IUnityContainer unity = new UnityContainer();
            UnityContainerExtension extension = new UnityContainerExtension(unity);
            Container = extension;
            RegisterTypes(extension);
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocatorAdapter(unity));
            Window shell = CreateShell();
            MainWindow = shell;
            shell.Show();
        }
    }
}
