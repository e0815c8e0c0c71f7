/*
 * Declares the licensing contract: lifecycle calls (startup, allocation, upgrade, keep-alive,
 * shutdown) return success and report failure text through a ref string, alongside queries for
 * license settings, remaining days, option bits and registered owner details.
 */
using Garvavia.GUI;

namespace Garvavia.Framework
{
    public interface ILicensing
    {
        bool StartupOrUpgrade(ref string errstring);

        bool Alloc(ref string errstring);

        bool Upgrade(ref string errstring);

        bool KeepAlive(ref string errstring);

        bool ShutDown(ref string errstring);

        LicenseSettings GetLicenseSettingsOrUpgrade();

        LicenseSettings GetLicenseSettings(bool displayUpgradeDialog = false);

        int GetDaysRemaining();

        int GetFamilyCode();

        bool GetOptionBit(int index);

        string GetUserName();

        string GetCompanyName();

        string GetSerialNumber();
    }
}
