using System;
using System.Linq;
using System.Windows.Controls;

namespace ThirdOrderIntercept.User_Controls
{
    /// <summary>
    /// Interaction logic for IpMaskedTextBox.xaml
    /// </summary>
    public partial class IpMaskedTextBox : UserControl
    {
        private readonly NumericIntegerTextBox[] fields;


        public IpMaskedTextBox()
        {
            InitializeComponent();
            fields = new[] { field1, field2, field3, field4 };
            // Each field clamps what is typed into it to one byte of the address.
            foreach (var field in fields)
            {
                field.MinValue = 0;
                field.MaxValue = 255;
            }
        }


        /// <summary>
        /// Shows a dotted IPv4 address. A missing or unparsable field shows 0, and a field out of
        /// range is clamped to 0 or 255.
        /// </summary>
        public void SetIpAddress(string ipAddress)
        {
            var parts = (ipAddress ?? string.Empty).Split('.');
            for (var i = 0; i < fields.Length; i++)
            {
                int value;
                if (i >= parts.Length || !int.TryParse(parts[i].Trim(), out value))
                    value = 0;
                fields[i].Value = Math.Max(0, Math.Min(255, value));
            }
        }


        public string GetIpAddress()
        {
            return string.Join(".", fields.Select(field => field.Value));
        }
    }
}
