/*
 * Marks an installer class so InstallUtil can register the MMC snap-in.
 */
using Microsoft.ManagementConsole;

namespace ValvoRa
{
    [System.ComponentModel.RunInstaller(true)]
    public class InstallUtilSupport : SnapInInstaller
    {
        public InstallUtilSupport()
        {
        }
    }
}
