using System.Windows.Forms;

namespace Garvavia.GUI
{
	public static class ControlMethods
	{
		public enum InvokeOptions
		{
			OnlyWhenVisible,
			Always,
			Asynchronous,
			SendAndWait
		}
		
		public static void InvokeOnRequired(this Control cntrl, MethodInvoker action, InvokeOptions invokeOptions = InvokeOptions.OnlyWhenVisible)
		{
			if (cntrl == null) return;
			// A hidden control drops the action silently under OnlyWhenVisible.
			if (invokeOptions == InvokeOptions.OnlyWhenVisible && cntrl.Visible == false) return;
			
			// BeginInvoke only queues the action, so the caller returns before it runs; SendAndWait
			// blocks until it has run, and Asynchronous always queues it.
			if (invokeOptions == InvokeOptions.SendAndWait && cntrl.InvokeRequired)
				cntrl.Invoke(action);
			else if (cntrl.InvokeRequired || invokeOptions == InvokeOptions.Asynchronous)
				cntrl.BeginInvoke(action);
			else
				action.Invoke();
		}
	}
}
