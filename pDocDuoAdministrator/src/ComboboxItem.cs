/*
 * Pairs a display text with a separate value string; ToString returns only the text, so a list
 * showing the item displays the text.
 */
namespace pDocDuoAdministrator
{
    class ComboboxItem
    {
        public string _itemText;
        public string _itemValue;

        public string itemText
        {
            get { return _itemText; }
            set { _itemText = value; }
        }

        public string itemValue
        {
            get { return _itemValue; }
            set { _itemValue = value; }
        }

        public override string ToString()
        {
            return _itemText;
        }
    }
}
