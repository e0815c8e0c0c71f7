using System.Windows.Forms;

namespace Garvavia.GUI
{
	public static class ControlMethods
	{
		public enum InvokeOptions
		{
			OnlyWhenVisible,
			Always
		}
		
		public static void InvokeOnRequired(this Control cntrl, MethodInvoker action, InvokeOptions invokeOptions = InvokeOptions.OnlyWhenVisible)
		{
			if (cntrl == null) return;
			// A hidden control drops the action silently unless Always is given.
			if (invokeOptions == InvokeOptions.OnlyWhenVisible && cntrl.Visible == false) return;
			
			// BeginInvoke only queues the action, so the caller returns before it runs.
			if (cntrl.InvokeRequired)
				cntrl.BeginInvoke(action);
			else
				action.Invoke();
		}
	}
}
