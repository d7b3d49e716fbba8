// Stand-in for the DevExpress WinForms tab control (DevExpress.XtraTab): a strip with the page captions
// above the selected page; a click on a caption selects its page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
	/// <summary>
	/// Lays every page into the area below a caption strip, where each caption is as wide as its
	/// text plus padding, and shows only the selected page. Adding pages, resizing, EndInit and a
	/// change of SelectedTabPage all run UpdatePages to reset page bounds and visibility and
	/// repaint. A click on a caption sets SelectedTabPage, which raises SelectedPageChanged only
	/// when the page really changes.
	/// </summary>
	public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

	public class TabPageChangedEventArgs : EventArgs
	{
		public TabPageChangedEventArgs(XtraTabPage page)
		{
			Page = page;
		}

		/// <summary>The page selected now; null when the selection was cleared.</summary>
		public XtraTabPage Page { get; private set; }
	}

	/// <summary>Appearances of a page's caption, of the selected caption and of the page area.</summary>
	public class PageAppearance
	{
		public PageAppearance()
		{
			Header = new AppearanceObject();
			HeaderActive = new AppearanceObject();
			PageClient = new AppearanceObject();
		}

		public AppearanceObject Header { get; private set; }
		public AppearanceObject HeaderActive { get; private set; }
		public AppearanceObject PageClient { get; private set; }
	}

	/// <summary>One page; its Text is the caption in the strip.</summary>
	public class XtraTabPage : Panel
	{
		public XtraTabPage()
		{
			Appearance = new PageAppearance();
			AutoScroll = true;
		}

		public PageAppearance Appearance { get; private set; }

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (Parent != null)
			{
				Parent.Invalidate();
			}
		}
	}

	/// <summary>The pages of a tab control, in caption order.</summary>
	public class XtraTabPageCollection : IEnumerable
	{
		private readonly XtraTabControl m_Owner;
		private readonly List<XtraTabPage> m_Pages = new List<XtraTabPage>();

		internal XtraTabPageCollection(XtraTabControl owner)
		{
			m_Owner = owner;
		}

		public int Count { get { return m_Pages.Count; } }
		public XtraTabPage this[int index] { get { return m_Pages[index]; } }

		public XtraTabPage Add(string text)
		{
			XtraTabPage page = new XtraTabPage();
			page.Text = text;
			AddRange(new XtraTabPage[] { page });
			return page;
		}

		public void AddRange(XtraTabPage[] pages)
		{
			foreach (XtraTabPage page in pages)
			{
				m_Pages.Add(page);
				m_Owner.Controls.Add(page);
			}
			m_Owner.UpdatePages();
		}

		/// <summary>Removes and disposes all pages; the controls on them are taken off first and kept.</summary>
		public void Clear()
		{
			foreach (XtraTabPage page in m_Pages)
			{
				page.Controls.Clear();
				m_Owner.Controls.Remove(page);
				page.Dispose();
			}
			m_Pages.Clear();
			m_Owner.ClearSelection();
		}

		public IEnumerator GetEnumerator()
		{
			return m_Pages.GetEnumerator();
		}
	}

	/// <summary>Tab control: a caption strip on top, the selected page below it.</summary>
	public class XtraTabControl : Control, ISupportInitialize
	{
		private XtraTabPage m_SelectedPage;

		public XtraTabControl()
		{
			Appearance = new AppearanceObject();
			AppearancePage = new PageAppearance();
			LookAndFeel = new UserLookAndFeel();
			TabPages = new XtraTabPageCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		/// <summary>Raised when another page (or none) has been selected.</summary>
		public event TabPageChangedEventHandler SelectedPageChanged;

		public AppearanceObject Appearance { get; private set; }
		public PageAppearance AppearancePage { get; private set; }
		public UserLookAndFeel LookAndFeel { get; private set; }
		public BorderStyles BorderStyle { get; set; }
		public BorderStyles BorderStylePage { get; set; }
		public XtraTabPageCollection TabPages { get; private set; }

		/// <summary>The page shown; may be set to a page that is added to TabPages later.</summary>
		public XtraTabPage SelectedTabPage
		{
			get { return m_SelectedPage; }
			set
			{
				if (value == m_SelectedPage)
				{
					return;
				}
				m_SelectedPage = value;
				UpdatePages();
				if (SelectedPageChanged != null)
				{
					SelectedPageChanged(this, new TabPageChangedEventArgs(value));
				}
			}
		}

		#region Layout and painting

		private Font HeaderFont { get { return AppearancePage.Header.GetFont(Font); } }
		private int HeaderHeight { get { return HeaderFont.Height + 10; } }

		private Rectangle Inner
		{
			get
			{
				Rectangle r = ClientRectangle;
				if (BorderStyle == BorderStyles.Simple)
				{
					r.Inflate(-1, -1);
				}
				return r;
			}
		}

		private Rectangle PageBounds
		{
			get
			{
				Rectangle r = Inner;
				r = Rectangle.FromLTRB(r.Left, r.Top + HeaderHeight, r.Right, r.Bottom);
				if (BorderStylePage == BorderStyles.Simple)
				{
					r = Rectangle.FromLTRB(r.Left + 1, r.Top + 1, r.Right - 1, r.Bottom - 1);
				}
				return r;
			}
		}

		private Rectangle HeaderBounds(int index)
		{
			int x = Inner.Left;
			Rectangle r = Rectangle.Empty;
			for (int i = 0; i <= index; i++)
			{
				int width = TextRenderer.MeasureText(TabPages[i].Text, HeaderFont).Width + 12;
				r = new Rectangle(x, Inner.Top, width, HeaderHeight);
				x += width;
			}
			return r;
		}

		internal void UpdatePages()
		{
			Rectangle bounds = PageBounds;
			foreach (XtraTabPage page in TabPages)
			{
				page.Bounds = bounds;
				page.Visible = page == m_SelectedPage;
			}
			Invalidate();
		}

		internal void ClearSelection()
		{
			m_SelectedPage = null;
			Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdatePages();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			for (int i = 0; i < TabPages.Count; i++)
			{
				if (HeaderBounds(i).Contains(e.Location))
				{
					SelectedTabPage = TabPages[i];
					return;
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Color back = Appearance.GetBackColor(BackColor);
			g.Clear(back);
			Color headerBorder = AppearancePage.Header.GetBorderColor(SystemColors.ControlDark);
			Rectangle activeHeader = Rectangle.Empty;
			Color activeFill = back;
			for (int i = 0; i < TabPages.Count; i++)
			{
				XtraTabPage page = TabPages[i];
				Rectangle r = HeaderBounds(i);
				AppearanceObject header = page.Appearance.Header;
				bool active = page == m_SelectedPage;
				Color fill = header.GetBackColor(AppearancePage.Header.GetBackColor(back));
				Color text = header.GetForeColor(AppearancePage.Header.GetForeColor(ForeColor));
				if (active)
				{
					fill = AppearancePage.HeaderActive.GetBackColor(page.BackColor);
					text = AppearancePage.HeaderActive.GetForeColor(text);
					activeHeader = r;
					activeFill = fill;
				}
				using (SolidBrush brush = new SolidBrush(fill))
				using (Pen pen = new Pen(header.GetBorderColor(headerBorder)))
				{
					g.FillRectangle(brush, r);
					g.DrawLines(pen, new Point[] { new Point(r.Left, r.Bottom), new Point(r.Left, r.Top), new Point(r.Right - 1, r.Top), new Point(r.Right - 1, r.Bottom) });
					if (!active)
					{
						g.DrawLine(pen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
					}
				}
				TextRenderer.DrawText(g, page.Text, HeaderFont, r, text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			}
			if (BorderStylePage == BorderStyles.Simple)
			{
				Color border = AppearancePage.PageClient.GetBorderColor(headerBorder);
				if (m_SelectedPage != null)
				{
					border = m_SelectedPage.Appearance.PageClient.GetBorderColor(border);
				}
				Rectangle r = PageBounds;
				r.Inflate(1, 1);
				using (Pen pen = new Pen(border))
				using (Pen open = new Pen(activeFill))
				{
					g.DrawRectangle(pen, r.Left, r.Top, r.Width - 1, r.Height - 1);
					if (!activeHeader.IsEmpty)
					{
						g.DrawLine(open, activeHeader.Left + 1, r.Top, activeHeader.Right - 2, r.Top);
					}
				}
			}
			if (BorderStyle == BorderStyles.Simple)
			{
				using (Pen pen = new Pen(Appearance.GetBorderColor(SystemColors.ControlDark)))
				{
					g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
				}
			}
		}

		#endregion

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
			UpdatePages();
		}

		/// <summary>The controls on the pages belong to their creators and are not disposed here.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The pages' controls are taken off first because WinForms Control.Dispose
				// disposes child controls, so base.Dispose would otherwise dispose each page
				// together with the controls on it.
				foreach (XtraTabPage page in TabPages)
				{
					page.Controls.Clear();
				}
			}
			base.Dispose(disposing);
		}
	}
}
