// A stand-in for the ActiveX command-bars control, which cannot be had here: galleries and the colour selector.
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
		// The items' height until the item is given its own.
		public int ItemHeight { get => height > 0 ? height : Items.ItemHeight; set => height = value; }
	}

	public class CommandBarGalleryItems
	{
		internal readonly List<CommandBarGalleryItem> List = new List<CommandBarGalleryItem>();

		public int Count => List.Count;
		public int ItemWidth { get; set; } = 20;
		public int ItemHeight { get; set; } = 20;
		public ImageManagerIcons Icons { get; set; } = new ImageManagerIcons();
		public event CommandBarGalleryItemsEvents_DrawItemEventHandler DrawItem;

		public CommandBarGalleryItem AddItem(int id, string caption)
		{
			CommandBarGalleryItem item = new CommandBarGalleryItem {Id = id, Caption = caption, Items = this};
			List.Add(item);
			return item;
		}

		public CommandBarGalleryItem AddLabel(string caption)
		{
			CommandBarGalleryItem item = AddItem(0, caption);
			item.Label = true;
			return item;
		}

		// Raises DrawItem; true when a handler drew the item.
		internal bool RaiseDrawItem(Graphics g, CommandBarGallery gallery, CommandBarGalleryItem item, Rectangle r, bool selected, bool isChecked)
		{
			object handled = false;
			if (DrawItem == null)
				return false;
			IntPtr hdc = g.GetHdc();
			try
			{
				// Pressed is always false in this stub, whereas the real gallery reports a pressed
				// item to DrawItem.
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
		public int Width { get => Item.Width; set => Item.Width = value; }
		public int Height { get => Item.Height; set => Item.Height = value; }

		public int CheckedItem
		{
			get => checkedItem;
			set
			{
				if (checkedItem != value)
					((ToolStripControlHost) Item).Control.Invalidate();
				checkedItem = value;
			}
		}

		internal override ToolStripItem CreateItem(bool menu) => new ToolStripControlHost(new GalleryView(this)) {AutoSize = false};
	}

	// A panel that a popup shows at its own size.
	internal class FixedPanel : Panel
	{
		public override Size GetPreferredSize(Size proposedSize) => Size;

		protected void ClosePopup() => (Parent as ToolStripDropDown)?.Close();
	}

	// The items in a grid of ItemWidth by ItemHeight, labels as header rows; scrolls.
	internal class GalleryView : FixedPanel
	{
		private readonly CommandBarGallery gallery;
		private CommandBarGalleryItem hover;

		public GalleryView(CommandBarGallery gallery)
		{
			this.gallery = gallery;
			AutoScroll = DoubleBuffered = true;
			BackColor = Color.White;
		}

		// Visits each item and its rectangle, reading its height after the visit; returns the height.
		private int Walk(Action<CommandBarGalleryItem, Rectangle> visit)
		{
			// Mono counts the scroll bar in ClientSize.
			int all = ClientSize.Width - (AutoScrollMinSize.Height > ClientSize.Height ? SystemInformation.VerticalScrollBarWidth : 0);
			int width = gallery.Items.ItemWidth, columns = Math.Max(1, all / width), column = 0, row = 0, y = AutoScrollPosition.Y;
			foreach (CommandBarGalleryItem item in gallery.Items.List)
			{
				if (item.Label || column == columns)
				{
					y += row;
					column = row = 0;
				}
				Rectangle r = item.Label ? new Rectangle(0, y, all, Font.Height + 4) : new Rectangle(column * width, y, width, item.ItemHeight);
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

		// DrawItem; where it leaves Handled false, the icon, else the caption.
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
					using (Font bold = new Font(Font, FontStyle.Bold))
						e.Graphics.DrawString(item.Caption, bold, SystemBrushes.ControlText, r.X + 2, r.Y + 2);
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
			{
				AutoScrollMinSize = new Size(0, height);
				Invalidate();
			}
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

		// A click sets SelectedItem, closes the popup and raises Execute.
		protected override void OnMouseClick(MouseEventArgs e)
		{
			CommandBarGalleryItem hit = HitTest(e.Location);
			if (hit == null)
				return;
			gallery.SelectedItem = hit;
			ClosePopup();
			gallery.Bars.RaiseExecute(gallery);
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);
			Invalidate();
		}
	}

	// A pick sets its Color and its popup's, then raises Execute.
	public class CommandBarControlColorSelector : CommandBarControl
	{
		private uint color;

		public uint Color
		{
			get => color;
			set
			{
				if (color != value)
					((ToolStripControlHost) Item).Control.Invalidate();
				color = value;
			}
		}

		internal override ToolStripItem CreateItem(bool menu) => new ToolStripControlHost(new ColorGrid {Selector = this, Size = new Size(9 * 18, 3 * 18)});
	}

	internal class ColorGrid : FixedPanel
	{
		internal CommandBarControlColorSelector Selector;

		// The colour of cell i: 27 colours, each channel 0, 128 or 255.
		private static Color Cell(int i) => Color.FromArgb(Math.Min(255, i / 9 * 128), Math.Min(255, i / 3 % 3 * 128), Math.Min(255, i % 3 * 128));

		protected override void OnPaint(PaintEventArgs e)
		{
			for (int i = 0; i < 27; i++)
			{
				using (SolidBrush brush = new SolidBrush(Cell(i)))
					e.Graphics.FillRectangle(brush, i % 9 * 18 + 2, i / 9 * 18 + 2, 14, 14);
				e.Graphics.DrawRectangle(ColorTranslator.ToOle(Cell(i)) == Selector.Color ? Pens.Orange : Pens.Gray, i % 9 * 18 + 1, i / 9 * 18 + 1, 15, 15);
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			int i = e.Y / 18 * 9 + e.X / 18;
			if (i >= 27)
				return;
			Selector.Color = (uint) ColorTranslator.ToOle(Cell(i));
			if (Selector.Parent is CommandBarPopupColor)
				((CommandBarPopupColor) Selector.Parent).Color = Selector.Color;
			ClosePopup();
			Selector.Bars.RaiseExecute(Selector);
		}
	}
}
