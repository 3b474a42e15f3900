/*
 * Holds the data for one list-box entry: its text, an index into an image list, and a check state.
 * The item index and image list are public fields, and Index and ImageList expose them read-only.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteVia
{
	[
	  DesignTimeVisible( false ),
		ToolboxItem( false ),
		DefaultProperty( "Text" )
	]
	public class AlririoImageListBoxItem : Component, ICloneable
	{
		string text;
		int imageIndex;
		
		/// <summary>
		/// Stays -1 until code outside this class assigns it.
		/// </summary>
		public int itemIndex = -1;

		public AlririoImageList imageList;

		public CheckState m_state;


		[Browsable(false)]
			public int Index
		{
			get{return itemIndex;}
		}

		[Browsable(false)]
			public AlririoImageList ImageList
		{
			get{return imageList;}
		}

		// The text of this particular item.
		[ 
			Localizable( true )
		]
			public string Text
		{
			get { 
				return text; 
			}
			set { 
				text = value; 
			}
		}
		// Index of the image on the image list that represents us
		[
			TypeConverter(typeof(ImageIndexConverter)),
			Editor("System.Windows.Forms.Design.ImageIndexEditor", typeof(System.Drawing.Design.UITypeEditor)),
			DefaultValue(-1),
			Localizable( true )
		]
			public int ImageIndex
		{
			get { 
				return imageIndex; 
			}
			set { 
				imageIndex = value; 
			}
		}

		public CheckState State
		{
			get{return m_state;}
			set{m_state = value;}
		}

		public AlririoImageListBoxItem( string Text, int ImageIndex )
		{
			text = Text;
			imageIndex = ImageIndex;
		}

		/// <summary>
		/// An image index of -1 means no image, matching the DefaultValue(-1) on ImageIndex.
		/// </summary>
		public AlririoImageListBoxItem( string Text )
			: this( Text, -1)
		{
		}

		public AlririoImageListBoxItem() : this( "" )
		{
		}

		public object Clone() 
		{
			// Only text and image index carry over. The copy's state, item index and image list
			// keep their defaults: Unchecked, -1 and null.
			return new AlririoImageListBoxItem (text, imageIndex);
		}
	    
		public override string ToString() 
		{
			// For example, text "Open" gives "Item: {Open}".
			return "Item: {" + text + "}"; 
		}	
	}
}
