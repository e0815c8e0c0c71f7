using System.Globalization;
using System.Windows.Forms;

namespace Garvavia.GUI
{
	/// <summary>
	/// A numeric up-down that shows its value with at least DigitsDisplayed digits, padding with
	/// leading zeros.
	/// </summary>
	public class GarvaviaNumericUpDown : NumericUpDown
	{
		private uint m_DigitsDisplayed = 1;

		public uint DigitsDisplayed
		{
			get { return m_DigitsDisplayed; }
			set
			{
				m_DigitsDisplayed = value;
				UpdateEditText();
			}
		}

		protected override void UpdateEditText()
		{
			// As the base class does: take a typed value first, and mark the change as the control's own.
			if (UserEdit)
				ParseEditText();
			ChangingText = true;
			Text = Value.ToString(new string('0', (int)m_DigitsDisplayed), CultureInfo.CurrentCulture);
		}
	}
}
