// Stand-in for the Xceed WPF Toolkit (Xceed.Wpf.Toolkit, .PropertyGrid, .PropertyGrid.Editors): the watermark text box
// over WPF's TextBox, and the property grid types whose namespaces TalnoZa imports.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.Toolkit.PropertyGrid;

[assembly: XmlnsPrefix("http://schemas.xceed.com/wpf/xaml/toolkit", "xctk")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit.PropertyGrid")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit.PropertyGrid.Editors")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>A text box with a hint (Watermark) for when it is empty.</summary>
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(object),
            typeof(WatermarkTextBox));

        public object Watermark
        {
            get { return GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }
    }
}

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    public class PropertyGrid : Control
    {
    }

    public class PropertyItem : Control
    {
    }
}

namespace Xceed.Wpf.Toolkit.PropertyGrid.Editors
{
    public interface ITypeEditor
    {
        FrameworkElement ResolveEditor(PropertyItem propertyItem);
    }
}
