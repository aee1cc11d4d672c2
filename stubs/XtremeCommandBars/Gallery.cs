// A stand-in for the ActiveX command-bars control (XtremeCommandBars), which cannot be had here:
// galleries and the colour selector, drawn on their own Windows Forms controls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace XtremeCommandBars
{
	public delegate void CommandBarGalleryItemsEvents_DrawItemEventHandler(long hdc, CommandBarGallery Gallery, CommandBarGalleryItem Item, int x, int y, int cx, int cy, bool Enabled, bool Selected, bool Pressed, bool Checked, ref object Handled);

	public class CommandBarGalleryItem
	{
		internal CommandBarGalleryItems Items;
		private int height;

		public int Id { get; internal set; }
		public string Caption { get; internal set; }
		public bool Label { get; internal set; }
		public object Tag { get; set; }

		/// <summary>The items' height until the item is given its own.</summary>
		public int ItemHeight { get { return height > 0 ? height : Items.ItemHeight; } set { height = value; } }
	}

	public class CommandBarGalleryItems
	{
		internal readonly List<CommandBarGalleryItem> List = new List<CommandBarGalleryItem>();

		public CommandBarGalleryItems()
		{
			ItemWidth = ItemHeight = 20;
			Icons = new ImageManagerIcons();
		}

		public int Count { get { return List.Count; } }
		public int ItemWidth { get; set; }
		public int ItemHeight { get; set; }
		public ImageManagerIcons Icons { get; set; }
		public event CommandBarGalleryItemsEvents_DrawItemEventHandler DrawItem;

		public CommandBarGalleryItem AddItem(int id, string caption)
		{
			CommandBarGalleryItem item = new CommandBarGalleryItem();
			item.Id = id;
			item.Caption = caption;
			item.Items = this;
			List.Add(item);
			return item;
		}

		public CommandBarGalleryItem AddLabel(string caption)
		{
			CommandBarGalleryItem item = AddItem(0, caption);
			item.Label = true;
			return item;
		}

		/// <summary>Raises DrawItem; true when a handler drew the item.</summary>
		internal bool RaiseDrawItem(Graphics g, CommandBarGallery gallery, CommandBarGalleryItem item, Rectangle r, bool selected, bool isChecked)
		{
			object handled = false;
			if (DrawItem == null)
				return false;
			IntPtr hdc = g.GetHdc();
			try
			{
				DrawItem(hdc.ToInt64(), gallery, item, r.X, r.Y, r.Width, r.Height, gallery.Enabled, selected, false, isChecked, ref handled);
			}
			finally
			{
				g.ReleaseHdc(hdc);
			}
			return Equals(handled, true);
		}
	}

	public interface ICommandBarGallery
	{
		CommandBarGalleryItem SelectedItem { get; }
	}

	public class CommandBarGallery : CommandBarControl, ICommandBarGallery
	{
		private int checkedItem = -1;

		public CommandBarGalleryItems Items { get; set; }
		public CommandBarGalleryItem SelectedItem { get; internal set; }
		public int Width { get { return Item.Width; } set { Item.Width = value; } }
		public int Height { get { return Item.Height; } set { Item.Height = value; } }

		public int CheckedItem
		{
			get { return checkedItem; }
			set
			{
				if (checkedItem != value)
					((ToolStripControlHost) Item).Control.Invalidate();
				checkedItem = value;
			}
		}

		internal override ToolStripItem CreateItem(bool menu)
		{
			ToolStripControlHost host = new ToolStripControlHost(new GalleryView(this));
			host.AutoSize = false;
			return host;
		}
	}

	/// <summary>A panel that a popup shows at its own size.</summary>
	internal class FixedPanel : Panel
	{
		public override Size GetPreferredSize(Size proposedSize)
		{
			return Size;
		}
	}

	/// <summary>The items in a grid of ItemWidth by ItemHeight, labels as header rows; scrolls.</summary>
	internal class GalleryView : FixedPanel
	{
		private readonly CommandBarGallery gallery;
		private CommandBarGalleryItem hover;

		public GalleryView(CommandBarGallery gallery)
		{
			this.gallery = gallery;
			AutoScroll = true;
			DoubleBuffered = true;
			BackColor = Color.White;
		}

		/// <summary>Visits each item with its rectangle, reading an item's height after the visit; returns the whole height.</summary>
		private int Walk(Action<CommandBarGalleryItem, Rectangle> visit)
		{
			int width = gallery.Items.ItemWidth, columns = Math.Max(1, ClientSize.Width / width), column = 0, row = 0, y = AutoScrollPosition.Y;
			foreach (CommandBarGalleryItem item in gallery.Items.List)
			{
				if (item.Label || column == columns)
				{
					y += row;
					column = row = 0;
				}
				Rectangle r = item.Label ? new Rectangle(0, y, ClientSize.Width, Font.Height + 4) : new Rectangle(column * width, y, width, item.ItemHeight);
				visit(item, r);
				if (item.Label)
					y += r.Height;
				else
				{
					row = Math.Max(row, item.ItemHeight);
					column++;
				}
			}
			return y + row - AutoScrollPosition.Y;
		}

		private CommandBarGalleryItem HitTest(Point p)
		{
			CommandBarGalleryItem hit = null;
			Walk((item, r) => { if (!item.Label && r.Contains(p)) hit = item; });
			return hit;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (gallery.Items == null)
				return;
			int height = Walk((item, r) =>
			{
				if (gallery.Items.RaiseDrawItem(e.Graphics, gallery, item, r, item == hover, item.Id == gallery.CheckedItem))
					return;
				if (item.Label)
				{
					e.Graphics.FillRectangle(SystemBrushes.Control, r);
					e.Graphics.DrawString(item.Caption, new Font(Font, FontStyle.Bold), SystemBrushes.ControlText, r.X + 2, r.Y + 2);
					return;
				}
				gallery.Bars.PaintManager.Draw(e.Graphics, r, item == hover, false, Enabled, item.Id == gallery.CheckedItem);
				Image icon = gallery.Items.Icons.Get(item.Id);
				if (icon != null)
					e.Graphics.DrawImage(icon, r.X + (r.Width - icon.Width) / 2, r.Y + (r.Height - icon.Height) / 2, icon.Width, icon.Height);
				else
					TextRenderer.DrawText(e.Graphics, item.Caption, Font, r, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			});
			if (AutoScrollMinSize.Height != height)
				AutoScrollMinSize = new Size(0, height);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			CommandBarGalleryItem hit = HitTest(e.Location);
			if (hit != hover)
			{
				hover = hit;
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			hover = null;
			Invalidate();
		}

		/// <summary>A click sets SelectedItem, closes the popup it sits in and raises Execute for the gallery.</summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			CommandBarGalleryItem hit = HitTest(e.Location);
			if (hit == null)
				return;
			gallery.SelectedItem = hit;
			if (Parent is ToolStripDropDown)
				((ToolStripDropDown) Parent).Close();
			gallery.Bars.RaiseExecute(gallery);
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);
			Invalidate();
		}
	}

	/// <summary>A grid of colours; a pick sets its Color and its popup's, then raises Execute for the selector.</summary>
	public class CommandBarControlColorSelector : CommandBarControl
	{
		private uint color;
		private Control grid;

		/// <summary>An OLE colour.</summary>
		public uint Color
		{
			get { return color; }
			set
			{
				if (color != value)
					grid.Invalidate();
				color = value;
			}
		}

		/// <summary>The colour of cell i: 27 colours, each channel 0, 128 or 255.</summary>
		private static Color Cell(int i)
		{
			return System.Drawing.Color.FromArgb(Math.Min(255, i / 9 * 128), Math.Min(255, i / 3 % 3 * 128), Math.Min(255, i % 3 * 128));
		}

		internal override ToolStripItem CreateItem(bool menu)
		{
			grid = new FixedPanel();
			grid.Size = new Size(9 * 18, 3 * 18);
			grid.Paint += (sender, e) =>
			{
				for (int i = 0; i < 27; i++)
				{
					using (SolidBrush brush = new SolidBrush(Cell(i)))
						e.Graphics.FillRectangle(brush, i % 9 * 18 + 2, i / 9 * 18 + 2, 14, 14);
					e.Graphics.DrawRectangle(ColorTranslator.ToOle(Cell(i)) == color ? Pens.Orange : Pens.Gray, i % 9 * 18 + 1, i / 9 * 18 + 1, 15, 15);
				}
			};
			grid.MouseClick += (sender, e) =>
			{
				int i = e.Y / 18 * 9 + e.X / 18;
				if (i >= 27)
					return;
				Color = (uint) ColorTranslator.ToOle(Cell(i));
				if (Parent is CommandBarPopupColor)
					((CommandBarPopupColor) Parent).Color = Color;
				if (grid.Parent is ToolStripDropDown)
					((ToolStripDropDown) grid.Parent).Close();
				Bars.RaiseExecute(this);
			};
			return new ToolStripControlHost(grid);
		}
	}
}
