/*
 * Pairs a display text with a separate value string; both properties read and write the public
 * fields directly.
 */
namespace sytaNor
{
	public class pListBoxItem
	{
		public string _itemText;
		public string _itemValue;
		public string itemText
		{
			get
			{
				return _itemText;
			}
			set
			{
				_itemText = value;
			}
		}
		public string itemValue
		{
			get
			{
				return _itemValue;
			}
			set
			{
				_itemValue = value;
			}
		}
		/// <summary>
		/// Only the text is returned, so code that prints the item never shows its value; an unset
		/// text gives null.
		/// </summary>
		public override string ToString()
		{
			return _itemText;
		}
		
	}
}
