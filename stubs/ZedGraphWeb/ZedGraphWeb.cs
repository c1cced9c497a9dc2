// Stand-in for ZedGraph's web control (ZedGraphWeb), a separate library that no registry serves:
// only the members the report pages use. Before the page renders, it raises RenderGraph with a
// GraphPane of the control's size, draws the pane with the served ZedGraph and sends the chart as
// the page's PNG image.
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.UI.WebControls;

namespace ZedGraph
{
	public delegate void ZedGraphWebControlEventHandler(Graphics g, GraphPane pane);

	public class ZedGraphWeb : WebControl
	{
		public event ZedGraphWebControlEventHandler RenderGraph;

		protected override void OnPreRender(System.EventArgs e)
		{
			base.OnPreRender(e);
			int nWidth = Width.IsEmpty ? 400 : (int)Width.Value;
			int nHeight = Height.IsEmpty ? 300 : (int)Height.Value;
			GraphPane pane = new GraphPane(new RectangleF(0, 0, nWidth, nHeight), "", "", "");
			using (Bitmap bitmap = new Bitmap(nWidth, nHeight))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				if (RenderGraph != null)
				{
					RenderGraph(g, pane);
				}
				pane.Draw(g);
				Page.Response.Clear();
				Page.Response.ContentType = "image/png";
				bitmap.Save(Page.Response.OutputStream, ImageFormat.Png);
			}
			Page.Response.End();
		}
	}
}
