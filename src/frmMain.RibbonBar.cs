/*
 * Builds the form's whole ribbon in one pass. It creates a File system menu, an Options menu and
 * an About button on the tab row, four ordinary tabs of grouped commands, and five context tabs
 * that start hidden. Two local cursors, Controls and Popup, are pointed at one control collection
 * after another, so each Add lands in whichever collection was assigned last; moving a line can
 * move its button into another group or menu. Each gallery is built by filling a
 * CommandBarGalleryItems set and passing it to AddGallery, which wraps it in a gallery control of
 * a given size. The File button and most gallery sets are kept in form fields, while the theme
 * fonts set stays local.
 */
using System;
using System.Drawing;
namespace RibbonSample
{
	internal partial class frmMain
	{
		/// <summary>
		/// Makes the ribbon the active menu bar and fills it with the commands that LoadIcons,
		/// CommandBars_Execute and CommandBars_UpdateEvent know by id.
		/// </summary>
		private void CreateRibbonBar()
		{
			XtremeCommandBars.RibbonBar Ribbon = CommandBars.AddRibbonBar("The Ribbon");
			// Controls and Popup start null and are assigned before each use; they only mark which
			// collection the following Adds fill.
			XtremeCommandBars.CommandBarControls Controls = null;
			XtremeCommandBars.CommandBarPopup Popup = null;

			// ControlFile keeps the system button in a field, and its CommandBar.Controls is the
			// File menu's own list, which the next six Adds fill.
			ControlFile = Ribbon.AddSystemButton(1200, "&File");
			Controls = ControlFile.CommandBar.Controls;
			// DescriptionText is set on the control that Add returns, so the text belongs to that
			// one button; the buttons added without it get no description here.
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4008, "New", -1, false).DescriptionText = "Create a new document";
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4009, "Open", -1, false).DescriptionText = "Open an existing document";
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4010, "Save", -1, false).DescriptionText = "Save the active document";
			// BeginGroup on Print and on Exit starts a new group at each of them, which splits the
			// menu into New/Open/Save, the two print commands, and Exit.
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4011, "Print", -1, false).BeginGroup = true;
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 57606, "Print Setup", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 57665, "Exit", -1, false).BeginGroup = true;

			// Controls of the ribbon itself stand at the right end of the tab row.
			Popup = (XtremeCommandBars.CommandBarPopup) Ribbon.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlPopup, 0, "Options", -1, false);
			// Styles, like Options, Themes and Font Size, has id 0, so it names no command of its
			// own. The cast holds because Add returns a popup for xtpControlPopup, and Controls
			// now points inside this submenu, so the six style buttons below become its items.
			Controls = ((XtremeCommandBars.CommandBarPopup) Popup.CommandBar.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlPopup, 0, "Styles", -1, false)).CommandBar.Controls;
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 3000, "Blue", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 3001, "Black", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 3002, "Aqua", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 3005, "Silver", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 3006, "Scenic", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 3007, "White", -1, false);
			// Themes is added through Popup.CommandBar.Controls, so it lands beside Styles in the
			// Options menu rather than inside Styles; reassigning Controls ends the Styles list.
			Controls = ((XtremeCommandBars.CommandBarPopup) Popup.CommandBar.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlPopup, 0, "Themes", -1, false)).CommandBar.Controls;
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32834, "Office 2003", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32835, "Office 2007", -1, false);
			// Pointing Controls back at the Options menu itself places Animation and Right To Left
			// between the Themes and Font Size submenus.
			Controls = Popup.CommandBar.Controls;
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 3004, "Animation", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 3003, "Right To Left", -1, false);
			Controls = ((XtremeCommandBars.CommandBarPopup) Popup.CommandBar.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlPopup, 0, "Font Size", -1, false)).CommandBar.Controls;
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32883, "Default", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32884, "11", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32885, "13", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32886, "16", -1, false);
			// This Add bypasses Controls, which still points at the Font Size submenu, so Auto
			// Resize Icons goes into the Options menu after Font Size.
			Popup.CommandBar.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32887, "Auto Resize Icons", -1, false);
			// About is added to Ribbon.Controls, the same list that holds Options, and not to any
			// tab.
			Ribbon.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4000, "About", -1, false);

			// Tabs appear in the order of the AddTab calls: Home, Insert, Page Layout, View, then
			// the context tabs. Each AddGroup returns the new group's control list, which becomes
			// the target of the Adds that follow it.
			XtremeCommandBars.RibbonTab Tab = Ribbon.AddTab("Home");
			Controls = Tab.AddGroup("Clipboard");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4001, "Paste", -1, false).DescriptionText = "Insert Clipboard contents";
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4004, "Cut", -1, false).DescriptionText = "Cut the selection and put it on the Clipboard";
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4003, "Copy", -1, false).DescriptionText = "Copy the selection and put it on the Clipboard";
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7616, "Format Painter", -1, false);

			Controls = Tab.AddGroup("Font");
			// The font face list draws each family's name in that family (ItemsFont_DrawItem).
			Popup = (XtremeCommandBars.CommandBarPopup) Controls.Add(XtremeCommandBars.XTPControlType.xtpControlPopup, 2792, "Font", -1, false);
			// The popup, the gallery items and the gallery control share the id 2792. Each family
			// is added with the item count before the add as its id, so items are numbered 0, 1, 2
			// and so on, in the order FontFamily.Families returns them. With 240 by 34 items in a
			// 260 by 300 gallery, one column fits, and eight whole rows fit in the height (300 /
			// 34 = 8.8).
			ItemsFontToDraw = CommandBars.CreateGalleryItems(2792);
			ItemsFontToDraw.ItemWidth = 240;
			ItemsFontToDraw.ItemHeight = 34;
			foreach (FontFamily Family in FontFamily.Families)
				ItemsFontToDraw.AddItem(ItemsFontToDraw.Count, Family.Name);
			// The handler is attached before AddGallery puts the set into a gallery, so it is in
			// place before the gallery holds any of these items.
			ItemsFontToDraw.DrawItem += ItemsFont_DrawItem;
			// The gallery is added to the Font popup's own list, so it forms that popup's
			// drop-down and is not a separate control in the group.
			AddGallery(Popup.CommandBar.Controls, 2792, "Font", ItemsFontToDraw, 260, 300);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2793, "Font Size", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2794, "Grow Font", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7608, "Bold", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7610, "Italic", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7611, "Underline", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7620, "Strikethrough", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7621, "Subscript", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7622, "Superscript", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2795, "Change Case", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7623, "Clear Formatting", -1, false);
			// Font Color is added as xtpControlPopupColor and cast to a popup. Its drop-down holds
			// one color selector, which has its own id 3806 rather than 2806.
			Popup = (XtremeCommandBars.CommandBarPopup) Controls.Add(XtremeCommandBars.XTPControlType.xtpControlPopupColor, 2806, "Font Color", -1, false);
			Popup.CommandBar.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlColorSelector, 3806, "Colors", -1, false);

			Controls = Tab.AddGroup("Paragraph");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32777, "Bullets", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2796, "Numbering", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2797, "Multilevel List", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2798, "Decrease Indent", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2799, "Increase Indent", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2800, "Sort", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2802, "Show Marks", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32803, "Align Left", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32804, "Center", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32805, "Align Right", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2801, "Justify", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2803, "Line Spacing", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2804, "Shading", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2805, "Borders", -1, false);

			Controls = Tab.AddGroup("Styles");
			// The style items have no art of their own, so the gallery shows their captions.
			ItemsStyles = CommandBars.CreateGalleryItems(2006);
			ItemsStyles.Icons = ImageManagerGalleryStyles.Icons;
			// Style items get ids 1 to 8 in the order they are added. The 310 by 44 gallery leaves
			// room for four whole 72 by 40 items across (310 / 72 = 4.3) and a single row down (44
			// / 40 = 1.1).
			ItemsStyles.ItemWidth = 72;
			ItemsStyles.ItemHeight = 40;
			ItemsStyles.AddItem(1, "Normal");
			ItemsStyles.AddItem(2, "No Spacing");
			ItemsStyles.AddItem(3, "Heading 1");
			ItemsStyles.AddItem(4, "Heading 2");
			ItemsStyles.AddItem(5, "Title");
			ItemsStyles.AddItem(6, "Subtitle");
			ItemsStyles.AddItem(7, "Emphasis");
			ItemsStyles.AddItem(8, "Quote");
			// Unlike the Font, Shapes and color galleries, this gallery is added to the group list
			// directly, so it sits in the ribbon itself rather than in a drop-down.
			AddGallery(Controls, 2006, "Styles", ItemsStyles, 310, 44);

			Controls = Tab.AddGroup("Find");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 57636, "Find", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4006, "Replace", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7612, "Go To", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7614, "Select", -1, false);

			Tab = Ribbon.AddTab("Insert");
			Controls = Tab.AddGroup("Pages");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2772, "Cover Page", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2789, "Blank Page", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2774, "Page Break", -1, false);
			Controls = Tab.AddGroup("Tables");
			// Table is a split button popup, and Draw Table goes into its drop-down part.
			Popup = (XtremeCommandBars.CommandBarPopup) Controls.Add(XtremeCommandBars.XTPControlType.xtpControlSplitButtonPopup, 2775, "Table", -1, false);
			Popup.CommandBar.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2779, "Draw Table", -1, false);
			Controls = Tab.AddGroup("Illustrations");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2776, "Picture", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2777, "Clip Art", -1, false);
			Popup = (XtremeCommandBars.CommandBarPopup) Controls.Add(XtremeCommandBars.XTPControlType.xtpControlPopup, 2007, "Shapes", -1, false);
			// The set from CreateShapesGallery is kept in GalleryShapeItems and is also shown in
			// the Shapes drop-down at 220 by 300.
			GalleryShapeItems = CreateShapesGallery();
			AddGallery(Popup.CommandBar.Controls, 2007, "Shapes", GalleryShapeItems, 220, 300);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2783, "SmartArt", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2778, "Chart", -1, false);
			Controls = Tab.AddGroup("Links");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2780, "Hyperlink", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2781, "Bookmark", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2782, "Cross-reference", -1, false);
			Controls = Tab.AddGroup("Header and Footer");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2784, "Header", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2785, "Footer", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2786, "Page Number", -1, false);
			Controls = Tab.AddGroup("Text");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2787, "Text Box", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2790, "Quick Parts", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2788, "WordArt", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2710, "Drop Cap", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2791, "Signature Line", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2712, "Date and Time", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2713, "Object", -1, false);
			Controls = Tab.AddGroup("Symbols");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2714, "Equation", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2715, "Symbol", -1, false);

			Tab = Ribbon.AddTab("Page Layout");
			Controls = Tab.AddGroup("Themes");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32831, "Themes", -1, false);
			Popup = (XtremeCommandBars.CommandBarPopup) Controls.Add(XtremeCommandBars.XTPControlType.xtpControlPopup, 32809, "Colors", -1, false);
			// The item size is set after CreateLargeColorsGallery returns, so it replaces any size
			// that method gave. With 36 by 36 items, the 180 by 72 gallery holds five columns and
			// two rows, or ten cells.
			GalleryLargeColorItems = CreateLargeColorsGallery();
			GalleryLargeColorItems.ItemWidth = 36;
			GalleryLargeColorItems.ItemHeight = 36;
			GalleryLargeColorItems.DrawItem += GalleryLargeColorItems_DrawItem;
			AddGallery(Popup.CommandBar.Controls, 32809, "Colors", GalleryLargeColorItems, 180, 72);
			// The theme fonts show previews that AddGalleryFont renders into imFonts.
			Popup = (XtremeCommandBars.CommandBarPopup) Controls.Add(XtremeCommandBars.XTPControlType.xtpControlPopup, 32810, "Fonts", -1, false);
			// This set is local, unlike the other gallery sets, and takes its images from
			// imFonts.Icons.
			XtremeCommandBars.CommandBarGalleryItems ItemsFonts = CommandBars.CreateGalleryItems(32810);
			ItemsFonts.ItemWidth = 240;
			ItemsFonts.ItemHeight = 30;
			ItemsFonts.Icons = imFonts.Icons;
			// FontFamily.Families is enumerated again here, and each family name goes through
			// AddGalleryFont rather than AddItem. With 240 by 30 items in a 260 by 300 gallery,
			// there is one column of ten rows.
			foreach (FontFamily Family in FontFamily.Families)
				AddGalleryFont(ItemsFonts, Family.Name);
			AddGallery(Popup.CommandBar.Controls, 32810, "Fonts", ItemsFonts, 260, 300);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32808, "Effects", -1, false);
			Controls = Tab.AddGroup("Page Setup");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32812, "Margins", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32813, "Orientation", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32814, "Size", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32815, "Columns", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32816, "Breaks", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32817, "Line Numbers", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32818, "Hyphenation", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32826, "Text Direction", -1, false);
			Controls = Tab.AddGroup("Page Background");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32829, "Watermark", -1, false);
			Popup = (XtremeCommandBars.CommandBarPopup) Controls.Add(XtremeCommandBars.XTPControlType.xtpControlPopup, 2010, "Page Color", -1, false);
			// No item size is set here, so it comes from the set that CreateColorsGallery returns.
			// Only the draw handler and the 220 by 110 gallery size are added.
			GalleryColorItems = CreateColorsGallery();
			GalleryColorItems.DrawItem += GalleryColorItems_DrawItem;
			AddGallery(Popup.CommandBar.Controls, 2010, "Page Color", GalleryColorItems, 220, 110);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32819, "Page Borders", -1, false);
			// This is a second group named Paragraph, separate from the one on Home, and its four
			// buttons use ids 1256 to 1259, which appear nowhere else.
			Controls = Tab.AddGroup("Paragraph");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 1256, "Indent Left", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 1257, "Indent Right", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 1258, "Spacing Before", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 1259, "Spacing After", -1, false);
			Controls = Tab.AddGroup("Arrange");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32827, "Position", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32828, "Wrap Text", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32820, "Bring Forward", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32821, "Send Backward", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32822, "Selection Pane", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32823, "Align", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32824, "Group", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32825, "Rotate", -1, false);

			Tab = Ribbon.AddTab("View");
			Controls = Tab.AddGroup("Show/Hide");
			// The View commands are added as check boxes rather than buttons.
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlCheckBox, 2807, "Ruler", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlCheckBox, 2808, "Gridlines", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlCheckBox, 2809, "Message Bar", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlCheckBox, 2810, "Document Map", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlCheckBox, 2811, "Thumbnails", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlCheckBox, 2812, "Navigation Pane", -1, false);

			// Each context tab has one group, and its buttons reuse ids from the ordinary tabs:
			// 2804 and 2805 from Home, 32803 to 32805 and 2800 from Home, 2776 and 2787 from
			// Insert, and 32820, 32821 and 32823 from Arrange. Anything keyed by id therefore
			// treats them as the same commands.
			Controls = AddContextTab(Ribbon, "Table Design", 5008, "Table Styles");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2804, "Shading", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2805, "Borders", -1, false);
			Controls = AddContextTab(Ribbon, "Table Layout", 5009, "Alignment");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32803, "Align Left", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32804, "Center", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32805, "Align Right", -1, false);
			Controls = AddContextTab(Ribbon, "Chart Design", 5010, "Data");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2800, "Sort", -1, false);
			Controls = AddContextTab(Ribbon, "Chart Layout", 5011, "Insert");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2776, "Picture", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 2787, "Text Box", -1, false);
			Controls = AddContextTab(Ribbon, "Chart Format", 5012, "Arrange");
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32820, "Bring Forward", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32821, "Send Backward", -1, false);
			Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32823, "Align", -1, false);
		}

		/// <summary>
		/// A gallery control of the given size showing the items.
		/// </summary>
		private void AddGallery(XtremeCommandBars.CommandBarControls Controls, int Id, string Caption, XtremeCommandBars.CommandBarGalleryItems Items, int Width, int Height)
		{
			// The cast relies on Add returning a CommandBarGallery for xtpControlGallery. Width
			// and Height, together with the item sizes the callers set, decide how many items fit
			// across and how many rows fit down.
			XtremeCommandBars.CommandBarGallery Gallery = (XtremeCommandBars.CommandBarGallery) Controls.Add(XtremeCommandBars.XTPControlType.xtpControlGallery, Id, Caption, -1, false);
			Gallery.Items = Items;
			Gallery.Width = Width;
			Gallery.Height = Height;
		}

		/// <summary>
		/// A context tab, hidden until UpdateEvent for the tab control shows it, with one group.
		/// </summary>
		private XtremeCommandBars.CommandBarControls AddContextTab(XtremeCommandBars.RibbonBar Ribbon, string Caption, int Id, string Group)
		{
			XtremeCommandBars.RibbonTab Tab = Ribbon.AddTab(Caption);
			// The Id is set so the hidden tab can be found again by id. Only the one group is
			// returned, not the tab, so callers can fill the group but cannot reach the tab
			// through this method.
			Tab.Id = Id;
			Tab.Visible = false;
			return Tab.AddGroup(Group);
		}
	}
}
