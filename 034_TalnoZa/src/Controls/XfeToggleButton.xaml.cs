/*
 * A ToggleButton with three image properties, for the enabled unchecked, disabled unchecked and
 * enabled checked looks, and its own bool IsChecked. All four are dependency properties registered
 * on XfeToggleButton, so XAML can set, style or bind them. The images default to null because
 * their metadata supplies no default, and IsChecked defaults to false.
 */
using System.Runtime.CompilerServices;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TalnoZa.Controls
{
  /// <summary>
  /// Interaction logic for XfeToggleButton.xaml
  /// </summary>
  public partial class XfeToggleButton : System.Windows.Controls.Primitives.ToggleButton
  {
    /// <summary>
    /// InitializeComponent loads the companion XAML for this control before any property is used.
    /// </summary>
    public XfeToggleButton()
      : base()
    {
      InitializeComponent();
    }

    // EnabledUnchecked Dependency Property
    public static readonly DependencyProperty EnabledUncheckedProperty =
      DependencyProperty.Register("EnabledUnchecked", typeof(ImageSource), typeof(XfeToggleButton),
        new PropertyMetadata(new PropertyChangedCallback(OnEnabledUncheckedChangedCallback)));

    /// <summary>
    /// Holds the image for the enabled, unchecked state; it is null until something assigns it.
    /// </summary>
    public ImageSource EnabledUnchecked
    {
      get { return (ImageSource)GetValue(EnabledUncheckedProperty); }
      set { SetValue(EnabledUncheckedProperty, value); }
    }

    // Event Handler
    private static void OnEnabledUncheckedChangedCallback(DependencyObject dobj, DependencyPropertyChangedEventArgs args)
    {



    }

    // DisabledUnchecked Dependency Property
    public static readonly DependencyProperty DisabledUncheckedProperty =
      DependencyProperty.Register("DisabledUnchecked", typeof(ImageSource), typeof(XfeToggleButton),
        new PropertyMetadata(new PropertyChangedCallback(OnDisabledUncheckedChangedCallback)));

    /// <summary>
    /// Holds the image for the disabled, unchecked state; it is null by default.
    /// </summary>
    public ImageSource DisabledUnchecked
    {
      get { return (ImageSource)GetValue(DisabledUncheckedProperty); }
      set { SetValue(DisabledUncheckedProperty, value); }
    }

    // Event Handler
    private static void OnDisabledUncheckedChangedCallback(DependencyObject dobj, DependencyPropertyChangedEventArgs args)
    {




    }
    // EnabledChecked Dependency Property
    public static readonly DependencyProperty EnabledCheckedProperty =
      DependencyProperty.Register("EnabledChecked", typeof(ImageSource), typeof(XfeToggleButton),
        new PropertyMetadata(new PropertyChangedCallback(OnEnabledCheckedChangedCallback)));

    /// <summary>
    /// Holds the image for the enabled, checked state; it is null by default.
    /// </summary>
    public ImageSource EnabledChecked
    {
      get { return (ImageSource)GetValue(EnabledCheckedProperty); }
      set { SetValue(EnabledCheckedProperty, value); }
    }
    
    // Event Handler
    private static void OnEnabledCheckedChangedCallback(DependencyObject dobj, DependencyPropertyChangedEventArgs args)
    {




    }
    // IsChecked Dependency Property
    public static readonly DependencyProperty IsCheckedProperty =
      DependencyProperty.Register("IsChecked", typeof(bool), typeof(XfeToggleButton),
        new PropertyMetadata(new PropertyChangedCallback(OnCheckedChangedCallback)));

    /// <summary>
    /// The new keyword hides ToggleButton.IsChecked only for code that uses the XfeToggleButton
    /// type. This value lives in its own dependency property, separate from the inherited nullable
    /// IsChecked that the base class toggles on click.
    /// </summary>
    public new bool IsChecked
    {
      get { return (bool)GetValue(IsCheckedProperty); }
      set {
        // An assignment equal to the current value is skipped, so it does not replace a binding or
        // style value with a local one.
        if (value != IsChecked)
        {
          SetValue(IsCheckedProperty, value);
        }         
      }
    }

    // Event Handler
    private static void OnCheckedChangedCallback(DependencyObject dobj, DependencyPropertyChangedEventArgs args)
    {


      
    }
  }
}
