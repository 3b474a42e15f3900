using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Resources;

namespace EvteVia
{

	#region TabControlDesigner
	// The designer is defined for an AlririoTabControl type.
	// TabControlDesigner inherits from ControlDesigner.
	internal class TabControlDesigner : ControlDesigner
	{
		//
		// Private Member Variables.
		//
		private IDesignerHost		m_DesignerHost = null;

		private ISelectionService	m_SelectionService = null;

		/// <summary>
		/// Slot 0 is Add Tab and slot 1 is Remove Tab; setVerbs toggles slot 1 by index, so the
		/// order must stay.
		/// </summary>
		DesignerVerb[] verbs = new DesignerVerb[2];

		public TabControlDesigner()
		{
			verbs[0] = new DesignerVerb("Add Tab",new EventHandler(OnAddPage));
			verbs[1] = new DesignerVerb("Remove Tab",new EventHandler(OnRemovePage));
		}

		protected override void PostFilterProperties(IDictionary properties)
		{
			// Remove these properties from the PropertyGrid.
			properties.Remove("BackgroundImage");
			properties.Remove("BackColor");
			properties.Remove("RightToLeft");
		}
		private void setVerbs()
		{
			// Remove Tab is disabled while the control has no pages, so the verb cannot act on an
			// empty collection.
			if (((AlririoTabControl)Control).TabPages.Count == 0)
			{
				verbs[1].Enabled = false;
			}
			else
			{
				verbs[1].Enabled = true;
			}
		}
		public override DesignerVerbCollection Verbs 
		{
			get 
			{
				// The enabled state is refreshed each time the designer asks for verbs, because
				// pages can change between requests.
				setVerbs();
				return new DesignerVerbCollection(verbs);
			}
		}

		/// <summary>
		/// Property.  Gets an IDesignerHost.
		/// </summary>
		/// <value>Accesses the private member variable.</value>
		public IDesignerHost DesignerHost
		{
			get
			{
				// The service is looked up on first use and cached; if the designer site does not
				// supply it, the result stays null.
				if (m_DesignerHost == null)
				{
					m_DesignerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
				}
				return m_DesignerHost;
			}
		}

		/// <summary>
		/// Property.  Gets an ISelectionService.
		/// </summary>
		/// <value>Accesses the private member variable.</value>
		public ISelectionService SelectionService
		{
			get
			{
				if (m_SelectionService == null)
				{
					m_SelectionService = (ISelectionService)GetService(typeof(ISelectionService));
				}
				return m_SelectionService;
			}
		}

		private void OnAddPage(object sender, EventArgs e)
		{
			// Cast the control.  This is the design-time instance of the "Alririo TabControl".
			AlririoTabControl designInstance = (AlririoTabControl)Control;

			// Save the old value for undo.
			TabPageCollection  oldValue 
				= designInstance.TabPages;

			// Indicate the AlririoTabControl.TabPages property will change. 
			RaiseComponentChanging(TypeDescriptor.GetProperties(designInstance)["TabPages"]);

			// Create a new tab page.
			AlririoTabPage newPage = (AlririoTabPage)
				DesignerHost.CreateComponent(typeof(AlririoTabPage));

			// Add the new instance to the Controls collection of the TabControl.
			designInstance.Controls.Add(newPage);

			// Indicate the AlririoTabControl.TabPages property has changed. 
			RaiseComponentChanged(TypeDescriptor.GetProperties(designInstance)["TabPages"],
				oldValue,
				designInstance.TabPages);
			setVerbs();
		}

		private void OnRemovePage(object sender, EventArgs e)
		{
			// Cast the control.  This is the design-time instance of the "Alririo TabControl".
			AlririoTabControl designInstance = (AlririoTabControl)Control;
			Control.ControlCollection oldValue
				= designInstance.Controls;
			// With no selected page there is nothing to remove, so the command does nothing and
			// raises no change events.
			if (designInstance.SelectedIndex < 0)
				return;
			// Retrieve the current (selected) tab page. 
			AlririoTabPage removePage
				= designInstance.TabPages[designInstance.SelectedIndex];

			// Indicate the AlririoTabControl.TabPages property will change. 
			RaiseComponentChanging(TypeDescriptor.GetProperties(designInstance)["TabPages"]);

			// Remove the instance from the TabControl.Controls collection.
			designInstance.Controls.Remove(removePage);

			// The change is announced before the page is removed from Controls, and the page is
			// destroyed after that.
			DesignerHost.DestroyComponent(removePage);
			// Indicate the TabControl.Pages property has changed. 
			RaiseComponentChanged(TypeDescriptor.GetProperties(designInstance)["TabPages"],
				oldValue,
				designInstance.TabPages);
			// Selection moves back to the tab control, because the component that was selected has
			// just been destroyed.
			SelectionService.SetSelectedComponents(new IComponent[] {designInstance}, SelectionTypes.Auto);
			setVerbs();
		}

		// This method allows for a hit test when in design mode.
		protected override bool GetHitTest(Point point)
		{

			// Is this control selected?
			if (SelectionService.PrimarySelection == Control)
			{
				// Cast the control.  This is the design-time instance of the "Alririo TabControl".
				AlririoTabControl designInstance = (AlririoTabControl)Control;
				// Is the mouse over a tab or a scroll button?
				Point point1 = designInstance.PointToClient(point);

				// In design mode, clicks on a tab or a scroll button go to the control so the
				// designer can switch pages; all other clicks stay with the designer.
				if (designInstance.TestTab(point1) != -1)
					return true;

				if (designInstance.TestPrevNext(point1) != AlririoTabControl.ActOnPrevNext.None)
					return true;
			}
			// When the control is not the primary selection, every click goes to the designer.
			return false;
		}
	}
	#endregion

	#region AlririoCheckBox
	public class AlririoCheckBox : CheckBox
	{
		private AlririoImageList	m_imgList;
		private Bitmap			m_bmpCheck = null;
		private	int				m_nOffset = 5;

		// Constructor.
		public AlririoCheckBox()
		{
			ResourceManager mgr = new ResourceManager(typeof(AlririoCheckBox));
			
			// If the resource is missing, the errors are swallowed, so m_imgList and CheckImage
			// can stay null.
			try
			{
				// The strip is split into 8 images: 0 to 3 are normal, hover, pressed and disabled
				// for an unchecked box, and 4 to 7 are the same states for a checked box.
				m_imgList = new AlririoImageList((Bitmap)mgr.GetObject("CheckBox"), 8);
				ChangeImage((int)Status.Normal);
			}
			catch
			{}
		}

		private Bitmap CheckImage
		{
			get
			{
				return m_bmpCheck;
			}
			set
			{
				m_bmpCheck = value;

				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{			
			using(SolidBrush brush = new SolidBrush(this.BackColor))
				e.Graphics.FillRectangle(brush, this.ClientRectangle);

			if(CheckImage != null) {               
				// The image is centred vertically; for example, a height of 20 and an image of 13
				// give a top of Math.Round(3.5) = 4, because Math.Round rounds halves to even.
				e.Graphics.DrawImage(CheckImage, 0, (int)Math.Round((double)(this.Height - CheckImage.Height) / 2), CheckImage.Width, CheckImage.Height);
			}			

			DrawString(e.Graphics);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			ChangeImage((int)Status.Hover);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);					
			ChangeImage((int)Status.Normal);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			ChangeImage((int)Status.Press);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);			
			ChangeImage((int)Status.Hover);
		}
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);			
			ChangeImage(this.Enabled == true ? (int)Status.Normal : (int)Status.Disable);
		}

		private void ChangeImage(int status)
		{
			// Adding 4 selects the checked row; for example, hover while checked is 1 + 4 = 5.
			CheckImage = m_imgList.Images[status + 4 * (Checked == true ? 1 : 0)].Image;
		}

		private void DrawString(Graphics g)
		{
			SizeF size = g.MeasureString(Text, Font);
			int nX = 0, nY = 0;
			switch(TextAlign)
			{
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					// This centres the text in the width left beside the image, but the text is
					// measured from x = 0, not from after the image.
					nX = (Width - CheckImage.Width - (int)size.Width) / 2;
					break;
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					nX = CheckImage.Width + m_nOffset;
					break;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					nX = Width - CheckImage.Width - (int)size.Width - m_nOffset;
					break;
			}
			nY = (int)Math.Round((double)(this.Height - size.Height) /2);

			using(SolidBrush brush = new SolidBrush(ForeColor))
				g.DrawString(Text, Font, brush, nX, nY);
		}
	}
	#endregion
}
