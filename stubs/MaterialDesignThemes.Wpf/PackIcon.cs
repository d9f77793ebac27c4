// Stand-in for MaterialDesignThemes.Wpf's PackIcon (see DialogHost.cs): a text glyph for each
// icon kind that DB_Man uses.
using System.Windows.Controls;

namespace MaterialDesignThemes.Wpf
{
    public enum PackIconKind
    {
        Warning,
    }

    public class PackIcon : TextBlock
    {
        private PackIconKind m_Kind;

        public PackIcon()
        {
            Kind = PackIconKind.Warning;
        }

        public PackIconKind Kind
        {
            get { return m_Kind; }
            set
            {
                m_Kind = value;
                Text = value == PackIconKind.Warning ? "\u26A0" : "";
            }
        }
    }
}
