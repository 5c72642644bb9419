// Stand-in for the outside ImageQuantization library (OctreeQuantizer, used by NetChart to save GIFs): written for this project from its callers.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ImageQuantization
{
	public class OctreeQuantizer
	{
		private class Node
		{
			public bool Leaf;
			public int Count, Red, Green, Blue, Index;
			public Node[] Children;
			public Node NextReducible;
		}

		private int maxColors;
		private int maxColorBits;
		private Node root;
		private Node[] reducible;
		private int leafCount;

		public OctreeQuantizer(int maxColors, int maxColorBits)
		{
			// No range check here: this stub accepts any maxColors and maxColorBits. The library's
			// OctreeQuantizer constructor instead throws ArgumentOutOfRangeException when
			// maxColors is above 255 or when maxColorBits is outside 1 to 8.
			this.maxColors = maxColors;
			this.maxColorBits = maxColorBits;
		}

		public Bitmap Quantize(Image source)
		{
			int width = source.Width;
			int height = source.Height;

			// Draw the source into a 32bpp bitmap and read its pixels (bytes are B, G, R, A)
			Bitmap copy = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using(Graphics g = Graphics.FromImage(copy))
				g.DrawImage(source, new Rectangle(0, 0, width, height));
			BitmapData srcData = copy.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			int srcStride = Math.Abs(srcData.Stride);
			byte[] src = new byte[srcStride * height];
			Marshal.Copy(srcData.Scan0, src, 0, src.Length);
			copy.UnlockBits(srcData);
			copy.Dispose();

			// Build the octree, then fold it down to at most maxColors leaves
			root = new Node();
			reducible = new Node[maxColorBits];
			leafCount = 0;
			root.Children = new Node[8];
			reducible[0] = root;
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
				{
					int p = y * srcStride + x * 4;
					AddColor(src[p + 2], src[p + 1], src[p]);
				}
			while(leafCount > maxColors)
				Reduce();

			// Build the 8bpp result with the leaves' average colours as palette
			Bitmap result = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
			ColorPalette palette = result.Palette;
			int used = 0;
			FillPalette(root, palette.Entries, ref used);
			for(int i = used; i < palette.Entries.Length; i++)
				palette.Entries[i] = palette.Entries[0];
			result.Palette = palette;

			BitmapData dstData = result.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			int dstStride = Math.Abs(dstData.Stride);
			byte[] dst = new byte[dstStride * height];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
				{
					int p = y * srcStride + x * 4;
					dst[y * dstStride + x] = (byte)FindIndex(src[p + 2], src[p + 1], src[p]);
				}
			Marshal.Copy(dst, 0, dstData.Scan0, dst.Length);
			result.UnlockBits(dstData);
			return result;
		}

		private static int ChildIndex(int red, int green, int blue, int level)
		{
			int shift = 7 - level;
			return (((red >> shift) & 1) << 2) | (((green >> shift) & 1) << 1) | ((blue >> shift) & 1);
		}

		private void AddColor(int red, int green, int blue)
		{
			Node node = root;
			int level = 0;
			while(!node.Leaf)
			{
				int i = ChildIndex(red, green, blue, level);
				level++;
				if(node.Children[i] == null)
				{
					Node child = new Node();
					if(level == maxColorBits)
					{
						child.Leaf = true;
						leafCount++;
					}
					else
					{
						child.Children = new Node[8];
						child.NextReducible = reducible[level];
						reducible[level] = child;
					}
					node.Children[i] = child;
				}
				node = node.Children[i];
			}
			node.Count++;
			node.Red += red;
			node.Green += green;
			node.Blue += blue;
		}

		private void Reduce()
		{
			// Take a node from the deepest level that still has one and merge its children into it
			int level = maxColorBits - 1;
			while(level > 0 && reducible[level] == null)
				level--;
			Node node = reducible[level];
			reducible[level] = node.NextReducible;
			int children = 0;
			for(int i = 0; i < 8; i++)
			{
				Node child = node.Children[i];
				if(child == null)
					continue;
				node.Count += child.Count;
				node.Red += child.Red;
				node.Green += child.Green;
				node.Blue += child.Blue;
				children++;
			}
			node.Children = null;
			node.Leaf = true;
			leafCount -= children - 1;
		}

		private void FillPalette(Node node, Color[] entries, ref int used)
		{
			if(node.Leaf)
			{
				int count = Math.Max(node.Count, 1);
				node.Index = used;
				entries[used++] = Color.FromArgb(node.Red / count, node.Green / count, node.Blue / count);
				return;
			}
			for(int i = 0; i < 8; i++)
				if(node.Children[i] != null)
					FillPalette(node.Children[i], entries, ref used);
		}

		private int FindIndex(int red, int green, int blue)
		{
			Node node = root;
			int level = 0;
			while(!node.Leaf)
				node = node.Children[ChildIndex(red, green, blue, level++)];
			return node.Index;
		}
	}
}
