// Stand-in for the licensing ActiveX control's WinForms host (AxLicenseControlLib): it always
// refuses. Every operation answers PSERR_UNEXPECTED and every getter answers empty or zero.
using System.ComponentModel;
using System.Windows.Forms;
using LicenseControlLib;

namespace AxLicenseControlLib
{
	/// <summary>
	/// A plain control with the ActiveX host's initialisation and OcxState, so designer code that
	/// sets it up runs as written.
	/// </summary>
	public class AxLicenseActiveXControl : Control, ISupportInitialize
	{
		public AxHost.State OcxState { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public PSLICENSE_ERRORCODE Op(LICENSESIMOPERATION operation, GARVAVIA_PRODUCT product, int version, int flags)
		{
			return PSLICENSE_ERRORCODE.PSERR_UNEXPECTED;
		}

		public PSLICENSE_ERRORCODE VerifyFileSignature(ref string fileName)
		{
			return PSLICENSE_ERRORCODE.PSERR_UNEXPECTED;
		}

		public string GetErrorString(PSLICENSE_ERRORCODE errorCode, LICENSESIMOPERATION operation, GARVAVIA_PRODUCT product)
		{
			return "The licence server refused the request.";
		}

		public int GetOptionBit(int index)
		{
			return 0;
		}

		public int DaysLeft { get { return 0; } }

		public int Family { get { return 0; } }

		public GARVAVIA_PRODUCT product { get { return GARVAVIA_PRODUCT.PDTR_INVALID_PRODUCT; } }

		public string GetSerialNumber { get { return ""; } }

		public string GetUserName { get { return ""; } }

		public string GetCompanyName { get { return ""; } }

		public string GetProductName { get { return ""; } }

		public string GetLicenseTypeName { get { return ""; } }

		public string GetUniqueID { get { return ""; } }
	}
}
