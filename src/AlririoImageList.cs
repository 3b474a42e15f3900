/*
 * Slices one horizontal strip bitmap into equal-width cells and keeps them as captioned images.
 * Setting MergedImages or Count reruns RetrieveImages, which does nothing until both a strip and a
 * positive count are set. Each pass cuts Count cells of width Width/Count at full height, replaces
 * the bitmap of entries already in the collection and appends new entries with empty captions.
 * AlririoImageCollection wraps an ArrayList behind IList, and its search and remove-by-object
 * members throw NotSupportedException. CaptionImage pairs a bitmap with a caption and a font
 * color.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace EvteVia
{
	[DesignTimeVisible(true)]
	public class AlririoImageList : Component
	{
		Bitmap m_bmpImage;
		int m_nCount = 0;
		Size m_size;

		AlririoImageCollection m_aryImage = new AlririoImageCollection();

		public AlririoImageList()
		{
		}

		public AlririoImageList(Bitmap bmpAll, int count)
		{
			MergedImages = bmpAll;
			Count = count;
			// Setting MergedImages first does nothing because Count is still zero, and setting
			// Count slices once. This call slices again, and it only overwrites the same entries
			// because existing entries are reused.
			RetrieveImages();
		}

		public Bitmap MergedImages
		{
			set
			{
				// A null strip is ignored, so the current strip cannot be cleared this way, and
				// assigning the same reference does not slice again.
				if(m_bmpImage != value && value != null)
				{
					m_bmpImage = value;
					RetrieveImages();
				}
			}
			get {return m_bmpImage;}
		}

		public int Count
		{
			set
			{
				// Zero or negative counts are ignored, and the previous count stays.
				if(m_nCount != value && value > 0)
				{
					m_nCount = value;
					RetrieveImages();
				}
			}
			get {return m_nCount;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AlririoImageCollection Images
		{
			get{return m_aryImage;}
		}

		public Size ImageSize
		{
			get{return m_size;}
		}

		private void RetrieveImages()
		{
			if(MergedImages != null && Count > 0)
			{
				// Integer division drops leftover columns: a 162-pixel strip with Count 5 gives w
				// = 32, and the last 2 columns are never drawn.
				int w = MergedImages.Width/Count;
				int h = MergedImages.Height;

				for(int i=0; i<Count; i++)
				{
					Bitmap bmpCell = new Bitmap(w, h);
					Graphics g = Graphics.FromImage(bmpCell);
					g.DrawImage(MergedImages,			//draw
						new Rectangle(0, 0, w, h),		//destination
						i*w, 0, w,h,					//source
						GraphicsUnit.Pixel);
					g.Dispose();

					// Reused entries keep their caption and font color. If Count shrinks, entries
					// past the new count stay in the collection with their old bitmaps.
					if(Images.Count > i)
					{
						Images[i].Image = bmpCell;
					}
					else
					{
						Images.Add(new CaptionImage(bmpCell, ""));
					}
				}
				// ImageSize stays 0 by 0 until the first slice runs.
				m_size = new Size(w,h);
			}
		}
	}

	public class AlririoImageCollection: IList
	{
		ArrayList m_aryList = new ArrayList();
		#region Interface Method

		void ICollection.CopyTo(Array array, int index)
		{
			IEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext()) {
				// Copies elements in list order into consecutive slots, starting at index.
				array.SetValue (enumerator.Current, index++);
			}	
		}
		
		bool ICollection.IsSynchronized
		{
			get {return false;}
		}

		object ICollection.SyncRoot
		{
			get {return this;}
		}

		object IList.this [int index]
		{
			get {return this[index];}
			set {this[index] = (CaptionImage)value;}
		}


		bool IList.Contains (object item)
		{
			throw new NotSupportedException ();     // Not implemented for simplicity
		}

		int IList.Add(object item)
		{
			return Add((CaptionImage)item);
		}

		bool IList.IsFixedSize
		{
			get {return false;}
		}

		int IList.IndexOf(object item)
		{
			throw new NotSupportedException ();     
		}

		void IList.Insert(int index, object item)
		{
			Insert(index, (CaptionImage)item);
		}

		void IList.Remove(object item)
		{
			throw new NotSupportedException ();     
		}

		void IList.RemoveAt(int index)
		{
			RemoveAt(index);
		}


		#endregion

		[Browsable(false)]
		public int Count
		{
			get {return m_aryList.Count;}
		}

		public bool IsReadOnly
		{
			get {return false;}
		}

		public CaptionImage this [int index] 
		{
			get 
			{
				// An empty list returns null for any index. A non-empty list passes the index to
				// ArrayList, which throws when it is out of range.
				if (m_aryList.Count > 0)
				{
					return (CaptionImage) m_aryList [index];
				}
				else
				{
					return null;
				}
			}
			set    {m_aryList[index]=value;}
		}

		public IEnumerator GetEnumerator () 
		{
			return m_aryList.GetEnumerator ();
		}

		public bool Contains (object item) 
		{
			throw new NotSupportedException ();   
		}

		public int IndexOf (object item) 
		{
			throw new NotSupportedException ();   
		}

		public void Remove (AlririoImageList item)
		{
			throw new NotSupportedException ();   
		}

		public void Insert (int index, CaptionImage item) 
		{
			m_aryList.Insert(index, item);
		}
		public int Add (CaptionImage item) 
		{  
			// Inserting at Count appends, so the returned value is the new item's position.
			m_aryList.Insert(Count, item);    
			return m_aryList.Count - 1;
		}

		public void AddRange(CaptionImage[] items) 
		{
			m_aryList.AddRange (items);
		}

		public void Clear() 
		{
			m_aryList.Clear ();
		}

		public void RemoveAt(int index) 
		{
			m_aryList.RemoveAt (index);
		}


	}

	[DesignTimeVisible(true)]
	public class CaptionImage
	{
		Bitmap m_image;
		string m_strCaption = "";
		Color m_clrFont = Color.Black;

		public CaptionImage()
		{
		}

		public CaptionImage(int w, int h)
		{
			Image = new Bitmap(w, h);
		}

		public CaptionImage(Bitmap bmp, string caption)
		{
			m_image = bmp;
			m_strCaption = caption;
		}

		public Bitmap Image
		{
			get{return m_image;}
			set{m_image = value;}
		}

		public string Caption
		{ 
			get{return m_strCaption;}
			set{m_strCaption = value;}
		}

		public Color FontColor
		{
			get{return m_clrFont;}
			set{m_clrFont = value;}
		}
	}

}
