// Stand-in for System.Deployment.Application.ApplicationDeployment (ClickOnce): a program run here is never network deployed.
namespace System.Deployment.Application
{
    public sealed class ApplicationDeployment
    {
        public static bool IsNetworkDeployed => false;
    }
}
