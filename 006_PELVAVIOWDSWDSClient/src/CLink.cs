/*
 * Builds a web service proxy and sends one HelloServer probe. On failure it asks the user whether
 * to retry, waits three seconds and probes once more. It exits the application if the user cancels
 * or the second probe also fails.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace PELVAVIO.WDS.WDSClient
{
	public class CLink	//链接工具
	{
		public CLink()
		{
		}
		//获得链接
		internal PELVAVIO.WDS.WDSClient.WDSWebService.WDSWebServiceManage GetLink()
		{
			WDSWebService.WDSWebServiceManage o = new WDSWebService.WDSWebServiceManage();
			try
			{
				o.HelloServer();
			}
			catch (Exception loE)
			{
				if (MessageBox.Show(loE.Message + "请等待PDA重新连接！", "异常！",
					MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1) == DialogResult.Retry)
				{
					System.Threading.Thread.Sleep(3000);
					try
					{
						o.HelloServer();
					}
					catch
					{
						MessageBox.Show("网络无法连接！", "异常！",MessageBoxButtons.RetryCancel,
							MessageBoxIcon.Exclamation,
							MessageBoxDefaultButton.Button1);
						Application.Exit();
					}
				}
				else
					Application.Exit();					

			}

			return o;
			
		}
	}
}
