/*
 * Holds an arbitrary value paired with an image, and shows as the value's own text through
 * ToString.
 */
using System;
using System.Drawing;

namespace ComboxExtended
{
    [Serializable()]
    public class ComboBoxItem
    {
        private object _value;
        private Image _image;
        /// <summary>
        /// Starts with an empty string and a 1x1 bitmap, so neither field is null.
        /// </summary>
        public ComboBoxItem()
        {
            _value = string.Empty;
            _image = new Bitmap(1, 1);
        }
        public ComboBoxItem(object value)
        {
            _value = value;
            _image = new Bitmap(1, 1);
        }

        /// <summary>
        /// The image is stored as given, with no 1x1 default.
        /// </summary>
        public ComboBoxItem(object value, Image image)
        {
            _value = value;
            _image = image;
        }

        public object Value
        {
            get => this._value;
            set => this._value = value;
        }

        public Image Image
        {
            get => this._image;
            set => _image = value;
        }

        public override string ToString()
        {
            // A null Value makes this throw a NullReferenceException.
            return (this._value.ToString());

        }
    }

}
