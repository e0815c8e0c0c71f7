/*
 * Wraps a license ActiveX control hosted on a form, and also defines a plain license record. Each
 * InvisiForm method first returns a fixed default if the control field is null, then calls the
 * control. Most calls go through ControlMethods.InvokeOnRequired with SendAndWait inside a try,
 * which leaves the default in place when the call throws. The product code given to the
 * constructor is stored once and passed to every Op call. LicenseShutdown disposes the control and
 * clears the field, so afterwards every method returns its default without touching the control.
 */
using System;
using System.Windows.Forms;
using AxLicenseControlLib;
using System.Drawing;
using LicenseControlLib;
using System.ComponentModel;

using Garvavia.GUI;


using System.Security.Cryptography.X509Certificates;


namespace Garvavia.Framework
{
    /// <summary>
    /// Plain data record of a license state; it only holds values and does no checking of its own.
    /// </summary>
    public class LicenseSettings
    {
        public bool Valid;
        public int Version;
        public int DaysRemaining;
        public bool Enterprise;
        /// <summary>
        /// Builds a record marked not valid, with zero days left, Version 12, MachineCount 2 and
        /// both flags true. The last three assignments repeat the field initializers, which already
        /// ran when the object was created.
        /// </summary>
        public static LicenseSettings GetDemoLicense()
        {
            LicenseSettings status = new LicenseSettings();
            status.Valid = false;
            status.Version = 12;
            status.DaysRemaining = 0;
            status.MachineCount = 2;
            status.UsesEnterprise = true;
            status.UsesesMachineCount = true;
            return status;
        }
        /// <summary>
        /// These initializers give every new instance, not only the demo one, a machine count of 2
        /// and both flags set.
        /// </summary>
        public int MachineCount = 2;
        public bool UsesEnterprise = true;
        public bool UsesesMachineCount = true;
    }
    /*
   *
   *    THIS IS InvisiForm
   *
   */

    public class InvisiForm : Form
    {
        /// <summary>
        /// Set once in the constructor by casting Products to GARVAVIA_PRODUCT. The cast keeps the
        /// numeric value, so the two enums must line up for Op calls to name the right product.
        /// </summary>
        GARVAVIA_PRODUCT m_ProductCode;

        /// <summary>
        /// InitializeComponent creates the ActiveX control, so the control field is non-null from
        /// here until LicenseShutdown.
        /// </summary>
        public InvisiForm(Products productCode)
        {
            m_ProductCode = (GARVAVIA_PRODUCT)productCode;
            InitializeComponent();
        }

        /// <summary>
        /// Passes only if four steps pass in order: the control is present, the internal EXE check
        /// succeeds, the OCX check succeeds for the given class ID, and the control verifies the
        /// upgrade dialog executable. The first failure returns false, and later steps do not run.
        /// </summary>
        public bool SignatureCheck()
        {
            if (axLicenseActiveXControl1 == null) return false;

            if (InternalVerificationTool.CheckGarvaviaInternalSignatureEXE() == false)
                return false;

            if (InternalVerificationTool.CheckGarvaviaInternalSignatureOCX("{D884BBEF-1A43-486C-B23B-FE7E9E2CB86B}") == false)
                return false;

            string UD_EXE = @"C:\Program Files (x86)\Common Files\Garvavia Software\Licensing\GarvaviaUpgradeDialog.exe";
            // Stays false if VerifyFileSignature throws or returns anything other than
            // PSERR_SUCCESS; in the throwing case the exception message goes to the console.
            bool signature_good = false;

            ControlMethods.InvokeOnRequired(axLicenseActiveXControl1, delegate
            {
                try
                {
                    // UD_EXE is passed by ref because the control's method signature requires it.
                    LicenseControlLib.PSLICENSE_ERRORCODE check = axLicenseActiveXControl1.VerifyFileSignature(ref UD_EXE);

                    signature_good = check == PSLICENSE_ERRORCODE.PSERR_SUCCESS;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine("{0}", ex.Message);
                }
            }, ControlMethods.InvokeOptions.SendAndWait);


            return signature_good;

        }

        /// <summary>
        /// Runs any operation for the stored product with the fixed arguments 12 and 0, while the
        /// named wrappers below pass 1 as the last argument. Returns PSERR_UNEXPECTED when the
        /// control is gone or the call throws, so callers cannot tell those cases apart from a
        /// PSERR_UNEXPECTED reported by the control.
        /// </summary>
        public LicenseControlLib.PSLICENSE_ERRORCODE DoOp(LicenseControlLib.LICENSESIMOPERATION operation)
        {
            if (axLicenseActiveXControl1 == null) return PSLICENSE_ERRORCODE.PSERR_UNEXPECTED;

            LicenseControlLib.PSLICENSE_ERRORCODE result = PSLICENSE_ERRORCODE.PSERR_UNEXPECTED;

            // The captured result is read right after this call returns, so the method depends on
            // SendAndWait having run the delegate by then.
            ControlMethods.InvokeOnRequired(axLicenseActiveXControl1, delegate
            {
                try
                {
                    result = axLicenseActiveXControl1.Op(operation, m_ProductCode, 12, 0);
                }
                catch
                {

                }
            }, ControlMethods.InvokeOptions.SendAndWait);

            return result;
        }

        /// <summary>
        /// Returns an empty string when the control is missing or the read throws.
        /// </summary>
        public string GetSerial( )
        {
            if (axLicenseActiveXControl1 == null) return "";

            string serial = "";
            ControlMethods.InvokeOnRequired(axLicenseActiveXControl1, delegate
            {
                try
                {
                    serial = axLicenseActiveXControl1.GetSerialNumber;
                }
                catch
                {

                }
            }, ControlMethods.InvokeOptions.SendAndWait);

            return serial;
        }

        /// <summary>
        /// Returns the raw value, or 0 if the control is missing or the call throws. OptionBit
        /// below reads the same value as a bool.
        /// </summary>
        public int GetOptionBit(int index)
        {
            if (axLicenseActiveXControl1 == null) return 0;

            int value = 0;

            ControlMethods.InvokeOnRequired(axLicenseActiveXControl1, delegate
            {
                try
                {
                    value = axLicenseActiveXControl1.GetOptionBit(index);
                }
                catch
                {

                }
            }, ControlMethods.InvokeOptions.SendAndWait);

            return value;
        }

        /// <summary>
        /// Same call shape as DoOp with POPERATION_UPGRADE, but with 1 as the last argument.
        /// </summary>
        public LicenseControlLib.PSLICENSE_ERRORCODE Upgrade()
        {
            if (axLicenseActiveXControl1 == null) return PSLICENSE_ERRORCODE.PSERR_UNEXPECTED;

            LicenseControlLib.PSLICENSE_ERRORCODE result = PSLICENSE_ERRORCODE.PSERR_UNEXPECTED;

            ControlMethods.InvokeOnRequired(axLicenseActiveXControl1, delegate
            {
                try
                {
                    result = axLicenseActiveXControl1.Op(LICENSESIMOPERATION.POPERATION_UPGRADE, m_ProductCode, 12, 1);
                }
                catch
                {

                }
            }, ControlMethods.InvokeOptions.SendAndWait);

            return result;
        }

        /// <summary>
        /// Follows Upgrade's pattern with POPERATION_ALLOCATE.
        /// </summary>
        public LicenseControlLib.PSLICENSE_ERRORCODE Allocate()
        {
            if (axLicenseActiveXControl1 == null) return PSLICENSE_ERRORCODE.PSERR_UNEXPECTED;

            LicenseControlLib.PSLICENSE_ERRORCODE result = PSLICENSE_ERRORCODE.PSERR_UNEXPECTED;

            ControlMethods.InvokeOnRequired(axLicenseActiveXControl1, delegate
            {
                try
                {
                    result = axLicenseActiveXControl1.Op(LICENSESIMOPERATION.POPERATION_ALLOCATE, m_ProductCode, 12, 1);
                }
                catch
                {

                }
            }, ControlMethods.InvokeOptions.SendAndWait);

            return result;
        }

        /// <summary>
        /// Follows Upgrade's pattern with POPERATION_READ.
        /// </summary>
        public LicenseControlLib.PSLICENSE_ERRORCODE Read()
        {
            if (axLicenseActiveXControl1 == null) return PSLICENSE_ERRORCODE.PSERR_UNEXPECTED;

            LicenseControlLib.PSLICENSE_ERRORCODE result = PSLICENSE_ERRORCODE.PSERR_UNEXPECTED;

            ControlMethods.InvokeOnRequired(axLicenseActiveXControl1, delegate
            {
                try
                {
                    result = axLicenseActiveXControl1.Op(LICENSESIMOPERATION.POPERATION_READ, m_ProductCode, 12, 1);
                }
                catch
                {

                }
            }, ControlMethods.InvokeOptions.SendAndWait);

            return result;
        }

        /// <summary>
        /// Follows Upgrade's pattern with POPERATION_RELEASE.
        /// </summary>
        public LicenseControlLib.PSLICENSE_ERRORCODE Release()
        {
            if (axLicenseActiveXControl1 == null) return PSLICENSE_ERRORCODE.PSERR_UNEXPECTED;

            LicenseControlLib.PSLICENSE_ERRORCODE result = PSLICENSE_ERRORCODE.PSERR_UNEXPECTED;

            ControlMethods.InvokeOnRequired(axLicenseActiveXControl1, delegate
            {
                try
                {
                    result = axLicenseActiveXControl1.Op(LICENSESIMOPERATION.POPERATION_RELEASE, m_ProductCode, 12, 1);
                }
                catch
                {

                }
            }, ControlMethods.InvokeOptions.SendAndWait);

            return result;
        }

        /// <summary>
        /// Unlike the wrappers above, this method and the getters through UniqueID read the control
        /// directly on the calling thread, with no InvokeOnRequired and no try. Any exception from
        /// the control therefore reaches the caller.
        /// </summary>
        public int DaysRemaining()
        {
            if (axLicenseActiveXControl1 == null) return 0;

            return axLicenseActiveXControl1.DaysLeft;
        }

        public GARVAVIA_PRODUCT Product()
        {
            // The null-guard default is PDTR_INVALID_PRODUCT, not the product code given to the
            // constructor.
            if (axLicenseActiveXControl1 == null) return GARVAVIA_PRODUCT.PDTR_INVALID_PRODUCT;

            return axLicenseActiveXControl1.product;
        }

        public int FamilyCode()
        {
            if (axLicenseActiveXControl1 == null) return 0;

            return axLicenseActiveXControl1.Family;
        }

        /// <summary>
        /// Any nonzero value counts as set; for example, a raw value of 4 gives true.
        /// </summary>
        public bool OptionBit(int i)
        {
            if (axLicenseActiveXControl1 == null) return false;

            return axLicenseActiveXControl1.GetOptionBit(i) != 0;
        }

        public string UserName()
        {
            if (axLicenseActiveXControl1 == null) return "";

            return axLicenseActiveXControl1.GetUserName;
        }

        public string CompanyName()
        {
            if (axLicenseActiveXControl1 == null) return "";

            return axLicenseActiveXControl1.GetCompanyName;
        }

        public string SerialNumber()
        {
            if (axLicenseActiveXControl1 == null) return "";

            return axLicenseActiveXControl1.GetSerialNumber;
        }

        public string ProductName( )
        {
            if (axLicenseActiveXControl1 == null) return "";

            return axLicenseActiveXControl1.GetProductName;
        }

        public string LicenseTypeName( )
        {
            if (axLicenseActiveXControl1 == null) return "";

            return axLicenseActiveXControl1.GetLicenseTypeName;
        }

        public string UniqueID( )
        {
            if (axLicenseActiveXControl1 == null) return "";

            return axLicenseActiveXControl1.GetUniqueID;
        }

        /// <summary>
        /// The product is cast to GARVAVIA_PRODUCT on each call, so it can differ from the product
        /// code stored at construction.
        /// </summary>
        public string GetErrorString( LicenseControlLib.PSLICENSE_ERRORCODE errorCode, LicenseControlLib.LICENSESIMOPERATION operation, Products product )
        {
            if (axLicenseActiveXControl1 == null) return "";

            string error = "";
            ControlMethods.InvokeOnRequired(axLicenseActiveXControl1, delegate
            {
                try
                {
                    error = axLicenseActiveXControl1.GetErrorString(errorCode, operation, (GARVAVIA_PRODUCT)product);
                }
                catch
                {

                }
            }, ControlMethods.InvokeOptions.SendAndWait);

            return error;
        }

        /// <summary>
        /// Disposes the control on its own thread, then clears the field outside the delegate. Any
        /// later call, including a second shutdown, returns early at the null guard.
        /// </summary>
        public void LicenseShutdown( )
        {
            if (axLicenseActiveXControl1 == null) return;

            ControlMethods.InvokeOnRequired(axLicenseActiveXControl1, delegate
            {
                try
                {
                    axLicenseActiveXControl1.Dispose();
                }
                catch
                {

                }
            }, ControlMethods.InvokeOptions.SendAndWait);
            axLicenseActiveXControl1 = null;
        }

        /** Required designer variable. */
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created in InitializeComponent and set to null only by LicenseShutdown; every wrapper
        /// checks it for null before use.
        /// </summary>
        private AxLicenseControlLib.AxLicenseActiveXControl axLicenseActiveXControl1;

        /** Required method for Designer support - do not modify
          * the contents of this method with the code editor. */
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvisiForm));
            this.axLicenseActiveXControl1 = new AxLicenseControlLib.AxLicenseActiveXControl();
            ((System.ComponentModel.ISupportInitialize)(this.axLicenseActiveXControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // axLicenseActiveXControl1
            // 
            this.axLicenseActiveXControl1.Enabled = true;
            this.axLicenseActiveXControl1.Location = new System.Drawing.Point(142, 83);
            this.axLicenseActiveXControl1.Name = "axLicenseActiveXControl1";
            this.axLicenseActiveXControl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axLicenseActiveXControl1.OcxState")));
            this.axLicenseActiveXControl1.Size = new System.Drawing.Size(100, 50);
            this.axLicenseActiveXControl1.TabIndex = 0;
            // 
            // InvisiForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.axLicenseActiveXControl1);
            this.Name = "InvisiForm";
            ((System.ComponentModel.ISupportInitialize)(this.axLicenseActiveXControl1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposes the designer container only when disposing is true and the container exists,
        /// then lets Form dispose itself. A control still in Controls is disposed along with the
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
