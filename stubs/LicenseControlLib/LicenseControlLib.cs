// Stand-in for the licensing ActiveX control's interop (LicenseControlLib): it always refuses.
// It holds only what Garvavia.Framework uses; no licence server stands behind it.
using System.Runtime.InteropServices;

namespace LicenseControlLib
{
	/// <summary>
	/// Result of a licensing call; the success member has two names because the callers use both.
	/// </summary>
	public enum PSLICENSE_ERRORCODE
	{
		PSERR_SUCCESS = 0,
		PSLICENSE_ERROR_SUCCESS = PSERR_SUCCESS,
		PSERR_UNEXPECTED = 1,
		PSLICENSE_ERROR_OPERATION_CANCELLED = 2
	}

	/// <summary>
	/// Licensing operations; the callers use both the POPERATION_ and PSOPERATION_ names.
	/// </summary>
	public enum LICENSESIMOPERATION
	{
		POPERATION_ALLOCATE = 0,
		POPERATION_READ = 1,
		POPERATION_RELEASE = 2,
		POPERATION_UPGRADE = 3,
		PSOPERATION_READ = POPERATION_READ,
		PSOPERATION_UPGRADE = POPERATION_UPGRADE
	}

	/// <summary>
	/// The product a licence is asked for, the same code as Garvavia.Framework.Products.
	/// </summary>
	public enum GARVAVIA_PRODUCT
	{
		PDTR_INVALID_PRODUCT = 0
	}

	/// <summary>
	/// The control's own interface. Its challenge is refused with an exception rather than
	/// answered, since a fixed answer could still match some challenge.
	/// </summary>
	public class LicenseActiveXControl
	{
		public int Reserved(int mode, int challenge)
		{
			throw new COMException("The licence server refused the request.");
		}
	}
}
