// Stand-in for System.Deployment.Application.ApplicationDeployment of the .NET Framework
// (ClickOnce), which Mono lacks: this program is never a ClickOnce install here.
namespace System.Deployment.Application
{
    public static class ApplicationDeployment
    {
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }
    }
}
