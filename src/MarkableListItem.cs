/*
 * A list view item with a mark flag that starts false and changes only through SetMarked.
 */
using System.Windows.Forms;

public sealed class MarkableListItem : ListViewItem
{
		private MarkableListItem m_ItemClone;
		private bool m_Marked;

		public MarkableListItem()
		{
		}

		public MarkableListItem(MarkableListItem _source)
		{
			// Keeps a clone of the source in a private field; this item's own text stays empty.
			m_ItemClone = (MarkableListItem)_source.Clone();
		}

		public MarkableListItem(string _text)
			: base(_text)
		{
		}

		public MarkableListItem(string _text, int _image)
			: base(_text, _image)
		{
		}

		public bool IsMarked()
		{
			return m_Marked;
		}

		public void SetMarked(bool _Marked)
		{
			m_Marked = _Marked;
		}
}
