/*
 * Calls Print with a rectangle, finds the preview dialog among the open forms, and replaces its
 * controller with a PreviewPrintController so the page is rendered into memory. It then prints
 * once and inspects the single page. Red must appear inside the rectangle, and every pixel that is
 * not white must lie inside it.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using NetChartControl;
using Xunit;

namespace NetChartControl.Tests
{
	// Job: Print opens a print preview whose page holds the chart drawn into the given rectangle.
	// Needs a printer that CUPS lists (.ci/run adds the cups-pdf queue).
	public class PrintTests
	{
		[Fact]
		public void PrintPreviewPageShowsTheChartInsideTheRectangleOnly()
		{
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D,
				Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Red, 40, 80, 60));
			Rectangle rect = new Rectangle(100, 150, 300, 200);
			chart.Print(rect);

			// Print is expected to leave the dialog open once it returns; if several previews are
			// open, the loop keeps the last one.
			PrintPreviewDialog preview = null;
			foreach(Form form in Application.OpenForms)
				if(form is PrintPreviewDialog)
					preview = (PrintPreviewDialog)form;
			Assert.NotNull(preview);
			try
			{
				PreviewPrintController controller = new PreviewPrintController();
				// A PreviewPrintController records each page as an image instead of sending it to
				// a printer.
				preview.Document.PrintController = controller;
				preview.Document.Print();
				PreviewPageInfo[] pages = controller.GetPreviewPageInfo();
				Assert.Single(pages);

				// The page is copied into a Bitmap so that GetPixel can be used on it.
				using(Bitmap page = new Bitmap(pages[0].Image))
				{
					page.Save(System.IO.Path.Combine(Charts.OutputFolder, "print-preview-page.png"));
					Rectangle all = new Rectangle(Point.Empty, page.Size);
					Assert.NotEmpty(Charts.Find(page, rect, Charts.Red));
					// Any pixel that is not white outside the rectangle fails the check, and the
					// message gives its point.
					ArrayList drawn = Charts.Find(page, all, delegate(Color c) { return c.ToArgb() != Color.White.ToArgb(); });
					foreach(Point p in drawn)
						Assert.True(rect.Contains(p), "drawn outside the rectangle at " + p);
				}
			}
			finally
			{
				// Disposing in finally keeps a failed check from leaving the dialog among the open
				// forms for later tests.
				preview.Dispose();
			}
		}
	}
}
