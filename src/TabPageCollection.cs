/*
 * A typed AlririoTabPage list over CollectionBase. Each member works on InnerList directly, so
 * CollectionBase's OnInsert, OnRemove and OnSet hooks are not called.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Resources;

namespace EvteVia
{
	/// <summary>
	/// Summary description for TabPageCollection.
	/// </summary>
	public class TabPageCollection : System.Collections.CollectionBase
	{
		public AlririoTabPage this[int index]
		{
			get
			{
				// The cast fails if something other than an AlririoTabPage was stored through the
				// untyped IList interface.
				return (AlririoTabPage) this.InnerList[index];
			}
			set
			{
				this.InnerList[index] = value;
			}
		}

		public int Add(AlririoTabPage item)
		{
			// Returns the index at which the page was placed.
			return this.InnerList.Add(item);
		}

		public void AddRange(AlririoTabPage[] items)
		{
			this.InnerList.AddRange(items);
		}

		public bool Contains(AlririoTabPage item)
		{
			return this.InnerList.Contains(item);
		}

		public void CopyTo(AlririoTabPage[] array, int index)
		{
			this.InnerList.CopyTo(array, index);
		}

		public int IndexOf(AlririoTabPage item)
		{
			// Returns -1 when the page is absent.
			return this.InnerList.IndexOf(item);
		}

		public void Insert(int index, AlririoTabPage item)
		{
			this.InnerList.Insert(index, item);
		}

		public void Remove(AlririoTabPage item)
		{
			// Removing a page that is not in the list does nothing.
			this.InnerList.Remove(item);
		}		
	}
}
