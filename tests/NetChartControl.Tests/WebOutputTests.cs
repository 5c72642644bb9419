/*
 * Tests that chart output reaches an HTTP response as an image of the expected format. Each test
 * wraps a CapturedRequest in an HttpContext, and has either the page or a chart's OutputAs method
 * write the image. It then flushes the response so the bytes and headers reach the request.
 * Finally it checks Content-Type, the decoded image format, a 600 by 400 size and chart colours
 * inside the plot area.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using NetChartControl;
using Xunit;

namespace NetChartControl.Tests
{
	// A GET of the page whose response stays in memory, as a web server's worker request hands it on.
	internal class CapturedRequest : HttpWorkerRequest
	{
		/// <summary>
		/// Collects every body chunk the response sends from memory, in order; Image decodes it
		/// afterwards.
		/// </summary>
		public MemoryStream Body = new MemoryStream();
		public Hashtable Headers = new Hashtable();

		public override void SendResponseFromMemory(byte[] data, int length) { Body.Write(data, 0, length); }
		/// <summary>
		/// Known headers are stored under their names, so Content-Type is found by name however the
		/// response sends it.
		/// </summary>
		public override void SendKnownResponseHeader(int index, string value) { Headers[GetKnownResponseHeaderName(index)] = value; }
		public override void SendUnknownResponseHeader(string name, string value) { Headers[name] = value; }
		/// <summary>
		/// Status, file sends and flushes are ignored, so only memory-written body bytes and
		/// headers are kept.
		/// </summary>
		public override void SendStatus(int statusCode, string statusDescription) { }
		public override void SendResponseFromFile(string filename, long offset, long length) { }
		public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
		public override void FlushResponse(bool finalFlush) { }
		public override void EndOfRequest() { }
		public override string GetUriPath() { return "/ImageGenegator.aspx"; }
		public override string GetQueryString() { return ""; }
		public override string GetRawUrl() { return "/ImageGenegator.aspx"; }
		public override string GetHttpVerbName() { return "GET"; }
		public override string GetHttpVersion() { return "HTTP/1.0"; }
		public override string GetRemoteAddress() { return "127.0.0.1"; }
		public override int GetRemotePort() { return 40000; }
		public override string GetLocalAddress() { return "127.0.0.1"; }
		public override int GetLocalPort() { return 80; }

		public Bitmap Image()
		{
			// Writes leave the position at the end, and the Bitmap reads from the current
			// position.
			Body.Position = 0;
			return new Bitmap(Body);
		}
	}

	// Jobs: the ImageGenegator page serves its chart as PNG; OutputAsBmp/Png/Jpeg/Gif write the chart to a response.
	public class WebOutputTests
	{
		[Fact]
		public void PageAnswersThePngOfItsChart()
		{
			CapturedRequest request = new CapturedRequest();
			HttpContext context = new HttpContext(request);
			new WebForm___TestProject.ImageGenegator().ProcessRequest(context);
			// Without this flush the buffered image and headers may never reach the request,
			// leaving Body empty and Content-Type missing.
			context.Response.Flush();

			Assert.Equal("image/png", request.Headers["Content-Type"]);
			using(Bitmap png = request.Image())
			{
				Assert.Equal(ImageFormat.Png.Guid, png.RawFormat.Guid);
				Assert.Equal(new Size(600, 400), png.Size);
				Rectangle plot = Charts.PlotArea(png);
				Assert.NotEmpty(Charts.Find(png, plot, Charts.Red));
				Assert.NotEmpty(Charts.Find(png, plot, Charts.Blue));
				// The third colour is matched by a range rather than an exact value: red and green
				// above 150, blue below 100.
				Assert.NotEmpty(Charts.Find(png, plot, delegate(Color c) { return c.R > 150 && c.G > 150 && c.B < 100; }));
			}
		}

		[Theory]
		[InlineData("Bmp", "image/bmp")]
		[InlineData("Png", "image/png")]
		[InlineData("Jpeg", "image/jpeg")]
		[InlineData("Gif", "image/gif")]
		public void EachOutputWritesItsFormatWithItsContentType(string format, string contentType)
		{
			// A single red 2D bar series with values 40, 80 and 60.
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D,
				Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Red, 40, 80, 60));
			CapturedRequest request = new CapturedRequest();
			HttpResponse response = new HttpContext(request).Response;
			// Builds the method name from the theory data, so one test covers OutputAsBmp,
			// OutputAsPng, OutputAsJpeg and OutputAsGif.
			typeof(NetChart).GetMethod("OutputAs" + format).Invoke(chart, new object[] { response });
			response.Flush();

			Assert.Equal(contentType, request.Headers["Content-Type"]);
			using(Bitmap image = request.Image())
			{
				// Reads the ImageFormat static property with the same name, for example
				// ImageFormat.Jpeg for "Jpeg".
				Assert.Equal(((ImageFormat)typeof(ImageFormat).GetProperty(format).GetValue(null, null)).Guid, image.RawFormat.Guid);
				Assert.Equal(new Size(600, 400), image.Size);
				Assert.NotEmpty(Charts.Find(image, Charts.PlotArea(image), Charts.Red));
			}
		}
	}
}
