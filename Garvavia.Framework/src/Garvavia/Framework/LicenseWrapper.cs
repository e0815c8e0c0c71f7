/*
 * Wraps a licensing component, reached through one InvisiForm instance, behind the ILicensing
 * methods for a single product chosen at construction. Startup checks the application signature,
 * tries to allocate a license and falls back to Upgrade when that fails. KeepAlive reads the
 * license again, and ShutDown releases it and disposes the form. GetLicenseSettings combines these
 * calls into a LicenseSettings result: a demo license when allocation fails or a demo family code
 * applies, a bare validity flag for the service products, and for the rest an enterprise flag and
 * machine count taken from the license family code. All methods share the one InvisiForm field, so
 * its state carries from call to call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Garvavia.Configuration;
using Garvavia.GUI;

namespace Garvavia.Framework
{
    /// <summary>
    /// Owns the InvisiForm it creates and implements IDisposable so that LicenseShutdown runs when
    /// the wrapper is disposed or finalized.
    /// </summary>
    public class LicenseWrapper : ILicensing, IDisposable
    {

        #region SIMWRAPPER_FAMILY constants
        //*****************************************************
        //*****************************************************
        //		FAMILY DEFINES - FOR RELEASE PRODUCTS
        //*****************************************************
        //*****************************************************
        private static int SIMWRAPPER_FAMILY_PMAIL_STANDARD = 1300;
        /// <summary>
        /// The two demo codes here are compared in GetLicenseSettings to recognise the demo
        /// licenses of EmailService and ImportService; they are static fields rather than
        /// constants, so they cannot serve as switch labels.
        /// </summary>
        private static int SIMWRAPPER_FAMILY_PMAIL_DEMO = 1299;
        private static int SIMWRAPPER_FAMILY_PPORT_DEMO = 0;
        private static int SIMWRAPPER_FAMILY_PPORT_STANDARD = 1301;

        /// <summary>
        /// The IIoT family codes run consecutively, one per tier; the numeric suffix of each name
        /// is the machine count that IIoTMachineCountStandard or IIoTMachineCountEnterprise returns
        /// for that code, and each DEMO code maps to 2.
        /// </summary>
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARDDEMO = 1699;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISEDEMO = 1700;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD1 = 1701;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD2 = 1702;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD4 = 1703;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD8 = 1704;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD12 = 1705;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD16 = 1706;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD24 = 1707;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD32 = 1708;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD40 = 1709;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD48 = 1710;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD56 = 1711;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD64 = 1712;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD72 = 1713;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD80 = 1714;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD88 = 1715;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD96 = 1716;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD104 = 1717;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD112 = 1718;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD120 = 1719;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD128 = 1720;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD136 = 1721;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD144 = 1722;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD152 = 1723;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD160 = 1724;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD168 = 1725;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD176 = 1726;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD184 = 1727;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD192 = 1728;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD200 = 1729;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD208 = 1730;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD216 = 1731;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD224 = 1732;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD232 = 1733;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD240 = 1734;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD248 = 1735;
        private const int SIMWRAPPER_FAMILY_PIIOT_STANDARD256 = 1736;

        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE1 = 1737;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE2 = 1738;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE4 = 1739;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE8 = 1740;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE12 = 1741;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE16 = 1742;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE24 = 1743;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE32 = 1744;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE40 = 1745;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE48 = 1746;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE56 = 1747;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE64 = 1748;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE72 = 1749;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE80 = 1750;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE88 = 1751;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE96 = 1752;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE104 = 1753;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE112 = 1754;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE120 = 1755;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE128 = 1756;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE136 = 1757;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE144 = 1758;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE152 = 1759;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE160 = 1760;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE168 = 1761;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE176 = 1762;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE184 = 1763;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE192 = 1764;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE200 = 1765;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE208 = 1766;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE216 = 1767;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE224 = 1768;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE232 = 1769;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE240 = 1770;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE248 = 1771;
        private const int SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE256 = 1772;

        #endregion



        /// <summary>
        /// Set once at the end of Dispose(bool) so that later Dispose calls and the finalizer
        /// return at once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Created in the constructor and never reassigned, and every license operation and
        /// property lookup goes through it; ShutDown and Dispose both dispose it without clearing
        /// the field.
        /// </summary>
        private InvisiForm m_InvisiForm;
        /// <summary>
        /// Decides which products count as services in the Check methods and which demo family code
        /// applies, and is passed to GetErrorString so that messages match the product.
        /// </summary>
        private Products m_Product;

        /// <summary>
        /// GetSettings only calls Contains on this list, so order does not matter; every entry also
        /// needs a case in IIoTMachineCountEnterprise, or it would yield a machine count of 0.
        /// </summary>
        private int[] IIoTEnterpriseNums =
        {
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISEDEMO,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE1,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE2,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE4,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE8,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE12,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE16,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE24,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE32,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE40,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE48,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE56,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE64,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE72,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE80,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE88,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE96,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE104,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE112,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE120,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE128,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE136,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE144,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE152,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE160,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE168,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE176,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE184,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE192,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE200,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE208,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE216,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE224,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE232,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE240,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE248,
            SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE256
        };

        /// <summary>
        /// Standard counterpart of IIoTEnterpriseNums with the same rule: every entry needs a
        /// matching case in IIoTMachineCountStandard.
        /// </summary>
        private int[] IIoTStandardNums = {
            SIMWRAPPER_FAMILY_PIIOT_STANDARDDEMO,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD1,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD2,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD4,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD8,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD12,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD16,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD24,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD32,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD40,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD48,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD56,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD64,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD72,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD80,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD88,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD96,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD104,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD112,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD120,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD128,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD136,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD144,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD152,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD160,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD168,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD176,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD184,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD192,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD200,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD208,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD216,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD224,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD232,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD240,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD248,
            SIMWRAPPER_FAMILY_PIIOT_STANDARD256
        };
        
        /// <summary>
        /// Stores the product and creates its InvisiForm at once; no license is allocated until
        /// StartupOrUpgrade, Alloc or GetLicenseSettings is called.
        /// </summary>
        public LicenseWrapper(Products productCode)
        {
            m_Product = productCode;
            m_InvisiForm = new InvisiForm(m_Product);
        }


        public void Dispose()
        {
            // Suppressing finalization after the full dispose stops the finalizer from running
            // Dispose(false) and calling LicenseShutdown a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing; the flag is set only after LicenseShutdown
            // has returned.
            if (disposed) return;

            // The form itself is disposed only on an explicit Dispose, because from the finalizer
            // other managed objects may already be finalized; LicenseShutdown below runs on both
            // paths.
            if (disposing)
            {
                // Dispose managed objects
                m_InvisiForm.Dispose();
            }
            // Free your own state (unmanaged objects).
            m_InvisiForm.LicenseShutdown();

            disposed = true;
        }

        ~LicenseWrapper()
        {
            // Passing false skips disposing the form, so only LicenseShutdown runs.
            Dispose(false);
        }


        /// <summary>
        /// Returns true when the signature check passes and a license allocates; on allocation
        /// failure it returns whatever Upgrade returns. errstring is always overwritten: empty if
        /// there is no form, the corruption message on a failed signature, and otherwise a success
        /// message or the Upgrade message.
        /// </summary>
        public bool StartupOrUpgrade(ref string errstring)
        {
            errstring = "";

            if (m_InvisiForm == null)
                return false;


            // Comes before Allocate, so a failed check returns false without trying to allocate or
            // upgrade.
            if (!m_InvisiForm.SignatureCheck())
            {
                errstring = "Error 11985 - This application is corrupted. Contact support@licensing.example for assistance.";
                return false;
            }

            // Allocate reports success as 0; any nonzero result counts as no license and goes to
            // Upgrade instead of failing.
            if (m_InvisiForm.Allocate() != 0)
                return Upgrade(ref errstring);

            errstring = "Product is licensed correctly.";
            return true;
        }

        /// <summary>
        /// Makes the same checks as StartupOrUpgrade but has no Upgrade fallback: a failed
        /// allocation returns false with errstring left empty, which GetLicenseSettings uses to
        /// choose a demo license without starting an upgrade.
        /// </summary>
        public bool Alloc(ref string errstring)
        {
            errstring = "";

            if (m_InvisiForm == null)
                return false;


            if (!m_InvisiForm.SignatureCheck())
            {
                errstring = "Error 11985 - This application is corrupted. Contact support@licensing.example for assistance.";
                return false;
            }


            if (m_InvisiForm.Allocate() != 0)
                return false;

            errstring = "Product is licensed correctly.";
            return true;
        }



        /// <summary>
        /// Maps the upgrade result to a message: success and user cancellation get fixed texts, and
        /// any other error code is turned into text by GetErrorString for the upgrade operation and
        /// the current product. Only success returns true.
        /// </summary>
        public bool Upgrade(ref string errstring)
        {
            errstring = "";


            if (m_InvisiForm == null)
                return false;


            LicenseControlLib.PSLICENSE_ERRORCODE err = m_InvisiForm.Upgrade();
            
            if (err == LicenseControlLib.PSLICENSE_ERRORCODE.PSLICENSE_ERROR_SUCCESS)
            {
                errstring = "Successful Registration.";
                return true;
            }
            // Cancellation gets its own text here and does not go through GetErrorString.
            if(err == LicenseControlLib.PSLICENSE_ERRORCODE.PSLICENSE_ERROR_OPERATION_CANCELLED)
            {
                errstring = "User cancelled the upgrade.";
                return false;
            }

            errstring = m_InvisiForm.GetErrorString(err, LicenseControlLib.LICENSESIMOPERATION.PSOPERATION_UPGRADE, m_Product);
            return false;
        }

        /// <summary>
        /// Reads the license again as a heartbeat; it returns true only when Read reports success,
        /// and otherwise errstring holds the product-specific text for the error code.
        /// </summary>
        public bool KeepAlive(ref string errstring)
        {
            errstring = "";

            if (m_InvisiForm == null)
                return false;


            LicenseControlLib.PSLICENSE_ERRORCODE err = m_InvisiForm.Read();
            if (err == LicenseControlLib.PSLICENSE_ERRORCODE.PSLICENSE_ERROR_SUCCESS)
            {
                errstring = "Successful License Heartbeat.";
                return true;
            }


            errstring = m_InvisiForm.GetErrorString(err, LicenseControlLib.LICENSESIMOPERATION.PSOPERATION_READ, m_Product);
            return false;
        }

        /// <summary>
        /// Releases the license and then disposes the form whether or not the release succeeded, so
        /// no further license calls should follow; the return value and errstring report only the
        /// release result.
        /// </summary>
        public bool ShutDown(ref string errstring)
        {
            errstring = "";

            if (m_InvisiForm == null)
                return false;


            LicenseControlLib.PSLICENSE_ERRORCODE err = m_InvisiForm.Release();
            bool good = (err == LicenseControlLib.PSLICENSE_ERRORCODE.PSLICENSE_ERROR_SUCCESS);

            if(good)
                errstring = "License Released.";
            else
                errstring = m_InvisiForm.GetErrorString(err, LicenseControlLib.LICENSESIMOPERATION.PSOPERATION_READ, m_Product);

            // Comes after the message is built, because GetErrorString above still needs the form.
            m_InvisiForm.Dispose();
            return good;
        }


        /// <summary>
        /// Same as GetLicenseSettings(true): it skips the Alloc-only attempt and goes straight to
        /// StartupOrUpgrade.
        /// </summary>
        public LicenseSettings GetLicenseSettingsOrUpgrade()
        {
            var ret = GetLicenseSettings(true);

            return ret;
        }

        /// <summary>
        /// EmailService, MDCExportService, PDMExportService and ImportService give false, and every
        /// other product gives true; CheckProductUsesMachineCount tests the same four products, so
        /// the two flags are always equal for a given product.
        /// </summary>
        private bool CheckProductUsesEnterprise()
        {
            if (m_Product == Products.EmailService || m_Product == Products.MDCExportService || m_Product == Products.PDMExportService || m_Product == Products.ImportService)
                return false;

            return true;
        }

        /// <summary>
        /// Same product list and result as CheckProductUsesEnterprise; GetLicenseSettings tests
        /// both flags to pick the service branch.
        /// </summary>
        private bool CheckProductUsesMachineCount()
        {
            if (m_Product == Products.EmailService || m_Product == Products.MDCExportService || m_Product == Products.PDMExportService || m_Product == Products.ImportService)
                return false;

            return true;
        }

        /// <summary>
        /// Builds the LicenseSettings for the product. With displayUpgradeDialog false, a failed
        /// Alloc yields the demo license at once. After that, StartupOrUpgrade decides validity;
        /// the demo family codes of EmailService and ImportService give a demo license with real
        /// days remaining; the four service products end valid; and the rest get their enterprise
        /// flag and machine count from CheckFamilyInfo.
        /// </summary>
        public LicenseSettings GetLicenseSettings(bool displayUpgradeDialog = false)
        {
            var retSettings = new LicenseSettings();

            // Lost whenever retSettings is replaced by GetDemoLicense, so it survives only on
            // paths that keep this object.
            retSettings.Version = 12;

            string errorstring = String.Empty;

            if (!displayUpgradeDialog)
            {
                // Alloc comes first so that a missing license gives a demo result without an
                // upgrade attempt; if it succeeds, StartupOrUpgrade below runs SignatureCheck and
                // Allocate a second time.
                if (!Alloc(ref errorstring))
                {
                    retSettings = LicenseSettings.GetDemoLicense();

                    retSettings.UsesEnterprise = CheckProductUsesEnterprise();
                    retSettings.UsesesMachineCount = CheckProductUsesMachineCount();
                    return retSettings;
                }
            }

            // When displayUpgradeDialog is true this is the first allocation attempt and may go
            // through Upgrade; a failure returns the settings marked invalid rather than a demo
            // license.
            if (!StartupOrUpgrade(ref errorstring))
            {
                retSettings.Valid = false;
                // Set to 1 on this path instead of being read from the form.
                retSettings.DaysRemaining = 1;

                retSettings.UsesEnterprise = CheckProductUsesEnterprise();
                retSettings.UsesesMachineCount = CheckProductUsesMachineCount();
                return retSettings;
            }

            // Set before the demo check, but the demo branch replaces retSettings, so it sets them
            // again.
            retSettings.UsesEnterprise = CheckProductUsesEnterprise();
            retSettings.UsesesMachineCount = CheckProductUsesMachineCount();

            // && binds tighter than ||, so this reads (EmailService with the PMAIL demo family) or
            // (ImportService with the PPORT demo family); other products never take this branch.
            if (m_Product == Products.EmailService && GetFamilyCode() == SIMWRAPPER_FAMILY_PMAIL_DEMO || m_Product == Products.ImportService && GetFamilyCode() == SIMWRAPPER_FAMILY_PPORT_DEMO)
            {
                retSettings = LicenseSettings.GetDemoLicense();
                retSettings.DaysRemaining = GetDaysRemaining();

                retSettings.UsesEnterprise = CheckProductUsesEnterprise();
                retSettings.UsesesMachineCount = CheckProductUsesMachineCount();

                return retSettings;
            }

            // Read from the form only now, after StartupOrUpgrade has succeeded.
            retSettings.DaysRemaining = GetDaysRemaining();

            // Both flags come from the same product list, so this holds for exactly the four
            // service products, which need no family lookup and are valid once StartupOrUpgrade
            // has succeeded.
            if (!retSettings.UsesesMachineCount && !retSettings.UsesEnterprise)
            {
                retSettings.Valid = true;
                return retSettings;
            }

            // Enterprise is passed by ref to the settings field, so CheckFamilyInfo writes it
            // directly; CheckFamilyInfo also calls ShutDown, so the license is released and the
            // form disposed before this method returns.
            int machineCount = 0;
            if (CheckFamilyInfo(ref errorstring, ref retSettings.Enterprise, ref machineCount))
            {
                // Example: for IIOT with family code ENTERPRISE48, GetSettings finds the code in
                // IIoTEnterpriseNums and sets Enterprise true and machineCount 48, so the result
                // is valid with MachineCount 48.
                retSettings.MachineCount = machineCount;
                retSettings.Valid = true;
                return retSettings;
            }
            else
            {
                // GetSettings sets -1 with Enterprise false when the product is not IIOT or the
                // code is in neither list, so such products fall back to a valid non-enterprise
                // license for 2 machines; an exception in GetSettings leaves machineCount 0 and
                // lands in the demo branch.
                if (machineCount == -1 && !retSettings.Enterprise)
                {
                    retSettings.Enterprise = false;
                    retSettings.MachineCount = 2;
                    retSettings.Valid = true;
                    return retSettings;
                }
                else
                {
                    // Unlike the other demo branches, this one does not set UsesEnterprise and
                    // UsesesMachineCount again, so they keep the values GetDemoLicense gives.
                    retSettings = LicenseSettings.GetDemoLicense();
                    return retSettings;
                }
            }
                                   
        }



        /// <summary>
        /// This getter and the ones below forward straight to the form and, unlike the bool methods
        /// above, have no null check of their own.
        /// </summary>
        public int GetDaysRemaining()
        {
            return m_InvisiForm.DaysRemaining();
        }
        /// <summary>
        /// Drives the demo check in GetLicenseSettings and the IIoT classification in GetSettings.
        /// </summary>
        public int GetFamilyCode()
        {
            return m_InvisiForm.FamilyCode();
        }
        /// <summary>
        /// index goes to OptionBit unchanged, with no range check here.
        /// </summary>
        public bool GetOptionBit(int index)
        {
            return m_InvisiForm.OptionBit(index);
        }
        public string GetUserName()
        {
            return m_InvisiForm.UserName();
        }
        public string GetLicenseTypeName()
        {
            return m_InvisiForm.LicenseTypeName();
        }
        public string GetUniqueID()
        {
            return m_InvisiForm.UniqueID();
        }

        public string GetCompanyName()
        {
            return m_InvisiForm.CompanyName();
        }

        public string GetSerialNumber()
        {
            return m_InvisiForm.SerialNumber();
        }







        /// <summary>
        /// Reads the license, derives the enterprise flag and machine count through GetSettings,
        /// then always calls ShutDown, so the license is released and the form disposed however
        /// GetSettings ends. An exception from GetSettings becomes a false result with outputs
        /// reset to false and 0, distinct from the -1 that GetSettings sets for an unrecognised
        /// family. errstring keeps whatever value it was passed.
        /// </summary>
        private bool CheckFamilyInfo(ref string errstring, ref bool isEnterprise, ref int machineCount)
        {
            isEnterprise = false;
            machineCount = 0;

            // Read runs before GetSettings queries the family code.
            LicenseControlLib.PSLICENSE_ERRORCODE err = m_InvisiForm.Read();

            bool worked = false;

            try
            {
                worked = GetSettings(ref isEnterprise, ref machineCount);
            }
            catch (Exception)
            {
                worked = false;
                isEnterprise = false;
                machineCount = 0;
            }

            string error = "";
            // ShutDown's message goes into a local that is discarded, and its return value is not
            // used, so a failed release does not change worked.
            ShutDown(ref error);


            return worked;
        }


        /// <summary>
        /// Classifies only the IIOT product, checking the enterprise list before the standard list;
        /// a match returns true with the count from the matching switch. Anything else returns
        /// false with isEnterprise false and machineCount -1, the value that GetLicenseSettings
        /// turns into a 2-machine license.
        /// </summary>
        private bool GetSettings(ref bool isEnterprise, ref int machineCount)
        {


            int fam = GetFamilyCode();

            if (m_Product == Products.IIOT)
            {
                // The two lists hold separate code ranges, so at most one of these is true.
                bool isenterpriseproduct = IIoTEnterpriseNums.Contains(fam);
                bool isstandardproduct = IIoTStandardNums.Contains(fam);

                if (isenterpriseproduct)
                {
                    isEnterprise = true;
                    machineCount = IIoTMachineCountEnterprise(fam);
                    return true;
                }

                if (isstandardproduct)
                {
                    isEnterprise = false;
                    machineCount = IIoTMachineCountStandard(fam);
                    return true;
                }

            }

            isEnterprise = false;
            machineCount = -1;

            return false;

        }

        /// <summary>
        /// Maps each standard family code to its machine count, for example STANDARD24 gives 24 and
        /// STANDARDDEMO gives 2. GetSettings calls this only for codes found in IIoTStandardNums,
        /// each of which has a case, so the default 0 is reached only if a code is added to the
        /// list without a case here.
        /// </summary>
        private int IIoTMachineCountStandard(int FamCode)
        {
            int mc = FamCode;

            switch (mc)
            {
                case SIMWRAPPER_FAMILY_PIIOT_STANDARDDEMO:
                    return 2;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD1:
                    return 1;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD2:
                    return 2;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD4:
                    return 4;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD8:
                    return 8;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD12:
                    return 12;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD16:
                    return 16;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD24:
                    return 24;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD32:
                    return 32;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD40:
                    return 40;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD48:
                    return 48;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD56:
                    return 56;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD64:
                    return 64;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD72:
                    return 72;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD80:
                    return 80;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD88:
                    return 88;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD96:
                    return 96;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD104:
                    return 104;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD112:
                    return 112;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD120:
                    return 120;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD128:
                    return 128;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD136:
                    return 136;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD144:
                    return 144;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD152:
                    return 152;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD160:
                    return 160;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD168:
                    return 168;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD176:
                    return 176;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD184:
                    return 184;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD192:
                    return 192;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD200:
                    return 200;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD208:
                    return 208;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD216:
                    return 216;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD224:
                    return 224;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD232:
                    return 232;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD240:
                    return 240;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD248:
                    return 248;
                case SIMWRAPPER_FAMILY_PIIOT_STANDARD256:
                    return 256;
                default:
                    return 0;
            }
        }


        /// <summary>
        /// Enterprise counterpart of IIoTMachineCountStandard with the same counts, for example
        /// ENTERPRISE200 gives 200 and ENTERPRISEDEMO gives 2; likewise the default 0 applies only
        /// to a code in IIoTEnterpriseNums that has no case here.
        /// </summary>
        private int IIoTMachineCountEnterprise(int FamCode)
        {
            int mc = FamCode;

            switch (mc)
            {
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISEDEMO:
                    return 2;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE1:
                    return 1;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE2:
                    return 2;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE4:
                    return 4;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE8:
                    return 8;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE12:
                    return 12;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE16:
                    return 16;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE24:
                    return 24;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE32:
                    return 32;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE40:
                    return 40;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE48:
                    return 48;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE56:
                    return 56;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE64:
                    return 64;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE72:
                    return 72;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE80:
                    return 80;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE88:
                    return 88;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE96:
                    return 96;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE104:
                    return 104;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE112:
                    return 112;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE120:
                    return 120;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE128:
                    return 128;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE136:
                    return 136;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE144:
                    return 144;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE152:
                    return 152;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE160:
                    return 160;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE168:
                    return 168;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE176:
                    return 176;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE184:
                    return 184;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE192:
                    return 192;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE200:
                    return 200;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE208:
                    return 208;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE216:
                    return 216;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE224:
                    return 224;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE232:
                    return 232;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE240:
                    return 240;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE248:
                    return 248;
                case SIMWRAPPER_FAMILY_PIIOT_ENTERPRISE256:
                    return 256;
                default:
                    return 0;
            }
        }
    }
}
